using System.Collections;
using UnityEngine;

public class MainMenu : MonoBehaviour
{
	private const int MENU_MAIN = 0;

	private const int MENU_THEME = 1;

	private const int MENU_LEVEL_SELECT = 2;

	public static MainMenu instance;

	private int menuState;

	public GameObject levelSelectPanel;

	public GameObject themeSelectPanel;

	public GameObject mainPanel;

	public GameObject panelLevels1;

	public GameObject panelLevels2;

	public GameObject panelLevels3;

	private GameObject panelCurrentLevel;

	public GameObject starsPrefab;

	public GameObject levelSelectRight;

	public GameObject levelSelectLeft;

	public Color defaultTint = new Color(0.5f, 0.1f, 0.1f);

	public Color greenTint = new Color(0.1f, 0.5f, 0.1f);

	public Color blueTint = new Color(0.1f, 0.1f, 0.5f);

	public Color theme3Tint = Color.yellow;

	public Color theme4Tint = Color.cyan;

	public GameObject themeBackground;

	public GameObject buttonPressSound;

	private float tintChangeTime = 0.3f;

	public static string theme = string.Empty;

	public static string chapterNumber = string.Empty;

	public UIStateToggleBtn soundSetting;

	public PackedSprite[] pageDisplay;

	private void Awake()
	{
		if (!instance)
		{
			instance = this;
		}
		theme = PlayerPrefs.GetString("theme");
		if (theme == null || theme == string.Empty)
		{
			theme = "theme_1";
			PlayerPrefs.SetString("theme", theme);
		}
		themeBackground.transform.position = Vector3.zero;
		DeactivateAllPanels();
		int @int = PlayerPrefs.GetInt("fromGame");
		if (@int == 1)
		{
			menuState = 2;
			themeBackground.active = true;
			PlayerPrefs.SetInt("fromGame", 0);
			levelSelectPanel.transform.position = Vector3.zero;
			levelSelectPanel.SetActiveRecursively(true);
			int num = PlayerPrefs.GetInt("ltli") % 60;
			if (num >= 40)
			{
				SetCurrenPanel(3);
			}
			else if (num >= 20)
			{
				SetCurrenPanel(2);
			}
			else
			{
				SetCurrenPanel(1);
			}
			if (theme == "theme_1")
			{
				SetTheme1();
			}
			else if (theme == "theme_2")
			{
				SetTheme2();
			}
			else if (theme == "theme_3")
			{
				SetTheme3();
			}
			else if (theme == "theme_4")
			{
				SetTheme4();
			}
		}
		else if (@int == 2)
		{
			menuState = 1;
			DisplayThemeSelect();
			PlayerPrefs.SetInt("fromGame", 0);
		}
		else
		{
			menuState = 0;
			SetCurrenPanel(1);
			iTween.ColorTo(themeBackground.gameObject, defaultTint, 0f);
			mainPanel.SetActiveRecursively(true);
		}
	}

	private IEnumerator Start()
	{
		Time.timeScale = 1f;
		if (!SoundManager.GetMusic())
		{
			soundSetting.ToggleState();
		}
		SoundManager.PlayMusic(base.gameObject);
		AdController.ShowAd();
		UIManager.instance.UnlockInput();
		yield return new WaitForSeconds(1f);
	}

	private void DeactivateAllPanels()
	{
		levelSelectPanel.SetActiveRecursively(false);
		themeSelectPanel.SetActiveRecursively(false);
		mainPanel.SetActiveRecursively(false);
		panelLevels1.SetActiveRecursively(false);
		panelLevels2.SetActiveRecursively(false);
		panelLevels3.SetActiveRecursively(false);
		themeBackground.active = false;
	}

	public void ShowThemeSelect()
	{
		SoundManager.PlaySoundFX(buttonPressSound);
		DisplayThemeSelect();
	}

	private void DisplayThemeSelect()
	{
		menuState = 1;
		themeBackground.active = true;
		themeSelectPanel.transform.position = Vector3.zero;
		themeSelectPanel.SetActiveRecursively(true);
		levelSelectPanel.SetActiveRecursively(false);
		mainPanel.SetActiveRecursively(false);
		iTween.ColorTo(themeBackground.gameObject, defaultTint, tintChangeTime);
	}

	public void ShowMainMenu()
	{
		menuState = 0;
		SoundManager.PlaySoundFX(buttonPressSound);
		themeBackground.active = false;
		themeSelectPanel.SetActiveRecursively(false);
		mainPanel.SetActiveRecursively(true);
	}

