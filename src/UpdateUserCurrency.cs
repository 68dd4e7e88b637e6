/*
 * Shows the player's coin and diamond totals, rewriting both labels every frame in Update;
 * UpdateUserCurrencyLabel does the same refresh on demand.
 */
using UnityEngine;

public class UpdateUserCurrency : MonoBehaviour {
	public UILabel labelCoin;
	public UILabel labelDiamond;
	
	public void UpdateUserCurrencyLabel(){

		labelCoin.text = LTUIInterface.instance.GetPlayerCurrency (CurrencyType.Coin) + string.Empty;
		labelDiamond.text = LTUIInterface.instance.GetPlayerCurrency (CurrencyType.Diamond) + string.Empty;
	}

	public void Update () {
		labelCoin.text = LTUIInterface.instance.GetPlayerCurrency (CurrencyType.Coin) + string.Empty;
		labelDiamond.text = LTUIInterface.instance.GetPlayerCurrency (CurrencyType.Diamond) + string.Empty;
	}
}
