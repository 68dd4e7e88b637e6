using UnityEngine;

// The lock alert, shown when a locked role is started.
public class LockRoleUI : MonoBehaviour {
	void OnClose() {
		LTUIManager.instance.HidePanel("LockRoleAlertView", false);
	}
}
