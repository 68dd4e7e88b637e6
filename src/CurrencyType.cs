// The values are item ids in ItemManager, beside the props, 54, 55 and 100 + roleId.
public enum CurrencyType {
	Coin = 5,
	Diamond = 6
}
