/// <summary>
/// A run state; None is 0, the default of an unset field.
/// </summary>
public enum GameState {
	None,
	Running,
	Pause
}
