/*
 * Passes integer reads and writes straight to PlayerPrefs.
 */
using UnityEngine;

public class SavePlayerData
{
	public static int GetInt(string key)
	{
		return PlayerPrefs.GetInt(key);
	}

	public static void SetInt(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
	}
}
