using UnityEngine;

// The diamond alert: confirming buys the diamonds for the shortfall that type names.
public class BuyDiamondUI : MonoBehaviour {
	// 1: short for an unlock or an upgrade to level 4; 2: for an upgrade to level 5;
	// 3 to 5: for a shark ride, a magnet or a shield, bought with the game paused.
	public static int type;

	void OnSure() {
		PaymentManager.instance.StartPayment(type == 1 ? ChargeID.Diamond70 : type == 2 ? ChargeID.Diamond180 : ChargeID.Diamond20);
	}

	void OnClose() {
		LTUIManager.instance.HidePanel("BuyDiamondAlertView", false);
		if (type >= 3) {
			Master.gameState = Master.preGameState;
		}
	}
}
