using UnityEngine;

public class MainMenuStar : MonoBehaviour
{
	public PackedSprite star1;

	public PackedSprite star2;

	public PackedSprite star3;

	public void SetStars(int levelIndex)
	{
		int @int = SavePlayerData.GetInt("lvstars" + levelIndex);
		if (@int > 2)
		{
			star3.PlayAnim("star");
		}
		else
		{
			star3.PlayAnim("nostar");
		}
		if (@int > 1)
		{
			star2.PlayAnim("star");
		}
		else
		{
			star2.PlayAnim("nostar");
		}
		if (@int > 0)
		{
			star1.PlayAnim("star");
		}
		else
		{
			star1.PlayAnim("nostar");
		}
	}
}
