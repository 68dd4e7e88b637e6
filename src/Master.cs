// Game-wide state shared by the menus and the run.
public class Master {
	public static GameState gameState = GameState.None;
	// The state a purchase paused, given back when the purchase ends.
	public static GameState preGameState = GameState.None;
	// The crew flags: the second and third crew members show on the boat while these are set.
	public static bool showXiaobai = true;
	public static bool showMonkey = true;
}
