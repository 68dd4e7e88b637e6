// Stand-in for the step-log server (not the real one): it logs the steps it is sent.
using UnityEngine;

public class DevieceLogManager : MonoBehaviour {
	public static DevieceLogManager instance;

	void Awake() {
		instance = this;
	}

	public void sendStepLog(int step) {
		Debug.Log("Step log: " + step);
	}
}
