// Stand-in for the publisher's SDK (not the real one): the log sender logs what it is sent, and the SDK
// keeps the nickname it is given for what later reads it. needPaymentConfirm is a plain inspector setting.
using UnityEngine;

public class AldeniaManager : MonoBehaviour {
	public static AldeniaManager instance;
	public LogSender logSender = new LogSender();
	public AldeniaSDK aldeniaSDK = new AldeniaSDK();

	void Awake() {
		instance = this;
	}
}

[System.Serializable]
public class LogSender {
	public void sendCurrencyCostLog(int code) {
		Debug.Log("Currency cost log: " + code);
	}

	public void sendPaymentLog(int chargeId) {
		Debug.Log("Payment log: " + chargeId);
	}
}

[System.Serializable]
public class AldeniaSDK {
	public bool needPaymentConfirm;
	public string nickname = string.Empty;

	public void UpdateNickName(string nickname) {
		Debug.Log("Nickname: " + nickname);
		this.nickname = nickname;
	}
}
