/// <summary>
/// Keeps the count of gold packs bought.
/// </summary>
public class GoldPack {
	public static void New() {
		count = 0;
	}

	public static void Load() {
		count = PlayerPrefsX.GetInt("gold_pack_count");
	}

	public static void Save() {
		PlayerPrefsX.SetInt("gold_pack_count", count);
	}

	static int count;
}
