/*
 * Tracks live zombies in a static list that Zombie and ZombieWalk join and leave. While any
 * remain, a coroutine plays a random ambient sound every 5–10 s. Removing the last zombie stops
 * the loop and the sounds and completes the level.
 */
using UnityEngine;
using System.Collections;


public class ZombieManager : MonoBehaviour 
{
	static ZombieManager instance;
	public GameObject[] zombieSounds;
	
	static System.Collections.ArrayList zombies;
	
	void Awake()
	{
		// The first instance stays the one StopZombieSounds uses, but every Awake replaces the
		// list.
		if (!instance)
		{
			instance = this;
		}
		zombies = new System.Collections.ArrayList();
	}
	
	static bool playSounds = true;
	void Start()
	{
		playSounds = true;
		StartCoroutine(ZombieSounds());
	}
	
	IEnumerator ZombieSounds()
	{
		while (playSounds)
		{
			float delay = UnityEngine.Random.Range(5.0f, 10.0f);
			yield return new WaitForSeconds(delay);			
			// The loop stops at the next check after RemoveZombie clears playSounds, and the Count
			// test keeps it silent meanwhile.
			if ((zombies.Count > 0) && (zombieSounds.Length > 0))
			{
				int rand = UnityEngine.Random.Range(0, zombieSounds.Length);
				SoundManager.PlaySoundFX(zombieSounds[rand]);				
			}
		}	
	}
	
	public static void StopZombieSounds()
	{
		for (int i=0;i < instance.zombieSounds.Length;i++)
		{
			SoundManager.StopSoundFX(instance.zombieSounds[i]);
		}
	}
	
	public static void AddZombie(GameObject zombie)
	{
		zombies.Add(zombie);
	}
	
	public static void RemoveZombie(GameObject zombie)
	{
		zombies.Remove(zombie);
		if (zombies.Count == 0)
		{
			playSounds = false;
			StopZombieSounds();
			if (Level.instance)
			{
				Level.instance.LevelComplete();
			}
		}
	}
	
	public static int GetZombieCount()
	{
		return zombies.Count;
	}
	

}
