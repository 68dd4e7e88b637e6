using UnityEngine;

// The exchange panel: how many the player holds of each exchange item.
public class ExchangePanelUI : MonoBehaviour {
	public static ExchangePanelUI instance;
	public int[] itemIds = { 54, 55 };
	public UILabel[] countLabels;

	void Awake() {
		instance = this;
	}

	public void SetData() {
		for (int i = 0; i < itemIds.Length; i++) {
			countLabels[i].text = ItemManager.instance.GetItemById(itemIds[i]).quantity.ToString();
		}
	}
}
