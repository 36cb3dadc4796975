using UnityEngine;

public static class SaveScript {

	public static int levelCountAct1 = 20;
	public static int levelCountAct2 = 20;
	public static int unlockCountAct1 = 2;
	public static int unlockCountAct2 = 0;
	public static int[] levelCount = {levelCountAct1, levelCountAct2};
	public static int[] unlockCount = new int[2];
	/// <summary>
	/// Zones values act as array indexes, so they must stay between 0 and 1 to match levelCount and
	/// unlockCount.
	/// </summary>
	public static int currentZone = (int) Zones.Act1;
	public static bool hasSave = false;
	public static int flappyBestScore = 0;
	
	/**
	 * Load every saved values from app's saved preference
	 */
	public static void LoadProgress() {
		// Missing keys read as 0. Every zone's unlock count is loaded, as SaveProgress writes them.
		currentZone = PlayerPrefs.GetInt("currentZone");
		for (int zone = 0; zone < unlockCount.Length; zone++)
			unlockCount[zone] = PlayerPrefs.GetInt("unlockCount" + zone);
		flappyBestScore = PlayerPrefs.GetInt("flappyBestScore");
	}
	
	/// <summary>
	/// Writes the values without calling PlayerPrefs.Save, so they are left to Unity's own flush.
	/// </summary>
	public static void SaveProgress() {
		Debug.Log("SAEV");
		PlayerPrefs.SetInt("currentZone", currentZone);
		// Every zone's count, so a next zone opened by finishing this one is kept.
		for (int zone = 0; zone < unlockCount.Length; zone++)
			PlayerPrefs.SetInt("unlockCount" + zone, unlockCount[zone]);
	}

	public static void SaveInitialState() {
		PlayerPrefs.SetInt("currentZone", currentZone);
		// A new save starts with one level unlocked in the current zone.
		PlayerPrefs.SetInt("unlockCount" + currentZone, 1);
		PlayerPrefs.SetInt("hasSave", 1);
		hasSave = true;
	}

	public static void SaveFlappy() {
		PlayerPrefs.SetInt("flappyBestScore", flappyBestScore);
	}
}
