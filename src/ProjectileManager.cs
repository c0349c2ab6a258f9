/*
 * Fires the level's projectile toward each left click while shooting is allowed and shots remain,
 * keeping a static list of live projectiles; when the last one leaves with no shots left and
 * zombies remaining, the level fails.
 */
using System.Collections.Generic;
using UnityEngine;

public class ProjectileManager : MonoBehaviour
{
	public static bool canShootBullet;
	public static List<Projectile> liveProjectiles = new List<Projectile>();
	public static int shotsLeft;
	LevelSettings levelSettings;

	void Awake()
	{
		// Static state outlives a scene, so each level starts with an empty list.
		liveProjectiles = new List<Projectile>();
	}

	void Start()
	{
		levelSettings = FindObjectOfType(typeof(LevelSettings)) as LevelSettings;
		shotsLeft = levelSettings.shots;
	}

	void Update()
	{
		if (Input.GetMouseButtonDown(0) && canShootBullet && shotsLeft > 0)
		{
			// Only the ray's origin is used, moved to the launcher's depth.
			Vector3 target = Camera.main.ScreenPointToRay(Input.mousePosition).origin;
			target.z = transform.position.z;
			GameObject go = (GameObject)Instantiate(Resources.Load(levelSettings.projectile), transform.position, Quaternion.identity);
			Projectile projectile = go.GetComponent<Projectile>();
			projectile.rigidbody.AddForce((target - transform.position).normalized * 15000f);
			liveProjectiles.Add(projectile);
			projectile.PlayFireSound();
			shotsLeft--;
		}
	}

	public static void RemoveLiveProjectile(Projectile p)
	{
		liveProjectiles.Remove(p);
		if (liveProjectiles.Count == 0 && shotsLeft == 0 && ZombieManager.GetZombieCount() > 0)
		{
			Level.instance.LevelFailed();
		}
	}
}
