/// <summary>
/// Kinds of spawned things, numbered 0 to 5 in the order listed.
/// </summary>
public enum SpawnType {
	Coin,
	TresureBox,
	XueGao,
	Bombs,
	ObstaclesTrigger,
	ObstaclesMotor
}
