/*
 * Reports a small screen when the pixel count is at most 2 × 320 × 240 = 153,600, so 480 × 320
 * counts as small.
 */
using UnityEngine;

public class App : MonoBehaviour 
{
    public static bool IsSmallScreen()
    {
        return (Screen.width * Screen.height <= (2 * 320 * 240));
    }
}
