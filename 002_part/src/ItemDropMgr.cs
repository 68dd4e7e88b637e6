/// <summary>
/// Counts the debris boxes picked up.
/// </summary>
public class ItemDropMgr {
	private static int boxCount;

	public static void AddBox() {
		boxCount++;
	}

	public static int GetBoxCount() {
		return boxCount;
	}
}
