/*
 * Runs the menu's three screens (main, theme select and level select) and saves the player's
 * choices in PlayerPrefs for the game scene and for later visits. Awake reads FROM_GAME to pick
 * the opening screen: 1 reopens level select on the page holding the last level played, 2 opens
 * theme select, and any other value shows the main panel. A theme button calls a SetThemeNAndPanel
 * method. That method stores the chapter and restores the saved page through SetPanel, then
 * SetThemeN stores the theme and leaderboard key and lays out level select. SetCurrenPanel has to
 * run before SetLevelSelectMenu, because the latter activates whatever panelCurrentLevel points
 * at.
 */
using System.Collections;
using UnityEngine;

public class MainMenu : MonoBehaviour
{
	/// <summary>
	/// These are the values menuState takes; Update uses them to decide where Escape leads.
	/// </summary>
	private const int MENU_MAIN = 0;

	private const int MENU_THEME = 1;

	private const int MENU_LEVEL_SELECT = 2;

	/// <summary>
	/// Only the first MainMenu to wake is stored, so a later one leaves this pointing at the
	/// earlier instance.
	/// </summary>
	public static MainMenu instance;

	private int menuState;

	public GameObject levelSelectPanel;

	public GameObject themeSelectPanel;

	public GameObject mainPanel;

	public GameObject panelLevels1;

	public GameObject panelLevels2;

	public GameObject panelLevels3;

	/// <summary>
	/// This is the level-select page now shown, one of panelLevels1 to panelLevels3. Only
	/// SetCurrenPanel assigns it.
	/// </summary>
	private GameObject panelCurrentLevel;

	public GameObject starsPrefab;

	public GameObject levelSelectRight;

	public GameObject levelSelectLeft;

	/// <summary>
	/// iTween fades themeBackground to these tints: defaultTint for the main and theme screens, and
	/// one tint per theme in SetTheme1 to SetTheme4.
	/// </summary>
	public Color defaultTint = new Color(0.5f, 0.1f, 0.1f);

	public Color greenTint = new Color(0.1f, 0.5f, 0.1f);

	public Color blueTint = new Color(0.1f, 0.1f, 0.5f);

	public Color theme3Tint = Color.yellow;

	public Color theme4Tint = Color.cyan;

	public GameObject themeBackground;

	public GameObject buttonPressSound;

	/// <summary>
	/// Seconds each tint fade lasts; the main-menu branch of Awake passes 0 instead, so the colour
	/// applies at once.
	/// </summary>
	private float tintChangeTime = 0.3f;

	/// <summary>
	/// Static, so the choice outlives scene loads; it mirrors the THEME_TO_LOAD preference.
	/// </summary>
	public static string theme = string.Empty;

	/// <summary>
	/// Empty for chapter one and "2" for chapter two. It is appended to preference keys so that
	/// each chapter keeps its own saved page and leaderboard.
	/// </summary>
	public static string chapterNumber = string.Empty;

	public UIStateToggleBtn soundSetting;

	/// <summary>
	/// Page-indicator sprites, where index 0 to 2 stands for pages 1 to 3. SetCurrenPanel indexes
	/// up to 2, so at least three entries are needed.
	/// </summary>
	public PackedSprite[] pageDisplay;

