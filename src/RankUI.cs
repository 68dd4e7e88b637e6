using UnityEngine;

// The rank panel: the player's nickname as the publisher's SDK holds it.
public class RankUI : MonoBehaviour {
	public UILabel nicknameLabel;

	void GetGameRank() {
		nicknameLabel.text = AldeniaManager.instance.aldeniaSDK.nickname;
	}
}