	public void SetTheme1AndPanel()
	{
		chapterNumber = string.Empty;
		PlayerPrefs.SetString("chapter", chapterNumber);
		SoundManager.PlaySoundFX(buttonPressSound);
		SetPanel(PlayerPrefs.GetInt("thmpaneltheme_1"));
		SetTheme1();
	}

	public void SetTheme1Chapter2AndPanel()
	{
		chapterNumber = "2";
		PlayerPrefs.SetString("chapter", chapterNumber);
		SoundManager.PlaySoundFX(buttonPressSound);
		SetPanel(PlayerPrefs.GetInt("thmpaneltheme_1" + chapterNumber));
		SetTheme1();
	}

	public void SetTheme2AndPanel()
	{
		chapterNumber = string.Empty;
		PlayerPrefs.SetString("chapter", chapterNumber);
		SoundManager.PlaySoundFX(buttonPressSound);
		SetPanel(PlayerPrefs.GetInt("thmpaneltheme_2"));
		SetTheme2();
	}

	public void SetTheme2Chapter2AndPanel()
	{
		chapterNumber = "2";
		PlayerPrefs.SetString("chapter", chapterNumber);
		SoundManager.PlaySoundFX(buttonPressSound);
		SetPanel(PlayerPrefs.GetInt("thmpaneltheme_2" + chapterNumber));
		SetTheme2();
	}

	public void SetTheme3AndPanel()
	{
		chapterNumber = string.Empty;
		PlayerPrefs.SetString("chapter", chapterNumber);
		SoundManager.PlaySoundFX(buttonPressSound);
		SetPanel(PlayerPrefs.GetInt("thmpaneltheme_3"));
		SetTheme3();
	}

	public void SetTheme4AndPanel()
	{
		chapterNumber = string.Empty;
		PlayerPrefs.SetString("chapter", chapterNumber);
		SoundManager.PlaySoundFX(buttonPressSound);
		SetPanel(PlayerPrefs.GetInt("thmpaneltheme_4"));
		SetTheme4();
	}

	private void SetPanel(int p)
	{
		if (p == 3)
		{
			SetCurrenPanel(3);
		}
		else if (p == 2)
		{
			SetCurrenPanel(2);
		}
		else
		{
			SetCurrenPanel(1);
		}
	}

	public void SetTheme1()
	{
		theme = "theme_1";
		PlayerPrefs.SetString("theme", theme);
		iTween.ColorTo(themeBackground.gameObject, greenTint, tintChangeTime);
		string @string = PlayerPrefs.GetString("chapter");
		string text = "stupidzombies.stage1";
		if (@string == "2")
		{
			text = "stupidzombies.chapter2.stage1";
		}
		PlayerPrefs.SetString("gcleaderboard", text);
		SetLevelSelectMenu();
	}

	public void SetTheme2()
	{
		theme = "theme_2";
		PlayerPrefs.SetString("theme", theme);
		iTween.ColorTo(themeBackground.gameObject, blueTint, tintChangeTime);
		string text = "stupidzombies.stage2";
		string @string = PlayerPrefs.GetString("chapter");
		if (@string == "2")
		{
			text = "stupidzombies.chapter2.stage2";
		}
		PlayerPrefs.SetString("gcleaderboard", text);
		SetLevelSelectMenu();
	}

	public void SetTheme3()
	{
		theme = "theme_3";
		PlayerPrefs.SetString("theme", theme);
		iTween.ColorTo(themeBackground.gameObject, theme3Tint, tintChangeTime);
		string @string = PlayerPrefs.GetString("chapter");
		string text = "stupidzombies.stage3";
		if (@string == "2")
		{
			text = "stupidzombies.chapter2.stage3";
		}
		PlayerPrefs.SetString("gcleaderboard", text);
		SetLevelSelectMenu();
	}

	public void SetTheme4()
	{
		theme = "theme_4";
		PlayerPrefs.SetString("theme", theme);
		iTween.ColorTo(themeBackground.gameObject, theme4Tint, tintChangeTime);
		string @string = PlayerPrefs.GetString("chapter");
		string text = "stupidzombies.stage4";
		if (@string == "2")
		{
			text = "stupidzombies.chapter2.stage4";
		}
		PlayerPrefs.SetString("gcleaderboard", text);
		SetLevelSelectMenu();
	}

