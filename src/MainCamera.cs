using UnityEngine;

public class MainCamera {
	/// <summary>
	/// Half the width the camera shows, in world units.
	/// </summary>
	public static float GetHalfWidth() {
		return Camera.main.orthographicSize * Camera.main.aspect;
	}

	/// <summary>
	/// The shown width over the width the game is laid out for, so enemies cross any screen in the
	/// same time.
	/// </summary>
	public static float GetWidthScale() {
		return GetHalfWidth() * 2 / LayoutWidth;
	}

	// A 16:9 screen ten units high.
	const float LayoutWidth = 10 * 16f / 9;
}
