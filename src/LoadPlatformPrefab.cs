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
			GameObject platformObject = Instantiate(Resources.Load(prefabName), transform.position, transform.rotation) as GameObject;
			platformObject.transform.parent = transform.parent;
		}
	}
}
