/*
 * Drives one theme button on the theme-select screen. Awake resolves the theme's score and star
 * keys for its chapter and stores the button's unlock threshold in PlayerPrefs. SetThemeButton
 * runs on Start and on every enable. It compares the stars earned across all four themes of the
 * same chapter with starUnlockCount. Below the threshold the button is disabled and shows the
 * number of stars needed; otherwise it shows the theme's total score and its stars out of 180. In
 * both cases ThemeStarPosition is moved beside the label holding the number.
 */
using UnityEngine;

public class ThemeButton : MonoBehaviour
{
	public string themeName = Prefs.THEME1_NAME;

	public SpriteText totalScore;

	public SpriteText totalStars;

	public ThemeStarPosition star;

	public int starUnlockCount;

	public string chapterString = string.Empty;

	private int totalStarCount;

	private string themeScoreID;

	private string themeStarsID;

	private UIButton thisButton;

	private void Awake()
	{
		thisButton = GetComponent<UIButton>();
		// A themeName matching none of the four names leaves both keys null.
		if (themeName == Prefs.THEME2_NAME)
		{
			themeScoreID = Prefs.THEME2_TOTAL_SCORE + chapterString;
			themeStarsID = Prefs.THEME2_TOTAL_STARS + chapterString;
			PlayerPrefs.SetInt(Prefs.THEME2_STARS_NEED + chapterString, starUnlockCount);
		}
		else if (themeName == Prefs.THEME3_NAME)
		{
			themeScoreID = Prefs.THEME3_TOTAL_SCORE + chapterString;
			themeStarsID = Prefs.THEME3_TOTAL_STARS + chapterString;
			PlayerPrefs.SetInt(Prefs.THEME3_STARS_NEED + chapterString, starUnlockCount);
		}
		else if (themeName == Prefs.THEME4_NAME)
		{
			themeScoreID = Prefs.THEME4_TOTAL_SCORE + chapterString;
			themeStarsID = Prefs.THEME4_TOTAL_STARS + chapterString;
			PlayerPrefs.SetInt(Prefs.THEME4_STARS_NEED + chapterString, starUnlockCount);
		}
		else if (themeName == Prefs.THEME1_NAME)
		{
			PlayerPrefs.SetInt(Prefs.THEME1_STARS_NEED + chapterString, starUnlockCount);
			themeScoreID = Prefs.THEME1_TOTAL_SCORE + chapterString;
			themeStarsID = Prefs.THEME1_TOTAL_STARS + chapterString;
		}
		// The labels are filled in Awake so that they have content before Start; SetThemeButton
		// may then overwrite them with the unlock message.
		SetTotalText();
	}

	private void Start()
	{
		SetThemeButton();
	}

	private void OnEnable()
	{
		SetThemeButton();
	}

	public void SetThemeButton()
	{
		// The sum covers every theme in this chapter. For example, 40 + 25 + 0 + 0 = 65 stars is
		// enough for a button that needs 60.
		totalStarCount = SavePlayerData.GetInt(Prefs.THEME1_TOTAL_STARS + chapterString) + SavePlayerData.GetInt(Prefs.THEME2_TOTAL_STARS + chapterString) + SavePlayerData.GetInt(Prefs.THEME3_TOTAL_STARS + chapterString) + SavePlayerData.GetInt(Prefs.THEME4_TOTAL_STARS + chapterString);
		if (totalStarCount < starUnlockCount)
		{
			thisButton.controlIsEnabled = false;
			totalScore.Text = starUnlockCount.ToString();
			totalStars.Text = "to unlock";
			// In the locked state the star icon sits beside the required count; SetTotalText moves
			// it beside the star total instead.
			star.numbers = totalScore;
			star.SetStarPosition();
		}
		else
		{
			SetTotalText();
		}
	}

	private void SetTotalText()
	{
		totalScore.Text = SavePlayerData.GetInt(themeScoreID).ToString();
		// The star total is shown as earned out of 180, for example "47/180".
		totalStars.Text = SavePlayerData.GetInt(themeStarsID) + "/180";
		star.numbers = totalStars;
		star.SetStarPosition();
	}
}
