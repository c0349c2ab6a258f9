/*
 * Plays the star animation on up to three stars, using the star count saved for the level whose
 * index is in PlayerPrefs.
 */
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
        levelIndex = PlayerPrefs.GetInt(Prefs.LEVEL_TO_LOAD_INDEX);
        // The key is Prefs.LEVEL_STAR_COUNT with the index appended, so level 4 reads that prefix
        // followed by 4.
        starCount = SavePlayerData.GetInt(Prefs.LEVEL_STAR_COUNT + levelIndex);        
        SetStars();
	}
    
    void OnEnable()
    {
        // On the first enable this runs before Start, while starCount is still 0, so nothing plays
        // until Start has read the count.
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