	private void SetLevelSelectMenu()
	{
		menuState = 2;
		levelSelectPanel.transform.position = Vector3.zero;
		themeSelectPanel.SetActiveRecursively(false);
		levelSelectPanel.SetActiveRecursively(true);
		panelLevels1.transform.position = Vector3.zero;
		panelLevels1.SetActiveRecursively(false);
		panelLevels2.transform.position = Vector3.zero;
		panelLevels2.SetActiveRecursively(false);
		panelLevels3.transform.position = Vector3.zero;
		panelLevels3.SetActiveRecursively(false);
		panelCurrentLevel.SetActiveRecursively(true);
		levelSelectLeft.active = true;
		levelSelectRight.active = true;
		if (panelCurrentLevel == panelLevels1)
		{
			levelSelectLeft.active = false;
		}
		else if (panelCurrentLevel == panelLevels3)
		{
			levelSelectRight.active = false;
		}
	}

	public void SetNextLevelPanel()
	{
		SoundManager.PlaySoundFX(buttonPressSound);
		panelCurrentLevel.SetActiveRecursively(false);
		int num = 1;
		if (panelCurrentLevel == panelLevels1)
		{
			SetCurrenPanel(2);
			num = 2;
		}
		else if (panelCurrentLevel == panelLevels2)
		{
			SetCurrenPanel(3);
			num = 3;
		}
		else
		{
			num = 3;
		}
		panelCurrentLevel.SetActiveRecursively(true);
		string @string = PlayerPrefs.GetString("chapter");
		PlayerPrefs.SetInt("thmpanel" + theme + @string, num);
		levelSelectLeft.active = true;
		levelSelectRight.active = true;
		if (panelCurrentLevel == panelLevels3)
		{
			levelSelectRight.active = false;
		}
	}

	public void SetPreviousLevelPanel()
	{
		SoundManager.PlaySoundFX(buttonPressSound);
		panelCurrentLevel.SetActiveRecursively(false);
		int num = 1;
		if (panelCurrentLevel == panelLevels3)
		{
			SetCurrenPanel(2);
			num = 2;
		}
		else if (panelCurrentLevel == panelLevels2)
		{
			num = 1;
			SetCurrenPanel(1);
		}
		else
		{
			num = 1;
		}
		panelCurrentLevel.SetActiveRecursively(true);
		string @string = PlayerPrefs.GetString("chapter");
		PlayerPrefs.SetInt("thmpanel" + theme + @string, num);
		levelSelectLeft.active = true;
		levelSelectRight.active = true;
		if (panelCurrentLevel == panelLevels1)
		{
			levelSelectLeft.active = false;
		}
	}

	public void UpdateSoundSetting()
	{
		if (soundSetting.StateNum == 0)
		{
			SoundManager.SetMusic(true);
			SoundManager.PlayMusic(base.gameObject);
			SoundManager.SetSoundFX(true);
		}
		else
		{
			SoundManager.StopMusic(base.gameObject);
			SoundManager.SetMusic(false);
			SoundManager.SetSoundFX(false);
		}
		SoundManager.PlaySoundFX(buttonPressSound);
	}

	private void SetCurrenPanel(int panelNumber)
	{
		for (int i = 0; i < pageDisplay.Length; i++)
		{
			pageDisplay[i].PlayAnim("off");
		}
		if (panelNumber == 3)
		{
			panelCurrentLevel = panelLevels3;
			pageDisplay[2].PlayAnim("current");
		}
		else if (panelNumber == 2)
		{
			panelCurrentLevel = panelLevels2;
			pageDisplay[1].PlayAnim("current");
		}
		else
		{
			panelCurrentLevel = panelLevels1;
			pageDisplay[0].PlayAnim("current");
		}
	}

	public void ShowMoreGames()
	{
		SoundManager.PlaySoundFX(buttonPressSound);
	}

	public void GameCenter()
	{
		SoundManager.PlaySoundFX(buttonPressSound);
		GRGameCenter.ShowLeaderboard();
	}

	public void GetDeluxeVersion()
	{
		SoundManager.PlaySoundFX(buttonPressSound);
		Application.OpenURL("http://itunes.apple.com/us/app/stupid-zombies/idYOUR_APP_ID?mt=8");
	}

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			switch (menuState)
			{
			case 0:
				break;
			case 1:
				ShowMainMenu();
				break;
			case 2:
				ShowThemeSelect();
				break;
			}
		}
	}
}
