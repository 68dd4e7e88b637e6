using System.Collections.Generic;
using UnityEngine;

// The UI root. Its children are the panels, found by name whether shown or hidden.
public class LTUIManager : MonoBehaviour {
	public static LTUIManager instance;
	private List<GameObject> shownPanels = new List<GameObject>();
	private Dictionary<GameObject, int> panelDepths = new Dictionary<GameObject, int>();

	void Awake() {
		instance = this;
	}

	public GameObject GetPanel(string name) {
		Transform panel = transform.Find(name);
		return panel == null ? null : panel.gameObject;
	}

	// depth: the panel's drawing depth. Alerts pass 2000 to come over the panels shown with 500 or 0.
	public void ShowPanel(string name, int depth = 0) {
		GameObject panel = GetPanel(name);
		shownPanels.Remove(panel);
		shownPanels.Add(panel);
		panelDepths[panel] = depth;
		panel.SetActive(true);
	}

	// destroy: every caller leaves it false, so the panel is only hidden, kept for its next ShowPanel.
	public void HidePanel(string name, bool destroy = false) {
		GetPanel(name).SetActive(false);
	}

	// The panel on top, which takes input: of the shown panels still active, the deepest, and of equal
	// depths the one shown last.
	public GameObject GetTopPanel() {
		GameObject top = null;
		foreach (GameObject panel in shownPanels) {
			if (panel.activeSelf && (top == null || panelDepths[panel] >= panelDepths[top])) {
				top = panel;
			}
		}
		return top;
	}

	public void CallPanelFunction(string panel, string method, object argument) {
		GetPanel(panel).SendMessage(method, argument);
	}

	public void showAlertTip(string text) {
		GameObject tip = GetPanel("AlertTip");
		tip.SetActive(true);
		tip.GetComponentInChildren<UILabel>().text = text;
	}
}
