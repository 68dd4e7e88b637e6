/*
 * On trigger contact hides the pickup, asks the run panel to play its animation with argument 3,
 * plays the coin sound, and sends this object to the panel.
 */
using UnityEngine;


public class XueGao : MonoBehaviour {

	void OnTriggerEnter(Collider player){
		gameObject.SetActiveRecursively (false);
		if (LTUIManager.instance != null) {
			LTUIManager.instance.CallPanelFunction ("GameRunPanel", "PlayBingGanAni" , 3);
		}
		if (MusicManager.instance != null) {
			MusicManager.instance.PlayCoin ();
		}
		GameObject panel = LTUIManager.instance != null ? LTUIManager.instance.GetPanel("GameRunPanel") : null;
		if (panel != null) {
			// DontRequireReceiver means a panel without ShowGold50 raises no error.
			panel.SendMessage("ShowGold50", gameObject, SendMessageOptions.DontRequireReceiver);
		}
	}
}