	private void Awake()
	{
		if (!instance)
		{
			instance = this;
		}
		// GetString returns an empty string for an unset key, so a first launch falls into the
		// default below and stores theme 1.
		theme = PlayerPrefs.GetString(Prefs.THEME_TO_LOAD);
		if (theme == null || theme == string.Empty)
		{
			theme = Prefs.THEME1_NAME;
			PlayerPrefs.SetString(Prefs.THEME_TO_LOAD, theme);
		}
		themeBackground.transform.position = Vector3.zero;
		DeactivateAllPanels();
		// This is a one-shot flag: each non-zero branch resets it to 0, so the next plain menu
		// load opens the main screen.
		int fromGame = PlayerPrefs.GetInt(Prefs.FROM_GAME);
		if (fromGame == 1)
		{
			menuState = MENU_LEVEL_SELECT;
			themeBackground.active = true;
			PlayerPrefs.SetInt(Prefs.FROM_GAME, 0);
			levelSelectPanel.transform.position = Vector3.zero;
			levelSelectPanel.SetActiveRecursively(true);
			// The level index is reduced modulo 60 and split into pages of 20. For example, index
			// 105 gives 45, which is 40 or more, so page 3 opens; index 73 gives 13, so page 1
			// opens.
			int levelInTheme = PlayerPrefs.GetInt(Prefs.LEVEL_TO_LOAD_INDEX) % 60;
			if (levelInTheme >= 40)
			{
				SetCurrenPanel(3);
			}
			else if (levelInTheme >= 20)
			{
				SetCurrenPanel(2);
			}
			else
			{
				SetCurrenPanel(1);
			}
			// SetThemeN is called directly rather than the AndPanel variant, so the page chosen
			// above is kept while level select is laid out.
			if (theme == Prefs.THEME1_NAME)
			{
				SetTheme1();
			}
			else if (theme == Prefs.THEME2_NAME)
			{
				SetTheme2();
			}
			else if (theme == Prefs.THEME3_NAME)
			{
				SetTheme3();
			}
			else if (theme == Prefs.THEME4_NAME)
			{
				SetTheme4();
			}
		}
		else if (fromGame == 2)
		{
			menuState = MENU_THEME;
			DisplayThemeSelect();
			PlayerPrefs.SetInt(Prefs.FROM_GAME, 0);
		}
		else
		{
			menuState = MENU_MAIN;
			SetCurrenPanel(1);
			// A zero duration sets the default tint immediately instead of fading it.
			iTween.ColorTo(themeBackground.gameObject, defaultTint, 0f);
			mainPanel.SetActiveRecursively(true);
		}
	}

	private IEnumerator Start()
	{
		Time.timeScale = 1f;
		// This brings the sound toggle in line with a stored music-off setting. UpdateSoundSetting
		// treats state 0 as sound on.
		if (!SoundManager.GetMusic())
		{
			soundSetting.ToggleState();
		}
		SoundManager.PlayMusic(gameObject);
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
		menuState = MENU_THEME;
		themeBackground.active = true;
		// The panel is moved to the origin before it is shown, so its placement in the scene
		// layout is overridden.
		themeSelectPanel.transform.position = Vector3.zero;
		themeSelectPanel.SetActiveRecursively(true);
		levelSelectPanel.SetActiveRecursively(false);
		mainPanel.SetActiveRecursively(false);
		iTween.ColorTo(themeBackground.gameObject, defaultTint, tintChangeTime);
	}

	public void ShowMainMenu()
	{
		menuState = MENU_MAIN;
		SoundManager.PlaySoundFX(buttonPressSound);
		themeBackground.active = false;
		themeSelectPanel.SetActiveRecursively(false);
		mainPanel.SetActiveRecursively(true);
	}

	/// <summary>
	/// This is the chapter-one entry for theme 1. The empty chapter must be stored before SetTheme1
	/// runs, because SetTheme1 reads CHAPTER_NUMBER to choose the leaderboard.
	/// </summary>
	public void SetTheme1AndPanel()
	{
		chapterNumber = string.Empty;
		PlayerPrefs.SetString(Prefs.CHAPTER_NUMBER, chapterNumber);
		SoundManager.PlaySoundFX(buttonPressSound);
		// This restores the page last viewed for this theme and chapter. An unset key reads 0,
		// which SetPanel maps to page 1.
		SetPanel(PlayerPrefs.GetInt(Prefs.THEME_PANEL + Prefs.THEME1_NAME));
		SetTheme1();
	}

	public void SetTheme1Chapter2AndPanel()
	{
		chapterNumber = "2";
		PlayerPrefs.SetString(Prefs.CHAPTER_NUMBER, chapterNumber);
		SoundManager.PlaySoundFX(buttonPressSound);
		// The key gains a "2" suffix, so the chapter-two page is saved apart from the chapter-one
		// page.
		SetPanel(PlayerPrefs.GetInt(Prefs.THEME_PANEL + Prefs.THEME1_NAME + chapterNumber));
		SetTheme1();
	}

	public void SetTheme2AndPanel()
	{
		chapterNumber = string.Empty;
		PlayerPrefs.SetString(Prefs.CHAPTER_NUMBER, chapterNumber);
		SoundManager.PlaySoundFX(buttonPressSound);
		SetPanel(PlayerPrefs.GetInt(Prefs.THEME_PANEL + Prefs.THEME2_NAME));
		SetTheme2();
	}

