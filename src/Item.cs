/// <summary>
/// Keeps the count of items held.
/// </summary>
public class Item {
	public static void New() {
		count = 0;
	}

	public static void Load() {
		count = PlayerPrefsX.GetInt("item_count");
	}

	public static void Save() {
		PlayerPrefsX.SetInt("item_count", count);
	}

	static int count;
}
