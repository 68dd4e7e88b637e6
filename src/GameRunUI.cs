using UnityEngine;

// The run's HUD on GameRunPanel: health, props and the pickup animations.
public class GameRunUI : MonoBehaviour {
	public UILabel healthLabel;
	public UILabel boxLabel;
	public UILabel bingGanLabel;
	public Animation boxAni;
	public Animation bingGanAni;

	void OnPlayerHurt(int health) {
		healthLabel.text = health.ToString();
	}

	// Uses a prop the player holds; holding none, buys it, which sends UseProp again once bought.
	// Double coin is no counted prop: its payment has already turned on the run's double coin.
	void UseProp(PropType type) {
		if (type == PropType.DoubleCoin) {
			return;
		}
		if (LTUIInterface.instance.GetPropNum(type) > 0) {
			LTUIInterface.instance.UseProp(type);
		} else {
			LTUIInterface.instance.PayBuyProp(type);
		}
	}

	void PlayBoxAni() {
		boxLabel.text = LTUIInterface.instance.GetPlayerDebris().ToString();
		boxAni.Play("box");
	}

	void PlayBingGanAni(int num) {
		bingGanLabel.text = "+" + num;
		bingGanAni.Play("bingGan");
	}
}
