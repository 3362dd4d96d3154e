using UnityEngine;

public class Audio {
	/// <summary>
	/// Plays the clip of that name while sound is on.
	/// </summary>
	public static void PlaySfx(string name) {
		if(on)
			AudioSource.PlayClipAtPoint(new AudioClip(name), new Vector3());
	}

	public static void New() {
		on = true;
	}

	public static void Load() {
		on = PlayerPrefsX.GetBool("sound_on");
	}

	public static void Save() {
		PlayerPrefsX.SetBool("sound_on", on);
	}

	static bool on = true;
}
