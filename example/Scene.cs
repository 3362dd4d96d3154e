// The scene's part of the host: the game objects as a scene holds them, with their serialized
// fields set as Unity's loader sets them.
using UnityEngine;
using UnityEngine.UI;

public class Scene {
	/// <summary>
	/// The main camera, at the stand-in's 16:9 and ten units high.
	/// </summary>
	public static void AddCamera() {
		Camera.main = new GameObject("Main Camera").AddComponent<Camera>();
	}

	/// <summary>
	/// The cheat sheet panel, not yet enabled, with its option prefab.
	/// </summary>
	public static GameObject AddCheatSheet() {
		GameObject option = new GameObject("Option");
		new GameObject("Text").AddComponent<Text>().transform.SetParent(option.transform, false);
		new GameObject("Toggle").AddComponent<Toggle>().transform.SetParent(option.transform, false);
		new GameObject("Input Field").AddComponent<InputField>().transform.SetParent(option.transform, false);
		GameObject panel = new GameObject("Cheat Sheet");
		panel.SetActive(false);
		Engine.Set(panel.AddComponent<CheatSheet>(), "optionPrefab", option);
		return panel;
	}

	public static Enemy AddEnemy(Vector3 position, out LWFObject lwf, out Bar hpBar) {
		GameObject animation = new GameObject("LWF");
		lwf = animation.AddComponent<LWFObject>();
		animation.AddComponent<LWFLoader>();
		hpBar = new GameObject("Hp Bar").AddComponent<Bar>();
		Enemy enemy = new GameObject("Enemy").AddComponent<Enemy>();
		Engine.Set(enemy, "lwf", lwf);
		Engine.Set(enemy, "hpBar", hpBar);
		enemy.transform.position = position;
		return enemy;
	}
}
