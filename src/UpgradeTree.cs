public class UpgradeTree {
	public enum Branch {
		Damage,
		FireRate,
		Critical,
		Gold,
		Wall,
		Ability
	}

	public static int GetLevel(Branch branch) {
		return levels[(int)branch];
	}

	/// <summary>
	/// One level up each call, with no cap.
	/// </summary>
	public static void LevelUp(Branch branch) {
		levels[(int)branch]++;
	}

	/// <summary>
	/// Every branch back to 0.
	/// </summary>
	public static void Reset() {
		levels = new int[6];
	}

	public static void New() {
		Reset();
	}

	public static void Load() {
		for(int i = 0; i < 6; i++)
			levels[i] = PlayerPrefsX.GetInt("upgrade_tree_" + i + "_level");
	}

	public static void Save() {
		for(int i = 0; i < 6; i++)
			PlayerPrefsX.SetInt("upgrade_tree_" + i + "_level", levels[i]);
	}

	static int[] levels = new int[6];
}
