// Counts the debris boxes picked up.
public class ItemDropMgr {
	private static int boxCount;

	public static void AddBox() {
		boxCount++;
	}

	public static int GetBoxCount() {
		return boxCount;
	}
}
