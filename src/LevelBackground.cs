/*
 * Loads the background prefab named by the theme pref as a child at Awake, and shows the flash
 * object for a tenth of a second whenever PlayFlashEffect is called.
 */
using System.Collections;
using UnityEngine;

public class LevelBackground : MonoBehaviour
{
	public static LevelBackground instance;
	public GameObject flash;

	void Awake()
	{
		instance = this;
		GameObject go = (GameObject)Instantiate(Resources.Load(PlayerPrefs.GetString(Prefs.THEME_TO_LOAD)), transform.position, transform.rotation);
		go.transform.parent = transform;
	}

	public void PlayFlashEffect()
	{
		StartCoroutine(DoFlash());
	}

	IEnumerator DoFlash()
	{
		flash.SetActiveRecursively(true);
		yield return new WaitForSeconds(0.1f);
		flash.SetActiveRecursively(false);
	}
}
