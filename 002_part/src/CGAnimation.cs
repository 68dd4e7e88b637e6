using UnityEngine;

// The run's intro cutscene.
public class CGAnimation : MonoBehaviour {
	public void OverCG() {
		gameObject.SetActive(false);
		Master.gameState = GameState.Running;
	}
}
