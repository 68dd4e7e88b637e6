using System.Collections.Generic;
using UnityEngine;

// How many the player holds of each item, by id: the PropType and CurrencyType values, 54 and 55
// (the items that unlock roles 1 and 2) and 100 + roleId (an unlocked role). The counts are kept in
// PlayerPrefs, so they last across starts; the names come from Resources/Data/items.
public class ItemManager : MonoBehaviour {
	public static ItemManager instance;
	private Dictionary<int, string> itemNames = new Dictionary<int, string>();

	void Awake() {
		instance = this;
		foreach (string[] row in ParserUtil.Rows("Data/items")) {
			itemNames[int.Parse(row[0])] = row[1];
		}
	}

	public ItemModel GetItemById(int id) {
		ItemModel item = new ItemModel();
		item.quantity = PlayerPrefs.GetInt("Item" + id, 0);
		item.itemName = itemNames.ContainsKey(id) ? itemNames[id] : string.Empty;
		return item;
	}

	public void AddItem(int id, int num) {
		PlayerPrefs.SetInt("Item" + id, GetItemById(id).quantity + num);
		PlayerPrefs.Save();
	}
}