	public void SetTheme2Chapter2AndPanel()
	{
		chapterNumber = "2";
		PlayerPrefs.SetString(Prefs.CHAPTER_NUMBER, chapterNumber);
		SoundManager.PlaySoundFX(buttonPressSound);
		SetPanel(PlayerPrefs.GetInt(Prefs.THEME_PANEL + Prefs.THEME2_NAME + chapterNumber));
		SetTheme2();
	}

	public void SetTheme3AndPanel()
	{
		chapterNumber = string.Empty;
		PlayerPrefs.SetString(Prefs.CHAPTER_NUMBER, chapterNumber);
		SoundManager.PlaySoundFX(buttonPressSound);
		SetPanel(PlayerPrefs.GetInt(Prefs.THEME_PANEL + Prefs.THEME3_NAME));
		SetTheme3();
	}

	public void SetTheme4AndPanel()
	{
		chapterNumber = string.Empty;
		PlayerPrefs.SetString(Prefs.CHAPTER_NUMBER, chapterNumber);
		SoundManager.PlaySoundFX(buttonPressSound);
		SetPanel(PlayerPrefs.GetInt(Prefs.THEME_PANEL + Prefs.THEME4_NAME));
		SetTheme4();
	}

	/// <summary>
	/// Any value other than 2 or 3, including the 0 from an unset key, selects page 1.
	/// </summary>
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

	/// <summary>
	/// This stores the theme for the game scene and fades to its tint. It then saves the
	/// leaderboard ID for the stored chapter and lays out level select.
	/// </summary>
	public void SetTheme1()
	{
		theme = Prefs.THEME1_NAME;
		PlayerPrefs.SetString(Prefs.THEME_TO_LOAD, theme);
		iTween.ColorTo(themeBackground.gameObject, greenTint, tintChangeTime);
		// The stored preference is read rather than chapterNumber. On the return path through
		// Awake, the chapter saved on the earlier visit therefore still decides the leaderboard.
		string chapter = PlayerPrefs.GetString(Prefs.CHAPTER_NUMBER);
		string leaderboard = Prefs.THEME1_GAMECENTER_LEADERBOARD;
		if (chapter == "2")
		{
			leaderboard = Prefs.THEME1_CH2_GAMECENTER_LEADERBOARD;
		}
		PlayerPrefs.SetString(Prefs.GAMECENTER_LEADERBOARD, leaderboard);
		SetLevelSelectMenu();
	}

	public void SetTheme2()
	{
		theme = Prefs.THEME2_NAME;
		PlayerPrefs.SetString(Prefs.THEME_TO_LOAD, theme);
		iTween.ColorTo(themeBackground.gameObject, blueTint, tintChangeTime);
		string leaderboard = Prefs.THEME2_GAMECENTER_LEADERBOARD;
		string chapter = PlayerPrefs.GetString(Prefs.CHAPTER_NUMBER);
		if (chapter == "2")
		{
			leaderboard = Prefs.THEME2_CH2_GAMECENTER_LEADERBOARD;
		}
		PlayerPrefs.SetString(Prefs.GAMECENTER_LEADERBOARD, leaderboard);
		SetLevelSelectMenu();
	}

	public void SetTheme3()
	{
		theme = Prefs.THEME3_NAME;
		PlayerPrefs.SetString(Prefs.THEME_TO_LOAD, theme);
		iTween.ColorTo(themeBackground.gameObject, theme3Tint, tintChangeTime);
		string chapter = PlayerPrefs.GetString(Prefs.CHAPTER_NUMBER);
		string leaderboard = Prefs.THEME3_GAMECENTER_LEADERBOARD;
		if (chapter == "2")
		{
			leaderboard = Prefs.THEME3_CH2_GAMECENTER_LEADERBOARD;
		}
		PlayerPrefs.SetString(Prefs.GAMECENTER_LEADERBOARD, leaderboard);
		SetLevelSelectMenu();
	}

