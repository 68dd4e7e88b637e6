using UnityEngine;

// The run in the game scene: its figures, time and distance, which grow while the game runs.
public class RowingControl : MonoBehaviour {
	public static RowingControl instance;
	// One PlayerFlags for the game, as LTUIInterface keeps the first it reads; each run starts it anew.
	private static PlayerFlags flags = new PlayerFlags();
	public PlayerFlags playerFlags = flags;
	public RowingBoatControl rowingBoatControl;
	public CGAnimation cgAnimation;
	// Distance covered each second of the run.
	public float speed = 10;
	private float runTime;

	void Awake() {
		instance = this;
		playerFlags.singleRoundCoin = 0;
		playerFlags.runScore = 0;
		playerFlags.runDistance = 0;
		playerFlags.IsDoubleCoin = LTUIInterface.instance.IsDoubleCoin;
	}

	void Update() {
		if (Master.gameState == GameState.Running) {
			runTime += Time.deltaTime;
			playerFlags.runDistance += speed * Time.deltaTime;
		}
	}

	public string GetPlayerRunTime() {
		int seconds = Mathf.FloorToInt(runTime);
		return (seconds / 60).ToString("00") + ":" + (seconds % 60).ToString("00");
	}

	public float GetPlayerRunScore() {
		return playerFlags.runScore;
	}

	public void Resurrection() {
		Time.timeScale = 1;
		Master.gameState = GameState.Running;
	}
}
