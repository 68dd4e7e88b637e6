/// <summary>
/// A named item with a quantity; plain fields with no behaviour.
/// </summary>
public class ItemModel {
	public int quantity;
	public string itemName;
}
