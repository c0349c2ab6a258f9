using System.Collections;
using UnityEngine;

public class ScaleBackground : MonoBehaviour
{
	private IEnumerator Start()
	{
		yield return 0;
		float scale = (float)Screen.width / ((float)Screen.height * 1f);
		if (scale > 1.62f)
		{
			base.transform.localScale *= 1.15f;
		}
	}
}
