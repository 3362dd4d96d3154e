/*
 * Holds the currency totals and tutorial flags as static state, and saves, loads or resets them
 * together with the other systems' data through PlayerPrefsX keys. New sets starting values, while
 * Load and Save mirror each other key by key. The has_saved_data flag records whether a save
 * exists. Changes to gold and gems raise events so listeners can update.
 */
using System;

public class Data {
	public static event Action<int, int> onGoldChange;
	public static event Action<int> onGemChange;

	public static void New() {
		gold = 50;
		// unlockedGem counts every gem ever added, while gem is the amount left to spend.
		gem = unlockedGem = 0;

		objectiveIntroduced = false;
		tutorialTeamIntroduced = false;
		tutorialUpgradeIntroduced = false;
		tutorialHeroAssignmentIntroduced = false;
		tutorialShootIntroduced = false;
		completionIntroduced = false;
		ratingIntroduced = false;

		UpgradeTree.New();
		HeroStatus.New();
		EnemyStatus.New();
		RefugeeStatus.New();
		Ability.New();
		Achievement.New();
		Item.New();
		GoldPack.New();
		Stage.New();
		Audio.New();

		// The flag is set here, before any Save call, so HasSavedData is true right after New.
		PlayerPrefsX.SetBool("has_saved_data", true);
	}

	public static void Load() {
		gold = PlayerPrefsX.GetInt("gold");
		gem = PlayerPrefsX.GetInt("gem");
		unlockedGem = PlayerPrefsX.GetInt("unlocked_gem");
		objectiveIntroduced = PlayerPrefsX.GetBool("objective_introduced");
		tutorialTeamIntroduced = PlayerPrefsX.GetBool("tutorial_team_introduced");
		tutorialUpgradeIntroduced = PlayerPrefsX.GetBool("tutorial_upgrade_introduced");
		tutorialHeroAssignmentIntroduced = PlayerPrefsX.GetBool("tutorial_hero_assignment_introduced");
		tutorialShootIntroduced = PlayerPrefsX.GetBool("tutorial_shoot_introduced");
		completionIntroduced = PlayerPrefsX.GetBool("completion_introduced");
		ratingIntroduced = PlayerPrefsX.GetBool("rating_introduced");
		UpgradeTree.Load();
		HeroStatus.Load();
		RefugeeStatus.Load();
		EnemyStatus.Load();
		Ability.Load();
		Achievement.Load();
		Item.Load();
		GoldPack.Load();
		Stage.Load();
		Audio.Load();
	}

	public static void Save() {
		PlayerPrefsX.SetInt("gold", gold);
		PlayerPrefsX.SetInt("gem", gem);
		PlayerPrefsX.SetInt("unlocked_gem", unlockedGem);
		PlayerPrefsX.SetBool("objective_introduced", objectiveIntroduced);
		PlayerPrefsX.SetBool("tutorial_team_introduced", tutorialTeamIntroduced);
		PlayerPrefsX.SetBool("tutorial_upgrade_introduced", tutorialUpgradeIntroduced);
		PlayerPrefsX.SetBool("tutorial_hero_assignment_introduced", tutorialHeroAssignmentIntroduced);
		PlayerPrefsX.SetBool("tutorial_shoot_introduced", tutorialShootIntroduced);
		PlayerPrefsX.SetBool("completion_introduced", completionIntroduced);
		PlayerPrefsX.SetBool("rating_introduced", ratingIntroduced);
		UpgradeTree.Save();
		HeroStatus.Save();
		RefugeeStatus.Save();
		EnemyStatus.Save();
		Ability.Save();
		Achievement.Save();
		Item.Save();
		GoldPack.Save();
		Stage.Save();
		Audio.Save();
	}

	public static void Delete() {
		// Only clears the flag and leaves the other stored keys as they are.
		PlayerPrefsX.SetBool("has_saved_data", false);
	}

	public static bool HasSavedData() {
		return PlayerPrefsX.GetBool("has_saved_data");
	}

	public static void AddGold(int value) {
		int prev = gold;
		gold += value;
		// Listeners get the previous and new totals, for example 50 and 80 after AddGold(30).
		if(onGoldChange != null)
			onGoldChange(prev, gold);

		// Submits the running total, not the amount added.
		Achievement.Submit(Achievement.Id.GoldEarned, Achievement.Type.Max, gold);
	}

	public static void SpendGold(int value) {
		int prev = gold;
		// Adds value as given and, unlike AddGold, submits no achievement.
		gold += value;
		if(onGoldChange != null)
			onGoldChange(prev, gold);
	}

	public static int GetGold() {
		return gold;
	}

	public static void AddGem(int value) {
		unlockedGem += value;
		gem += value;
		if(onGemChange != null)
			onGemChange(unlockedGem);
	}

	public static void UseGem(int value) {
		// A request above the balance is ignored, with no event and no result for the caller.
		if(gem >= value)
			gem -= value;
	}

	public static void Reset() {
		UpgradeTree.Reset();
		// Restores every spent gem by setting the spendable count back to the lifetime total,
		// after the upgrade tree is reset.
		gem = unlockedGem;
	}

	public static int GetGem() {
		return gem;
	}

	public static int GetUnlockedGem() {
		return unlockedGem;
	}

	public static int GetExtraGoldPercentage() {
		return 50;
	}

	public const int TotalGem = 120;

	static int gold;
	static int gem;
	static int unlockedGem;
	public static bool objectiveIntroduced;
	public static bool tutorialTeamIntroduced;
	public static bool tutorialUpgradeIntroduced;
	public static bool tutorialHeroAssignmentIntroduced;
	public static bool tutorialShootIntroduced;
	public static bool completionIntroduced;
	public static bool ratingIntroduced;
}
