using System.Collections.Generic;

public class Stage {
	/// <summary>
	/// Stages are numbered from 1.
	/// </summary>
	public static void Select(int stage) {
		selectedStage = stage;
	}

	public static int GetSelectedStage() {
		return selectedStage;
	}

	/// <summary>
	/// Records the selected stage as cleared with rating, keeping the best one; a stage not cleared
	/// rates 0.
	/// </summary>
	public static void Clear(int rating) {
		while(ratings.Count < selectedStage)
			ratings.Add(0);
		if(rating > ratings[selectedStage-1])
			ratings[selectedStage-1] = rating;
	}

	public static void New() {
		selectedStage = 1;
		ratings = new List<int>();
	}

	public static void Load() {
		ratings = new List<int>();
		int count = PlayerPrefsX.GetInt("stage_count");
		for(int i = 1; i <= count; i++)
			ratings.Add(PlayerPrefsX.GetInt("stage_" + i + "_rating"));
	}

	public static void Save() {
		PlayerPrefsX.SetInt("stage_count", ratings.Count);
		for(int i = 1; i <= ratings.Count; i++)
			PlayerPrefsX.SetInt("stage_" + i + "_rating", ratings[i-1]);
	}

	static int selectedStage;
	static List<int> ratings = new List<int>();
}
