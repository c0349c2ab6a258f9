using System;
using UnityEngine;

public class MainMenuLoadBackground : MonoBehaviour
{
	public string smallBackground;

	public string largeBackground;

	private void Awake()
	{
		base.transform.position = Vector3.zero;
		GameObject gameObject;
		if (App.IsSmallScreen())
		{
			UnityEngine.Object original = Resources.Load(smallBackground);
			gameObject = (UnityEngine.Object.Instantiate(original, Vector3.zero, Quaternion.identity) as GameObject);
		}
		else
		{
			UnityEngine.Object original2 = Resources.Load(largeBackground);
			gameObject = (UnityEngine.Object.Instantiate(original2, Vector3.zero, Quaternion.identity) as GameObject);
		}
		gameObject.transform.parent = base.transform;
	}
}
