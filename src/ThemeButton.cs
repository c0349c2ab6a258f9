using UnityEngine;

public class ThemeButton : MonoBehaviour
{
	public string themeName = "theme_1";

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
		thisButton = base.gameObject.GetComponent<UIButton>();
		if (themeName == "theme_2")
		{
			themeScoreID = "t2total" + chapterString;
			themeStarsID = "t2stars" + chapterString;
			PlayerPrefs.SetInt("t2needed" + chapterString, starUnlockCount);
		}
		else if (themeName == "theme_3")
		{
			themeScoreID = "t3total" + chapterString;
			themeStarsID = "t3stars" + chapterString;
			PlayerPrefs.SetInt("t3needed" + chapterString, starUnlockCount);
		}
		else if (themeName == "theme_4")
		{
			themeScoreID = "t4total" + chapterString;
			themeStarsID = "t4stars" + chapterString;
			PlayerPrefs.SetInt("t4needed" + chapterString, starUnlockCount);
		}
		else if (themeName == "theme_1")
		{
			PlayerPrefs.SetInt("t1needed" + chapterString, starUnlockCount);
			themeScoreID = "t1total" + chapterString;
			themeStarsID = "t1stars" + chapterString;
		}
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
		totalStarCount = SavePlayerData.GetInt("t1stars" + chapterString) + SavePlayerData.GetInt("t2stars" + chapterString) + SavePlayerData.GetInt("t3stars" + chapterString) + SavePlayerData.GetInt("t4stars" + chapterString);
		if (totalStarCount < starUnlockCount)
		{
			thisButton.controlIsEnabled = false;
			totalScore.Text = starUnlockCount.ToString();
			totalStars.Text = "to unlock";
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
		totalStars.Text = SavePlayerData.GetInt(themeStarsID) + "/180";
		star.numbers = totalStars;
		star.SetStarPosition();
	}
}
