/*
 * Shows a level's saved rating as three sprites. Star n lights when the stored count exceeds n −
 * 1, so a count of 2 lights stars 1 and 2 and leaves star 3 empty.
 */
using UnityEngine;

public class MainMenuStar : MonoBehaviour
{
	public PackedSprite star1;

	public PackedSprite star2;

	public PackedSprite star3;

	public void SetStars(int levelIndex)
	{
		int starCount = SavePlayerData.GetInt(Prefs.LEVEL_STAR_COUNT + levelIndex);
		if (starCount > 2)
		{
			star3.PlayAnim("star");
		}
		else
		{
			star3.PlayAnim("nostar");
		}
		if (starCount > 1)
		{
			star2.PlayAnim("star");
		}
		else
		{
			star2.PlayAnim("nostar");
		}
		if (starCount > 0)
		{
			star1.PlayAnim("star");
		}
		else
		{
			star1.PlayAnim("nostar");
		}
	}
}
