using UnityEngine;

// The coin alert: confirming buys the coins for the shortfall that type names.
public class BuyCoinUI : MonoBehaviour {
	// 0: short for an upgrade to level 2; 1: for unlocking role 3.
	public static int type;

	void OnSure() {
		PaymentManager.instance.StartPayment(type == 0 ? ChargeID.Gold10000 : ChargeID.Gold60000);
	}

	void OnClose() {
		LTUIManager.instance.HidePanel("BuyCoinAlertView", false);
	}
}
