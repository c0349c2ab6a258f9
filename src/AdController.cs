/*
 * Keeps one AdController alive across scene loads; any later copy destroys its own GameObject at
 * once, and the static ad methods have empty bodies.
 */
using UnityEngine;

public class AdController : MonoBehaviour 
{
    private static AdController instance;
    public static bool isLandscape = true;
	
	void Awake()
    {
        if(!instance)
        {
            instance = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            DestroyImmediate(gameObject);
        }
    }
	
	private static void InitAds()
	{
	}
	
	public static void ShowAd()
	{
	}
	
	public static void HideAd()
	{	
	}
}
