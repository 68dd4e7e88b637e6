using UnityEngine;

/// <summary>
/// The run's intro cutscene.
/// </summary>
public class CGAnimation : MonoBehaviour {
	public void OverCG() {
		gameObject.SetActive(false);
		Master.gameState = GameState.Running;
	}
}
