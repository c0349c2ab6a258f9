using UnityEngine;

public class InGameStarDisplay : MonoBehaviour 
{
    public PackedSprite star1;
    public PackedSprite star2;
    public PackedSprite star3;
    int levelIndex;
    int starCount;
	
	void Start () 
	{
        levelIndex = PlayerPrefs.GetInt("ltli");
        starCount = SavePlayerData.GetInt("lvstars" + levelIndex);        
        SetStars();
	}
    
    void OnEnable()
    {
        SetStars();
    }

    void SetStars()
    {
        if (starCount > 2)
            star3.PlayAnim("star");
        if (starCount > 1)
            star2.PlayAnim("star");
        if (starCount > 0)
            star1.PlayAnim("star");
    }
}
