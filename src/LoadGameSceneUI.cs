using UnityEngine;

// The loading panel: shows the load's progress and hides once it has reached 1.
public class LoadGameSceneUI : MonoBehaviour {
	public UILabel progressLabel;

	void Update() {
		float progress = LTUIInterface.instance.GetLevelLoadProgress();
		progressLabel.text = Mathf.FloorToInt(progress * 100) + "%";
		if (progress >= 1) {
			LTUIManager.instance.HidePanel("LoadGameScenePanel", false);
		}
	}
}
