/*
 * Reads enemy stats from a fixed table, one row per Enemy.Id with seven columns, and keeps whether
 * each enemy has been introduced. GetStatusValue picks its column by the Status value, so the four
 * Status entries line up with the first four columns, while GetSize and IsFlying read columns 4 to
 * 6 directly. New sizes the introduced flags by Enemy.TotalEnemies and clears them, and Load and
 * Save copy them through the prefs.
 */
using UnityEngine;

public class EnemyStatus {
	public enum Status {
		MaxHp,
		Damage,
		Speed,
		Gold
	}

	// One row an enemy, in Enemy.Id order: max hp, damage, speed (units a Move), gold, hit area
	// width and height, flying (1) or not (0).
	static readonly float[,] table = {
		{10, 1, .02f, 2, .6f, 1.2f, 0},
		{8, 1, .025f, 2, .6f, 1.1f, 0},
		{30, 2, .015f, 5, .8f, 1.3f, 0},
		{6, 1, .035f, 4, .8f, .6f, 1},
		{20, 1, .015f, 6, .7f, 1.3f, 0},
		{60, 4, .01f, 10, 1.4f, 2.2f, 0},
		{8, 2, .05f, 4, 1, .7f, 0},
		{1, 0, .02f, 0, .6f, 1.2f, 0},
		{1, 0, .025f, 0, .4f, .8f, 0},
		{40, 2, .02f, 8, .7f, 1.3f, 0},
		{32, 2, .025f, 8, .7f, 1.2f, 0},
		{90, 4, .015f, 15, .9f, 1.4f, 0},
		{24, 2, .035f, 12, .9f, .7f, 1},
		{40, 1, .015f, 12, .7f, 1.3f, 0},
		{30, 2, .02f, 12, .7f, 1.3f, 0},
		{60, 3, .04f, 20, 1, .8f, 1},
		{180, 8, .01f, 30, 1.5f, 2.4f, 0},
		{50, 3, .02f, 15, 1.2f, .6f, 0},
		{400, 12, .008f, 60, 1.8f, 2.8f, 0},
		{50, 2, .015f, 20, .7f, 1.3f, 0},
		{70, 4, .015f, 20, .8f, 1.4f, 0}
	};

	/// <summary>
	/// The tests' ZombieBoy has max hp 10, a step near .02 and a hit height of 1.2, which matches
	/// row 0.
	/// </summary>
	public static float GetStatusValue(Enemy.Id id, Status status) {
		return table[(int)id, (int)status];
	}

	public static Vector2 GetSize(Enemy.Id id) {
		return new Vector2(table[(int)id, 4], table[(int)id, 5]);
	}

	public static bool IsFlying(Enemy.Id id) {
		return table[(int)id, 6] == 1;
	}

	public static void Introduce(Enemy.Id id) {
		introduced[(int)id] = true;
	}

	public static void New() {
		introduced = new bool[Enemy.TotalEnemies];
	}

	public static void Load() {
		for(int i = 0; i < Enemy.TotalEnemies; i++)
			introduced[i] = PlayerPrefsX.GetBool("enemy_" + i + "_introduced");
	}

	public static void Save() {
		for(int i = 0; i < Enemy.TotalEnemies; i++)
			PlayerPrefsX.SetBool("enemy_" + i + "_introduced", introduced[i]);
	}

	static bool[] introduced = new bool[Enemy.TotalEnemies];
}
