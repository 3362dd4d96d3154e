/*
 * Builds a debug panel from a prefab when enabled, with one row per option showing either a toggle
 * or an empty input field, and applies the entered values to game state when disabled. OnEnable
 * fills both dictionaries by key. OnDisable reads each row back by that key, acts on it, and
 * destroys the row, so every enable starts from fresh rows.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class CheatSheet : MonoBehaviour {
	[SerializeField]
	GameObject optionPrefab;

	/// <summary>
	/// Keys also serve as row names, label text and the switch cases in OnDisable, so a duplicate
	/// key in Add throws.
	/// </summary>
	Dictionary<string, ValueType> optionList;
	Dictionary<string, GameObject> objOptionList;

	public enum ValueType {
		Toggle,
		Input
	}

	void Add(string key, ValueType type) {
		optionList.Add(key, type);
	}

	void OnEnable() {
		optionList = new Dictionary<string, ValueType>();
		Add("add gold", ValueType.Input);
		Add("add gem", ValueType.Input);
		Add("set hero level", ValueType.Input);
		Add("set upgrade tree level", ValueType.Input);
		Add("stage unlocked", ValueType.Input);
		Add("all intro passed", ValueType.Toggle);
		Add("all hero unlocked", ValueType.Toggle);
		Add("all ability unlocked", ValueType.Toggle);
		Add("switch auto shoot state", ValueType.Toggle);

		objOptionList = new Dictionary<string, GameObject>();
		foreach(string key in optionList.Keys) {
			GameObject option = (GameObject)Instantiate(optionPrefab);
			option.name = key;
			option.transform.SetParent(transform, false);
			// The prefab must have children named Text, Toggle and Input Field.
			option.transform.FindChild("Text").GetComponent<Text>().text = key;
			if(optionList[key] == ValueType.Toggle) {
				option.transform.FindChild("Toggle").gameObject.SetActive(true);
				option.transform.FindChild("Input Field").gameObject.SetActive(false);
			}
			else {
				option.transform.FindChild("Toggle").gameObject.SetActive(false);
				option.transform.FindChild("Input Field").gameObject.SetActive(true);
				option.transform.FindChild("Input Field").GetComponent<InputField>().text = string.Empty;
			}
			objOptionList[key] = option;
		}
	}

	public void OnDisable() {
		foreach(string key in optionList.Keys) {
			if(optionList[key] == ValueType.Toggle) {
				// Only toggles that are on do anything, and an off toggle leaves state as it is.
				bool enabled = objOptionList[key].transform.FindChild("Toggle").GetComponent<Toggle>().isOn;
				if(enabled) {
					switch(key) {
					case "all intro passed":
						// This option also unlocks the first 3 abilities, as the next option does.
						Data.objectiveIntroduced = true;
						for(int i = 0; i < Enemy.TotalEnemies; i++)
							EnemyStatus.Introduce((Enemy.Id)i);
						for(int i = 0; i < 2; i++)
							RefugeeStatus.Introduce((Refugee.Id)i);
						for(int i = 0; i < 3; i++)
							Ability.Unlock((Ability.Id)i);
						break;
					case "all hero unlocked":
						for(int i = 0; i < 3; i++)
							HeroStatus.Unlock((Hero.Id)i);
						break;
					case "all ability unlocked":
						for(int i = 0; i < 3; i++)
							Ability.Unlock((Ability.Id)i);
						break;
					case "switch auto shoot state":
						// Flips the static flag each time the panel closes with this toggle on;
						// the flag starts true.
						autoShoot = !autoShoot;
						break;
					}
				}
			}
			else {
				string value = objOptionList[key].transform.FindChild("Input Field").GetComponent<InputField>().text;
				int number;
				// Non-numeric text is skipped like empty text, so later options are still applied
				// and destroyed.
				if(value.Trim() != string.Empty && int.TryParse(value, out number)) {
					switch(key) {
					case "add gold":
						Data.AddGold(number);
						break;
					case "add gem":
						Data.AddGem(number);
						break;
					case "stage unlocked":
						// For input 4, this selects stages 1 to 3 and calls Stage.Clear(1) on
						// each; an input of 1 or less does nothing.
						for(int i = 1; i < number; i++) {
							Stage.Select(i);
							Stage.Clear(1);
						}
						break;
					case "set hero level":
						for(int i = 0; i < 3; i++) {
							Hero.Id id = (Hero.Id)i;
							for(int j = 0; j < 5; j++) {
								HeroStatus.Status status = (HeroStatus.Status)j;
								// Raises one level at a time until it reaches number, for 3 heroes
								// times 5 statuses; a level already at or above number is left
								// unchanged.
								while(HeroStatus.GetLevel(id, status) < number)
									HeroStatus.LevelUp(id, status);
							}
						}
						break;
					case "set upgrade tree level":
						for(int i = 0; i < 6; i++) {
							UpgradeTree.Branch branch = (UpgradeTree.Branch)i;
							// Uses the same stepwise raise for the 6 upgrade branches.
							while(UpgradeTree.GetLevel(branch) < number)
								UpgradeTree.LevelUp(branch);
						}
						break;
					}
				}
			}

			// Rows are destroyed whether or not their value was applied, so the next OnEnable must
			// build new ones.
			Destroy(objOptionList[key]);
		}
	}

	public static bool autoShoot = true;
}
