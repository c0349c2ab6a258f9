/*
 * Builds a level from decoded JSON, which needs a LevelSettings in the scene, and ends it: both
 * outcomes stop shooting, and completion adds leftover-shot points, keeps the best stars and score
 * and shows its panel. Awake publishes the instance ProjectileManager uses to report failure.
 */
using System.Collections;
using UnityEngine;

public class Level : MonoBehaviour
{
	public static Level instance;
	public GameObject levelCompletePanel;
	public GameObject levelFailedPanel;

	void Awake()
	{
		instance = this;
		PlayerPrefs.SetInt(Prefs.FROM_GAME, 1);
	}

	public static void LoadLevelFromJSON(string json, bool playing)
	{
		ArrayList entries = MiniJSON.JsonDecode(json) as ArrayList;
		LevelSettings levelSettings = FindObjectOfType(typeof(LevelSettings)) as LevelSettings;
		// The last entry is the settings table; each earlier one names a Resources prefab to load,
		// rename and fill.
		levelSettings.SetData((Hashtable)entries[entries.Count - 1]);
		for (int i = 0; i < entries.Count - 1; i++)
		{
			Hashtable h = (Hashtable)entries[i];
			GameObject go = (GameObject)Instantiate(Resources.Load(h["name"].ToString()));
			go.name = h["name"].ToString();
			LevelSaveable levelObject = go.GetComponent<LevelSaveable>();
			levelObject.SetData(h);
			if (playing)
				levelObject.Startup();
		}
	}

	public void LevelComplete()
	{
		ProjectileManager.canShootBullet = false;
		StartCoroutine(DoLevelComplete());
	}

	IEnumerator DoLevelComplete()
	{
		//the last kill scores after its zombie has left the ZombieManager
		yield return new WaitForSeconds(1f);
		ScoreManager.AddToScore(ProjectileManager.shotsLeft * Prefs.SCORE_EXTRA_BULLET, transform.position, false);
		LevelSettings levelSettings = FindObjectOfType(typeof(LevelSettings)) as LevelSettings;
		int score = ScoreManager.score;
		// With thresholds 1000 and 2000, a score of 1500 earns 2 stars; anything lower than 1000
		// still earns 1.
		int stars = score >= levelSettings.threeStarScore ? 3 : (score >= levelSettings.twoStarScore ? 2 : 1);
		int index = PlayerPrefs.GetInt(Prefs.LEVEL_TO_LOAD_INDEX);
		string theme = "t" + PlayerPrefs.GetString(Prefs.THEME_TO_LOAD).Replace("theme_", string.Empty);
		string chapter = PlayerPrefs.GetString(Prefs.CHAPTER_NUMBER);
		SaveBest(Prefs.LEVEL_STAR_COUNT + index, theme + "stars" + chapter, stars);
		SaveBest(Prefs.LEVEL_SCORE + index, theme + "total" + chapter, score);
		GRGameCenter.ReportScore(SavePlayerData.GetInt(theme + "total" + chapter), PlayerPrefs.GetString(Prefs.GAMECENTER_LEADERBOARD));
		levelCompletePanel.SetActiveRecursively(true);
	}

	public void LevelFailed()
	{
		ProjectileManager.canShootBullet = false;
		levelFailedPanel.SetActiveRecursively(true);
	}

	/// <summary>
	/// Stores value only when it beats the old one, moving the total by the gain: old 2, new 3 adds
	/// 1 to the total.
	/// </summary>
	static void SaveBest(string key, string totalKey, int value)
	{
		int old = SavePlayerData.GetInt(key);
		if (value > old)
		{
			SavePlayerData.SetInt(totalKey, SavePlayerData.GetInt(totalKey) + value - old);
			SavePlayerData.SetInt(key, value);
		}
	}
}
