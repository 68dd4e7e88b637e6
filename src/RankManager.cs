using UnityEngine;

// The run's score at death: submitted to the platform, with the best score kept.
public class RankManager : MonoBehaviour {
	public static RankManager instance;

	void Awake() {
		instance = this;
	}

	public void HandlePlayerScoreOnDie(System.Action<string> callback) {
		int score = LTUIInterface.instance.GetPlayerRunScore();
		SDKManager.instance.sdkInstance.SubmitScore(score);
		int best = PlayerPrefs.GetInt("BestScore", 0);
		if (score > best) {
			best = score;
			PlayerPrefs.SetInt("BestScore", best);
			PlayerPrefs.Save();
		}
		callback("最高成绩:" + best);
	}
}
