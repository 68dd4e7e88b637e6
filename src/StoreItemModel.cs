/// <summary>
/// One row of Data/storeItems as filled by parserStoreItems; the price is kept as text.
/// </summary>
public class StoreItemModel {
	public int ID;
	public string bigIconName;
	public string title;
	public string description;
	public string price;
	public string smallIconName;
	public string buttonIconName;
}
