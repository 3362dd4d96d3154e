/*
 * Drives the game's static data layer, dialog player and cheat panel through their public calls,
 * and checks results both in memory and in what Data.Save writes to PlayerPrefsX. Data tests build
 * a state with Play, then compare the saved keys against expected arrays. Saved reads those keys
 * back in the order of keys. Dialog tests load the dialog data and step through lines with
 * ProceedLine until IsComplete. In the cheat sheet test, deactivating the panel applies what was
 * typed and toggled. Since all state is static, most tests begin from Data.New.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The game keeps its state in statics and the engine stand-in has one clock, so tests run one at a
// time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class DataTests {
	// Saved keys of every subsystem, whose values after Play and the save below differ from New's;
	// the last is only written for a cleared stage.
	static readonly string[] keys = {"hero_2_unlocked", "hero_2_status_4_level", "upgrade_tree_4_level", "enemy_20_introduced", "refugee_1_introduced", "ability_1_unlocked", "achievement_0_value", "stage_count", "item_count", "gold_pack_count", "sound_on", "stage_2_rating"};

	/// <summary>
	/// Saves first so the keys hold the current state; bool keys come back as 0 or 1, as the
	/// expected arrays show.
	/// </summary>
	static int[] Saved() {
		Data.Save();
		return keys.Select(PlayerPrefsX.GetInt).ToArray();
	}

	/// <summary>
	/// A game played from New: a change in every subsystem.
	/// </summary>
	static void Play() {
		// Gold ends at 50 + 30 = 80 and the gem balance at 5 − 2 = 3, with 5 gems counted as
		// unlocked.
		Data.New();
		Data.AddGold(30);
		Data.AddGem(5);
		Data.UseGem(2);
		Data.ratingIntroduced = true;
		HeroStatus.Unlock(Hero.Id.Rocketeer);
		HeroStatus.LevelUp(Hero.Id.Rocketeer, HeroStatus.Status.Critical);
		UpgradeTree.LevelUp(UpgradeTree.Branch.Wall);
		EnemyStatus.Introduce(Enemy.Id.Ghoul);
		RefugeeStatus.Introduce(Refugee.Id.Child);
		Ability.Unlock(Ability.Id.Stop);
		// Stage 2 is cleared with rating 3, then 1; the saved rating stays 3.
		Stage.Select(2);
		Stage.Clear(3);
		Stage.Clear(1);
	}

	[Fact]
	public void NewGameResetsEverything() {
		Play();
		// Deleting first means HasSavedData below can only be true because of New itself.
		Data.Delete();

		Data.New();

		Assert.Equal(50, Data.GetGold());
		Assert.Equal(0, Data.GetGem());
		Assert.Equal(0, Data.GetUnlockedGem());
		Assert.False(Data.ratingIntroduced);
		Assert.Equal(1, HeroStatus.GetLevel(Hero.Id.Rocketeer, HeroStatus.Status.Critical));
		Assert.Equal(0, UpgradeTree.GetLevel(UpgradeTree.Branch.Wall));
		Assert.Equal(1, Stage.GetSelectedStage());
		Assert.True(Data.HasSavedData());
		// Take(11) drops stage_2_rating, which no stage has after New; achievement_0_value is 0
		// even though 50 gold is held.
		Assert.Equal(new[] {0, 1, 0, 0, 0, 0, 0, 0, 0, 0, 1}, Saved().Take(11));
	}

	[Fact]
	public void SaveThenLoadBringsBackEverySubsystem() {
		Play();
		Data.Save();
		// as a save from an earlier run holds them: an item, a gold pack, the sound off
		PlayerPrefsX.SetInt("item_count", 4);
		PlayerPrefsX.SetInt("gold_pack_count", 1);
		PlayerPrefsX.SetBool("sound_on", false);

		Data.New();
		Data.Load();

		Assert.Equal(80, Data.GetGold());
		Assert.Equal(3, Data.GetGem());
		// Unlocked gems count all 5 ever added, not the 3 left after using 2.
		Assert.Equal(5, Data.GetUnlockedGem());
		Assert.True(Data.ratingIntroduced);
		Assert.Equal(2, HeroStatus.GetLevel(Hero.Id.Rocketeer, HeroStatus.Status.Critical));
		Assert.Equal(1, UpgradeTree.GetLevel(UpgradeTree.Branch.Wall));
		Assert.Equal(new[] {1, 2, 1, 1, 1, 1, 80, 2, 4, 1, 0, 3}, Saved());
		AudioSource.played.Clear();
		// With sound_on loaded as false, the effect adds nothing to the played list.
		Audio.PlaySfx("sfx enemy cast");
		Assert.Empty(AudioSource.played);
	}

	[Fact]
	public void DeleteLeavesNoSavedData() {
		Data.New();
		Data.Delete();
		Assert.False(Data.HasSavedData());
	}

	[Fact]
	public void GoldChangesAreReportedAndTheMostHeldIsKept() {
		Data.New();
		List<string> changes = new List<string>();
		Action<int, int> listener = (prev, now) => changes.Add(prev + ">" + now);
		Data.onGoldChange += listener;
		Data.AddGold(30);
		// The listener gets the previous and new amounts; this call with -70 takes gold from 80 to
		// 10.
		Data.SpendGold(-70);
		Data.AddGold(5);
		Data.onGoldChange -= listener;

		Assert.Equal(new[] {"50>80", "80>10", "10>15"}, changes);
		Assert.Equal(15, Data.GetGold());
		Data.Save();
		// The achievement keeps the peak of 80, not the 15 held at save time.
		Assert.Equal(80, PlayerPrefsX.GetInt("achievement_0_value"));
	}

	[Fact]
	public void GemsAreUsedWithinTheBalanceAndRefundedByReset() {
		Data.New();
		int unlocked = 0;
		Action<int> listener = value => unlocked = value;
		Data.onGemChange += listener;
		Data.AddGem(5);
		Data.AddGem(3);
		Data.onGemChange -= listener;
		Assert.Equal(8, unlocked);

		Data.UseGem(6);
		// Only 2 remain after using 6 of 8, so this use of 3 is refused and the balance stays 2.
		Data.UseGem(3);
		Assert.Equal(2, Data.GetGem());

		UpgradeTree.LevelUp(UpgradeTree.Branch.Damage);
		UpgradeTree.LevelUp(UpgradeTree.Branch.Ability);
		UpgradeTree.LevelUp(UpgradeTree.Branch.Ability);
		// Reset puts all six branches back to 0 and restores the balance to the 8 unlocked gems,
		// whatever was spent.
		Data.Reset();
		Assert.Equal(8, Data.GetGem());
		for(int i = 0; i < 6; i++)
			Assert.Equal(0, UpgradeTree.GetLevel((UpgradeTree.Branch)i));
	}
}

public class DialogTests {
	[Fact]
	public void OpeningAndBossDialogsRunToTheirEnd() {
		Data.New();
		Stage.Select(3);
		Dialog.LoadData();

		Dialog.Start(Dialog.Type.Opening);
		// The first line names stage 3, the stage selected above.
		Assert.Equal("Stage 3. Watch the sky, some of them fly.", Dialog.GetText());
		// Speakers come in CharId order 0, 1, 2; the dialog is complete after the third line.
		for(int i = 0; i < 3; i++) {
			Assert.False(Dialog.IsComplete());
			Assert.Equal((Dialog.CharId)i, Dialog.GetCharId());
			Assert.NotEmpty(Dialog.GetText());
			Dialog.ProceedLine();
		}
		Assert.True(Dialog.IsComplete());

		// The extra argument 1 picks the boss opening that starts with Squad1.
		Dialog.Start(Dialog.Type.OpeningBoss, 1);
		Assert.Equal(Dialog.CharId.Squad1, Dialog.GetCharId());
		Assert.Equal("Squad, hold the line!", Dialog.GetText());
		Dialog.ProceedLine();
		Dialog.ProceedLine();
		Assert.Equal(Dialog.CharId.Sniper, Dialog.GetCharId());
		Dialog.ProceedLine();
		Assert.True(Dialog.IsComplete());

		Dialog.Start(Dialog.Type.ClosingBoss);
		Assert.Equal(Dialog.CharId.Miniboss, Dialog.GetCharId());
		Assert.Equal("This is not over.", Dialog.GetText());
		Dialog.ProceedLine();
		Assert.False(Dialog.IsComplete());
		Dialog.ProceedLine();
		Assert.True(Dialog.IsComplete());
	}

	[Fact]
	public void EachVariantOfALaterOpeningLineCanComeUp() {
		Dialog.LoadData();
		Dialog.Start(Dialog.Type.Opening);
		Dialog.ProceedLine();
		HashSet<string> seen = new HashSet<string>();
		// The same line is read 200 times without proceeding; finding exactly two texts shows each
		// read picks among that line's variants.
		for(int i = 0; i < 200; i++)
			seen.Add(Dialog.GetText());
		Assert.Equal(2, seen.Count);
	}
}

public class CheatSheetTests {
	static readonly string[] inputs = {"add gold", "add gem", "set hero level", "set upgrade tree level", "stage unlocked"};
	static readonly string[] toggles = {"all intro passed", "all hero unlocked", "all ability unlocked", "switch auto shoot state"};

	[Fact]
	public void DisablingThePanelAppliesEachOptionAndDestroysThem() {
		Data.New();
		GameObject panel = Scene.AddCheatSheet();

		// Activating shows one row per option, named by its key, with a Text label, an off Toggle
		// and, for inputs, an empty Input Field.
		panel.SetActive(true);
		foreach(string key in inputs.Concat(toggles)) {
			Assert.Equal(key, panel.transform.FindChild(key).FindChild("Text").GetComponent<Text>().text);
			Assert.False(panel.transform.FindChild(key).FindChild("Toggle").GetComponent<Toggle>().isOn);
		}
		// The blank gem value adds nothing, so unlocked gems stay 0; 100 gold lifts the starting
		// 50 to 150.
		string[] values = {"100", " ", "3", "2", "4"};
		for(int i = 0; i < inputs.Length; i++) {
			InputField field = panel.transform.FindChild(inputs[i]).FindChild("Input Field").GetComponent<InputField>();
			Assert.Equal(string.Empty, field.text);
			field.text = values[i];
		}
		// Only the toggle rows are switched on; the input rows keep their toggles off, yet their
		// values still take effect.
		foreach(string key in toggles)
			panel.transform.FindChild(key).FindChild("Toggle").GetComponent<Toggle>().isOn = true;
		bool autoShoot = CheatSheet.autoShoot;

		// Deactivating applies every option at once and then destroys the rows, as the null checks
		// at the end show.
		panel.SetActive(false);

		Assert.Equal(150, Data.GetGold());
		Assert.Equal(0, Data.GetUnlockedGem());
		Assert.Equal(3, HeroStatus.GetLevel(Hero.Id.Rocketeer, HeroStatus.Status.Critical));
		Assert.Equal(2, UpgradeTree.GetLevel(UpgradeTree.Branch.Ability));
		Assert.True(Data.objectiveIntroduced);
		Assert.NotEqual(autoShoot, CheatSheet.autoShoot);
		Data.Save();
		// The stage input "4" leads to a saved stage_count of 3 and a rating of 1 for stage 3.
		Assert.Equal(3, PlayerPrefsX.GetInt("stage_count"));
		Assert.Equal(1, PlayerPrefsX.GetInt("stage_3_rating"));
		foreach(string key in new[] {"enemy_20_introduced", "refugee_1_introduced", "hero_2_unlocked", "ability_2_unlocked"})
			Assert.True(PlayerPrefsX.GetBool(key), key);
		foreach(string key in inputs.Concat(toggles))
			Assert.Null(panel.transform.FindChild(key));
	}
}
