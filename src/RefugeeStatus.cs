/// <summary>
/// Keeps whether each of the two refugee kinds has been introduced, as a bool array by Refugee.Id
/// that New clears and that Load and Save copy through the prefs.
/// </summary>
public class RefugeeStatus {
	public static void Introduce(Refugee.Id id) {
		introduced[(int)id] = true;
	}

	public static void New() {
		introduced = new bool[2];
	}

	public static void Load() {
		for(int i = 0; i < 2; i++)
			introduced[i] = PlayerPrefsX.GetBool("refugee_" + i + "_introduced");
	}

	public static void Save() {
		for(int i = 0; i < 2; i++)
			PlayerPrefsX.SetBool("refugee_" + i + "_introduced", introduced[i]);
	}

	static bool[] introduced = new bool[2];
}
