/*
 * Holds the PlayerPrefs keys, point values and leaderboard IDs shared by the menu and game code,
 * so every reader and writer uses the same spelling.
 */
using UnityEngine;

public class Prefs
{
	public const string LEVEL_TO_LOAD = "ltl";

	public const string LEVEL_TO_LOAD_INDEX = "ltli";

	public const string THEME_TO_LOAD = "theme";

	/// <summary>
	/// The stored value is an empty string for chapter one or "2" for chapter two.
	/// </summary>
	public const string CHAPTER_NUMBER = "chapter";

	/// <summary>
	/// MainMenu.Awake reads this return flag: 1 opens level select and 2 opens theme select. It is
	/// reset to 0 after use.
	/// </summary>
	public const string FROM_GAME = "fromGame";

	public const string LEVEL_SCORE = "score";

	public const string LEVEL_SHOT_COUNT = "shots";

	/// <summary>
	/// This is a prefix: the level index is appended, for example "lvstars" + 12.
	/// </summary>
	public const string LEVEL_STAR_COUNT = "lvstars";

	public const string THEME1_LEVELS_UNLOCKED = "thm1unlock";

	public const string THEME2_LEVELS_UNLOCKED = "thm2unlock";

	public const string THEME3_LEVELS_UNLOCKED = "thm3unlock";

	public const string THEME4_LEVELS_UNLOCKED = "thm4unlock";

	/// <summary>
	/// ThemeButton appends its chapter string to the total score and total star keys.
	/// </summary>
	public const string THEME1_TOTAL_SCORE = "t1total";

	public const string THEME2_TOTAL_SCORE = "t2total";

	public const string THEME3_TOTAL_SCORE = "t3total";

	public const string THEME4_TOTAL_SCORE = "t4total";

	public const string THEME1_TOTAL_STARS = "t1stars";

	public const string THEME2_TOTAL_STARS = "t2stars";

	public const string THEME3_TOTAL_STARS = "t3stars";

	public const string THEME4_TOTAL_STARS = "t4stars";

	/// <summary>
	/// This prefix is followed by the theme name and the chapter string. MainMenu stores the
	/// level-select page, 1 to 3, under it.
	/// </summary>
	public const string THEME_PANEL = "thmpanel";

	/// <summary>
	/// ThemeButton writes each button's starUnlockCount here, with its chapter string appended.
	/// </summary>
	public const string THEME1_STARS_NEED = "t1needed";

	public const string THEME2_STARS_NEED = "t2needed";

	public const string THEME3_STARS_NEED = "t3needed";

	public const string THEME4_STARS_NEED = "t4needed";

	public const int SCORE_ZOMBIE = 1000;

	public const int SCORE_ZOMBIE_HEADSHOT = 2000;

	public const int SCORE_ZOMBIE_OBJECTHIT = 1500;

	public const int SCORE_EXTRA_BULLET = 3000;

	public const int SCORE_CRATE = 250;

	public const string THEME1_NAME = "theme_1";

	public const string THEME2_NAME = "theme_2";

	public const string THEME3_NAME = "theme_3";

	public const string THEME4_NAME = "theme_4";

	/// <summary>
	/// Holds whichever of the leaderboard IDs below MainMenu chose for the current theme and
	/// chapter.
	/// </summary>
	public const string GAMECENTER_LEADERBOARD = "gcleaderboard";

	public const string THEME1_GAMECENTER_LEADERBOARD = "stupidzombies.stage1";

	public const string THEME2_GAMECENTER_LEADERBOARD = "stupidzombies.stage2";

	public const string THEME3_GAMECENTER_LEADERBOARD = "stupidzombies.stage3";

	public const string THEME4_GAMECENTER_LEADERBOARD = "stupidzombies.stage4";

	public const string THEME1_CH2_GAMECENTER_LEADERBOARD = "stupidzombies.chapter2.stage1";

	public const string THEME2_CH2_GAMECENTER_LEADERBOARD = "stupidzombies.chapter2.stage2";

	public const string THEME3_CH2_GAMECENTER_LEADERBOARD = "stupidzombies.chapter2.stage3";

	public const string THEME4_CH2_GAMECENTER_LEADERBOARD = "stupidzombies.chapter2.stage4";

	public const string TOTAL_GAMECENTER_LEADERBOARD = "stupidzombies.total";
}
