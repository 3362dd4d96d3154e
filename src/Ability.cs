/// <summary>
/// Keeps whether each ability is unlocked, as a bool array indexed by Id that New clears and that
/// Load and Save copy through the prefs.
/// </summary>
public class Ability {
	public enum Id {
		Stun,
		Stop,
		Pierce
	}

	public static void Unlock(Id id) {
		unlocked[(int)id] = true;
	}

	public static void New() {
		unlocked = new bool[3];
	}

	public static void Load() {
		for(int i = 0; i < 3; i++)
			unlocked[i] = PlayerPrefsX.GetBool("ability_" + i + "_unlocked");
	}

	public static void Save() {
		for(int i = 0; i < 3; i++)
			PlayerPrefsX.SetBool("ability_" + i + "_unlocked", unlocked[i]);
	}

	static bool[] unlocked = new bool[3];
}
