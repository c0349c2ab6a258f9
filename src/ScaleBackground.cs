/*
 * One frame after start, enlarges the background by 15% when the aspect ratio exceeds 1.62; for
 * example, 1136×640 gives 1.775.
 */
using System.Collections;
using UnityEngine;

public class ScaleBackground : MonoBehaviour
{
	private IEnumerator Start()
	{
		yield return 0;
		float aspect = (float)Screen.width / Screen.height;
		if (aspect > 1.62f)
		{
			transform.localScale *= 1.15f;
		}
	}
}
