using System;
using UnityEngine;

public class LoadPlatformPrefab : MonoBehaviour
{
	public string android = string.Empty;

	public string iphone = string.Empty;

	public string mac = string.Empty;

	private void Awake()
	{
#if UNITY_ANDROID
		LoadPrefab(android);
#elif UNITY_IPHONE
		LoadPrefab(iphone);
#else
		LoadPrefab(mac);
#endif
	}

	private void LoadPrefab(string prefabName)
	{
		if (prefabName != string.Empty)
		{
			UnityEngine.Object original = Resources.Load(prefabName);
			GameObject gameObject = UnityEngine.Object.Instantiate(original, base.transform.position, base.transform.rotation) as GameObject;
			gameObject.transform.parent = base.transform.parent;
		}
	}
}
