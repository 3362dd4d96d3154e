/// <summary>
/// Keeps, for each of the three heroes, an unlocked flag and a level for each of the five Status
/// kinds, indexed by the Id and Status values. New unlocks no hero and sets every level to 1, and
/// Load and Save copy both through prefs keys built from the indices.
/// </summary>
public class HeroStatus {
	public enum Status {
		Damage,
		FireRate,
		Range,
		Accuracy,
		Critical
	}

	public static void Unlock(Hero.Id id) {
		unlocked[(int)id] = true;
	}

	public static int GetLevel(Hero.Id id, Status status) {
		return levels[(int)id, (int)status];
	}

	/// <summary>
	/// One level up each call, with no cap.
	/// </summary>
	public static void LevelUp(Hero.Id id, Status status) {
		levels[(int)id, (int)status]++;
	}

	/// <summary>
	/// Every level starts at 1.
	/// </summary>
	public static void New() {
		// The unlocked array is made anew, but levels is overwritten in place.
		unlocked = new bool[3];
		for(int i = 0; i < 3; i++) {
			for(int j = 0; j < 5; j++)
				levels[i, j] = 1;
		}
	}

	public static void Load() {
		for(int i = 0; i < 3; i++) {
			unlocked[i] = PlayerPrefsX.GetBool("hero_" + i + "_unlocked");
			for(int j = 0; j < 5; j++)
				levels[i, j] = PlayerPrefsX.GetInt("hero_" + i + "_status_" + j + "_level");
		}
	}

	public static void Save() {
		for(int i = 0; i < 3; i++) {
			PlayerPrefsX.SetBool("hero_" + i + "_unlocked", unlocked[i]);
			for(int j = 0; j < 5; j++)
				PlayerPrefsX.SetInt("hero_" + i + "_status_" + j + "_level", levels[i, j]);
		}
	}

	static bool[] unlocked = new bool[3];
	static int[,] levels = new int[3, 5];
}
