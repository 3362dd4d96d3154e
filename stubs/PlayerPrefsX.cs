// Stand-in for the PlayerPrefsX prefs helper script: ints and bools over PlayerPrefs; a key never
// set reads 0 or false.
using UnityEngine;

public class PlayerPrefsX {
	public static int GetInt(string key) {
		return PlayerPrefs.GetInt(key, 0);
	}

	public static void SetInt(string key, int value) {
		PlayerPrefs.SetInt(key, value);
	}

	public static bool GetBool(string key) {
		return PlayerPrefs.GetInt(key, 0) == 1;
	}

	public static void SetBool(string key, bool value) {
		PlayerPrefs.SetInt(key, value ? 1 : 0);
	}
}
