// Stand-in for the billing SDK (not the real one): it takes no money and answers every payment unpaid,
// reporting the failure back as the billing SDK's callback would. Only a test's own call to
// LTUIInterface.OnPaymentSuccess credits a product.
using UnityEngine;

public class PaymentManager : MonoBehaviour {
	public static PaymentManager instance;

	void Awake() {
		instance = this;
	}

	public void StartPayment(ChargeID chargeId) {
		Debug.Log("Payment " + chargeId + ": unpaid");
		LTUIInterface.instance.OnPaymentFailed(chargeId);
	}
}
