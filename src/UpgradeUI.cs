using UnityEngine;

// The upgrade panel for one role: its level, the upgrade button and the one-key max level button.
public class UpgradeUI : MonoBehaviour {
	public int roleId;
	public UILabel levelLabel;

	void Flush() {
		levelLabel.text = "LV." + LTUIInterface.instance.GetRoleLevel(roleId);
	}

	void OnUpgrade() {
		LTUIInterface.instance.PayUpgradeRole(roleId);
	}

	void OnClose() {
		LTUIManager.instance.HidePanel("UpgradePanel", false);
	}

	void OnMaxUpgrade() {
		LTUIManager.instance.ShowPanel("OneKeyFullLevelPanel", 2000);
		GameObject panel = LTUIManager.instance.GetPanel("OneKeyFullLevelPanel");
		panel.GetComponent<UpgradeMaxUI>().roleId = roleId;
		panel.SendMessage("Flush");
	}
}
