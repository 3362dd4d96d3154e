public class Random {
	/// <summary>
	/// Both min and max can come out.
	/// </summary>
	public static int GetInteger(int min, int max) {
		return random.Next(min, max+1);
	}

	public static float GetFloat(float min, float max) {
		return min + (float)random.NextDouble() * (max - min);
	}

	public static int GetDirection() {
		return (random.Next(2) == 0) ? -1 : 1;
	}

	static System.Random random = new System.Random();
}
