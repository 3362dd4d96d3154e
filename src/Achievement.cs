public class Achievement {
	public enum Id {
		GoldEarned
	}

	public enum Type {
		Max
	}

	/// <summary>
	/// A Max keeps the larger of the stored value and value.
	/// </summary>
	public static void Submit(Id id, Type type, int value) {
		if(type == Type.Max && value > values[(int)id])
			values[(int)id] = value;
	}

	public static void New() {
		values = new int[1];
	}

	public static void Load() {
		for(int i = 0; i < values.Length; i++)
			values[i] = PlayerPrefsX.GetInt("achievement_" + i + "_value");
	}

	public static void Save() {
		for(int i = 0; i < values.Length; i++)
			PlayerPrefsX.SetInt("achievement_" + i + "_value", values[i]);
	}

	static int[] values = new int[1];
}