	public void SetTheme4()
	{
		theme = Prefs.THEME4_NAME;
		PlayerPrefs.SetString(Prefs.THEME_TO_LOAD, theme);
		iTween.ColorTo(themeBackground.gameObject, theme4Tint, tintChangeTime);
		string chapter = PlayerPrefs.GetString(Prefs.CHAPTER_NUMBER);
		string leaderboard = Prefs.THEME4_GAMECENTER_LEADERBOARD;
		if (chapter == "2")
		{
			leaderboard = Prefs.THEME4_CH2_GAMECENTER_LEADERBOARD;
		}
		PlayerPrefs.SetString(Prefs.GAMECENTER_LEADERBOARD, leaderboard);
		SetLevelSelectMenu();
	}

	/// <summary>
	/// Only panelCurrentLevel is left active. The left arrow is hidden on page 1 and the right
	/// arrow on page 3.
	/// </summary>
	private void SetLevelSelectMenu()
	{
		menuState = MENU_LEVEL_SELECT;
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

	/// <summary>
	/// This advances one page and saves it, so the AndPanel methods reopen it later. On page 3 the
	/// page stays where it is and 3 is saved again.
	/// </summary>
	public void SetNextLevelPanel()
	{
		SoundManager.PlaySoundFX(buttonPressSound);
		panelCurrentLevel.SetActiveRecursively(false);
		int panelNumber = 1;
		if (panelCurrentLevel == panelLevels1)
		{
			SetCurrenPanel(2);
			panelNumber = 2;
		}
		else if (panelCurrentLevel == panelLevels2)
		{
			SetCurrenPanel(3);
			panelNumber = 3;
		}
		else
		{
			panelNumber = 3;
		}
		panelCurrentLevel.SetActiveRecursively(true);
		string chapter = PlayerPrefs.GetString(Prefs.CHAPTER_NUMBER);
		// For example, theme_2 in chapter two gives the key "thmpaneltheme_22".
		PlayerPrefs.SetInt(Prefs.THEME_PANEL + theme + chapter, panelNumber);
		levelSelectLeft.active = true;
		levelSelectRight.active = true;
		if (panelCurrentLevel == panelLevels3)
		{
			levelSelectRight.active = false;
		}
	}

	/// <summary>
	/// This mirrors SetNextLevelPanel: it steps back one page, stays on page 1 at the start, and
	/// saves the result under the same key.
	/// </summary>
	public void SetPreviousLevelPanel()
	{
		SoundManager.PlaySoundFX(buttonPressSound);
		panelCurrentLevel.SetActiveRecursively(false);
		int panelNumber = 1;
		if (panelCurrentLevel == panelLevels3)
		{
			SetCurrenPanel(2);
			panelNumber = 2;
		}
		else if (panelCurrentLevel == panelLevels2)
		{
			panelNumber = 1;
			SetCurrenPanel(1);
		}
		else
		{
			panelNumber = 1;
		}
		panelCurrentLevel.SetActiveRecursively(true);
		string chapter = PlayerPrefs.GetString(Prefs.CHAPTER_NUMBER);
		PlayerPrefs.SetInt(Prefs.THEME_PANEL + theme + chapter, panelNumber);
		levelSelectLeft.active = true;
		levelSelectRight.active = true;
		if (panelCurrentLevel == panelLevels1)
		{
			levelSelectLeft.active = false;
		}
	}

	/// <summary>
	/// StateNum 0 turns both music and effects on; any other state turns both off.
	/// </summary>
	public void UpdateSoundSetting()
	{
		if (soundSetting.StateNum == 0)
		{
			SoundManager.SetMusic(true);
			SoundManager.PlayMusic(gameObject);
			SoundManager.SetSoundFX(true);
		}
		else
		{
			SoundManager.StopMusic(gameObject);
			SoundManager.SetMusic(false);
			SoundManager.SetSoundFX(false);
		}
		SoundManager.PlaySoundFX(buttonPressSound);
	}

	/// <summary>
	/// Every page dot is first set to "off". The chosen dot is then marked "current" and
	/// panelCurrentLevel is pointed at its panel; values other than 2 or 3 pick page 1.
	/// </summary>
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

	/// <summary>
	/// Escape, which Unity also reports for the Android back key, steps back one screen. On the
	/// main screen it does nothing.
	/// </summary>
	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			switch (menuState)
			{
			case MENU_MAIN:
				break;
			case MENU_THEME:
				ShowMainMenu();
				break;
			case MENU_LEVEL_SELECT:
				ShowThemeSelect();
				break;
			}
		}
	}
}
