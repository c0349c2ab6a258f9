/*
 * Keeps music and effect switches in PlayerPrefs as 1 or 0, both on by default, and plays an
 * object's audio only while its switch is on; stopping ignores the switches, and an object without
 * audio is skipped.
 */
using UnityEngine;

public class SoundManager
{
	public static bool GetMusic()
	{
		return PlayerPrefs.GetInt("music", 1) == 1;
	}

	public static void SetMusic(bool on)
	{
		PlayerPrefs.SetInt("music", on ? 1 : 0);
	}

	public static void SetSoundFX(bool on)
	{
		PlayerPrefs.SetInt("soundfx", on ? 1 : 0);
	}

	public static void PlaySoundFX(GameObject go)
	{
		if (PlayerPrefs.GetInt("soundfx", 1) == 1)
			Play(go);
	}

	public static void PlayMusic(GameObject go)
	{
		if (GetMusic())
			Play(go);
	}

	public static void StopSoundFX(GameObject go)
	{
		Stop(go);
	}

	public static void StopMusic(GameObject go)
	{
		Stop(go);
	}

	static void Play(GameObject go)
	{
		if (go && go.audio)
			go.audio.Play();
	}

	static void Stop(GameObject go)
	{
		if (go && go.audio)
			go.audio.Stop();
	}
}
