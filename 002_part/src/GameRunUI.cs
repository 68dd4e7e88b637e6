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

	void UseProp(PropType type) {
		LTUIInterface.instance.UseProp(type);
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
