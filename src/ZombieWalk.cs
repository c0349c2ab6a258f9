/*
 * Walks a zombie back and forth between its start and walkToPos with iTween, flipping the walk
 * animation through ChangeDir. On its first hit it spawns a ZombieLarge ragdoll at zombieSpawnPos
 * and passes the hit on to it one frame later. It then unregisters and destroys itself.
 * GetSaveData and SetData add the target position and move time to the base save data.
 */
using UnityEngine;
using System.Collections;
using System.Globalization;
using System.Collections.Generic;

public class ZombieWalk : LevelSaveable
{
	public Transform walkToPos;
	
	Object zombiePrefab;
	private Zombie zombie;
	public Transform zombieSpawnPos;
	public PackedSprite ps;
	
	private float moveTime = 6f;
	public float moveSpeed = 0.9183105f;
	
	private bool zombieAlive = true;
	
	private bool goLeft = true;
	
	IEnumerator Start()
	{		
		if (App.IsSmallScreen())
		{
			zombiePrefab = Resources.Load("_small/ZombieLarge");
		}
		else
		{
			zombiePrefab = Resources.Load("ZombieLarge");
		}
		zombieAlive = true;
		
		yield return new WaitForSeconds(0.05f);
		// When the target is to the right, the walk animation is reversed before the first leg.
		if (walkToPos.position.x > transform.position.x)
		{			
			ChangeDir();
		}
		yield return new WaitForSeconds(0.05f);
		float dist = Vector3.Distance(transform.position, walkToPos.position);
     	// For example, 1.8366 units at a speed of 0.9183 gives 2 s per leg. This replaces any
     	// moveTime already held, including one loaded by SetData.
     	moveTime = dist / moveSpeed;
		 
        iTween.MoveTo(gameObject, iTween.Hash("position", walkToPos.position, 
			"time", moveTime, "looptype", "pingpong", "easetype", "linear",
			"oncomplete", "ChangeDir"));		
		// The walker registers only after both waits.
		ZombieManager.AddZombie(gameObject);
	}
	
	void OnDestroy() {
		zombiePrefab = null;	
	}
	
	void OnTriggerEnter(Collider c)
	{		
		if ((c.gameObject.layer != 8) &&
			(c.gameObject.layer != 14)) {
			bool projectileKill = true;
			if (c.gameObject.layer != 9)
			{
				projectileKill = false;
			}
			if (c.gameObject.rigidbody)
			{
				KillZombie(c, c.gameObject.rigidbody.velocity.magnitude,
					c.gameObject.rigidbody.velocity.normalized,
					collider.ClosestPointOnBounds(c.transform.position),
					false, projectileKill);
			}				
		}
	}
		
	public void KillZombie(Collider c, float forceMag, Vector3 forceDir, Vector3 explosionPos,
		bool headShot, bool projectileKill, bool explosionGrenade=false)
	{
		if (zombieAlive)
		{
			bool fromGrenade = false;
			// A hit counts as a grenade when a projectile carries ProjectileGrenade or when
			// explosionGrenade is set.
			if (projectileKill && !explosionGrenade) {
				ProjectileGrenade grenade = 
					c.gameObject.GetComponent<ProjectileGrenade>();
				if (grenade)
				{
					fromGrenade = true;	
				}
			} else if (explosionGrenade) {
				fromGrenade = true;	
			}
			// The flag is cleared before the coroutine starts, so hits during its one-frame wait
			// are ignored.
			zombieAlive = false;
			StartCoroutine(DoKillZombie(forceMag, forceDir, explosionPos, 
				headShot, projectileKill, fromGrenade));			
		}
	}
	
	
	private IEnumerator DoKillZombie(float forceMag, Vector3 forceDir, Vector3 explosionPos,
		bool headShot, bool projectileKill, bool fromGrenade)
	{	
		GameObject go = 
					(GameObject)Instantiate(zombiePrefab, 
					    zombieSpawnPos.transform.position,
					    zombieSpawnPos.transform.rotation);
		
		zombie = (Zombie) go.GetComponent("Zombie");		
		// The one-frame wait lets the spawned Zombie's Start register it and reset its ragdoll
		// first, so removing the walker cannot empty the list.
		yield return 0;
		
		ZombieManager.RemoveZombie(gameObject);
		// overrideKillTime bypasses the new zombie's 0.5 s delay. Grenade hits go through as
		// explosions that strip armor and score as non-projectile hits.
		zombie.KillZombie(forceMag, forceDir, explosionPos, 
			headShot, fromGrenade?false:projectileKill, true, fromGrenade);
		Destroy(gameObject);						
	}
	
	public void ChangeDir()
	{
		if (goLeft)
		{
			ps.PlayAnimInReverse("Walk");
			goLeft = false;
		}
		else
		{
			ps.PlayAnim("Walk");
			goLeft = true;	
		}
	}
		
	public override Hashtable GetSaveData()
	{
		Hashtable hash = base.GetSaveData();
		
		// These keys must match the ones SetData reads.
		hash.Add("pos2x", walkToPos.position.x);
		hash.Add("pos2y", walkToPos.position.y);
		hash.Add("pos2z", walkToPos.position.z);
		hash.Add("moveTime", moveTime);
		return hash;
	}
	
	public override void SetData(Hashtable h)
	{
		base.SetData(h);
		
		// Each value is parsed from its ToString with InvariantCulture, so a boxed float or a
		// string with a '.' decimal point both load.
		Vector3 newPos2 = new Vector3(float.Parse(h["pos2x"].ToString(), 
			CultureInfo.InvariantCulture), float.Parse(h["pos2y"].ToString(), 
			CultureInfo.InvariantCulture), float.Parse(h["pos2z"].ToString(), 
			CultureInfo.InvariantCulture));
		
		walkToPos.position = newPos2;
		moveTime = float.Parse(h["moveTime"].ToString(), 
			CultureInfo.InvariantCulture);
	}
}
