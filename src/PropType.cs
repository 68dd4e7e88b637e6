// The values are item ids in ItemManager and the store's currency cost log codes.
public enum PropType {
	Magnet = 1,
	Shield = 2,
	StartRideShark = 3,
	DoubleCoin = 4
}
