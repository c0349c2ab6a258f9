/*
 * Exposes a static score and leaderboard interface whose calls do nothing. Availability and
 * authentication report false, the player identifier is empty, and scores and leaderboard requests
 * are ignored. Any instance destroys itself in Awake, and AuthenticateLocalPlayer only clears
 * isFirstStart.
 */
using UnityEngine;
using System.Collections.Generic; // Collections
 
public class GRGameCenter : MonoBehaviour
{	
	private static GRGameCenter grGameCenter = null;

	public static bool isFirstStart;
	
	void Awake()
	{
		DestroyImmediate(gameObject);
	}
	
    public static bool IsGameCenterAvailable()
    {
       return false;
    }
	
    public static void AuthenticateLocalPlayer()
    {
		isFirstStart = false;
    }
	
    public static bool IsPlayerAuthenticated()
    {
		return false;
    }
	
    public static string PlayerIdentifier()
    {
       return string.Empty;
    }
	
	public static void ReportScore(int score, string categoryId)
	{
    }	
    
	public static void ShowLeaderboard()
	{
	}     
}
