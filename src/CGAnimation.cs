using UnityEngine;

// The run's intro cutscene. It ends once its clip has played, or sooner when skipped; the run and its
// HUD begin then.
public class CGAnimation : MonoBehaviour {
	void Update() {
		if (!GetComponent<Animation>().isPlaying) {
			OverCG();
		}
	}

	public void OverCG() {
		gameObject.SetActive(false);
		Master.gameState = GameState.Running;
		LTUIManager.instance.ShowPanel("GameRunPanel");
	}
}
