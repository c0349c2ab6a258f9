/*
 * Turns a menu button into a global level index, used to show its stars and to load the scene
 * named level plus that index.
 */
using UnityEngine;

public class LevelButton : MonoBehaviour
{
	public int levelNumber;
	GameObject stars;

	int GetIndex()
	{
		// Theme theme_2, level 5 gives 64, or 304 in chapter 2.
		int index = (int.Parse(MainMenu.theme.Substring(6)) - 1) * 60 + levelNumber - 1;
		if (MainMenu.chapterNumber == "2")
			index += 240;
		return index;
	}

	void OnEnable()
	{
		if (!stars)
		{
			stars = (GameObject)Instantiate(MainMenu.instance.starsPrefab, transform.position, Quaternion.identity);
			stars.transform.parent = transform;
		}
		stars.GetComponentInChildren<MainMenuStar>().SetStars(GetIndex());
	}

	public void PlayLevel()
	{
		PlayerPrefs.SetInt(Prefs.LEVEL_TO_LOAD_INDEX, GetIndex());
		Application.LoadLevel("level" + GetIndex());
	}
}
