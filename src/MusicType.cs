/// <summary>
/// Picks the clip in PlayerSound: Upgrade, or else the max-upgrade clip.
/// </summary>
public enum MusicType {
	Upgrade,
	UpgradeMax
}
