/*
 * Runs a sprite zombie that can turn into a ragdoll. On start it registers with ZombieManager,
 * keeps its child rigidbodies kinematic, and starts the idle animations after a random delay. Hits
 * reach KillZombie from its own trigger, from ZombieHead or from ZombieWalk. KillZombie first
 * strips armor (the helmet, then the static body armor) and returns false while the zombie
 * survives. Otherwise it turns on the ragdoll, pushes every body, plays blood, scores,
 * unregisters, and removes its collider and this component.
 */
using UnityEngine;
using System.Collections;

public class Zombie : MonoBehaviour
{
	private const string bloodyAnim = "Bloody";
	private const string idleAnim = "Idle";	
	/// <summary>
	/// Hits are refused for 0.5 s after Awake unless the caller sets overrideKillTime.
	/// </summary>
	private const float killDelayTime = 0.5f;	
	
	public GameObject spatterEffect;
	public PackedSprite headSprite;
	public PackedSprite torsoSprite;
	public HingeJoint headJoint;
	public HingeJoint[] bodyJoints;
	public PackedSprite[] bloodyClothes;
	public ZombieHead zombieHead;
	public NeckFountain bloodParticle;
	
	/// <summary>
	/// Destroy(this) only takes effect at the end of the frame, so this flag keeps a second hit in
	/// the same frame from running the death sequence twice.
	/// </summary>
	private bool killStarted;
	private float killEnabledTime;
	
	public bool hasArmor;
	public Rigidbody[] armor;
	public Rigidbody helmet;
	public GameObject staticArmor;
	
	void Awake()
	{
		killEnabledTime = Time.time + killDelayTime;
		if (hasArmor)
		{
			foreach (Rigidbody r in armor)
			{
				// The loose armor pieces stay hidden until BreakStaticArmor shows them in place of
				// staticArmor.
				r.gameObject.active = false;
			}
			
			
		}
	}
	
	IEnumerator Start()
	{		
		//we're pushing it into the screen to allow rockets to come out of the screen but still explode on zombie's face
		Vector3 pos = transform.position;		
		pos.z = -0.1f;
		transform.position	= pos;
		
		killStarted = false;
		ZombieManager.AddZombie(gameObject);
		// The limbs stay kinematic so the body holds its pose until it is killed.
		EnableRagdoll(false);
		
		//so the zombies don't animate in synch
		float animDelay = UnityEngine.Random.Range(0f, 1.2f);
		yield return new WaitForSeconds(animDelay);
		
		headSprite.PlayAnim(idleAnim);
		torsoSprite.PlayAnim(idleAnim);
	}
	
	public void EnableRagdoll(bool yes)
	{
		Rigidbody[] rbs = GetComponentsInChildren<Rigidbody>();
		foreach (Rigidbody rb in rbs)
		{
			// The root rigidbody is skipped, so only the limbs change state.
			if (rb != rigidbody)
			{
				rb.isKinematic = !yes;			
			}
		}
	}
	
	void OnTriggerEnter(Collider c)
	{		
		// Hits from layers 8 and 14 are ignored, and only layer 9 counts as a projectile kill. A
		// body hit never reports a head shot, and a collider without a rigidbody is ignored
		// because the force comes from its velocity.
		if ((c.gameObject.layer != 8) &&
			(c.gameObject.layer != 14)) {
			bool projectileKill = true;
			if (c.gameObject.layer != 9)
			{
				projectileKill = false;	
			}
			if (c.gameObject.rigidbody)
			{
				KillZombie(c.gameObject.rigidbody.velocity.magnitude, 
					c.gameObject.rigidbody.velocity.normalized, 
					collider.ClosestPointOnBounds(c.transform.position),
					false, projectileKill);
			}				
		}
	}
	
	private void BreakStaticArmor(float power, Vector3 explosionPos)
	{
		// Only the first call does anything, because it deactivates staticArmor.
		if (staticArmor.active == true) {
			staticArmor.active = false;
			foreach (Rigidbody r in armor)
			{
				r.gameObject.active = true;
				r.isKinematic = false;
				r.transform.parent = null;	//make it independent of the scale of the zombie
				r.AddExplosionForce(power * 1f, explosionPos, 2f, 0.7f);
				
			}	
		}
	}
		
	
	public bool KillZombie(float forceMag, Vector3 forceDir, Vector3 explosionPos, 
		bool headShot, bool projectileKill, bool overrideKillTime=false, bool explosion=false)
	{
		// ZombieWalk passes overrideKillTime, so a zombie it has just spawned can die at once.
		if (!overrideKillTime && Time.time < killEnabledTime)
		{
			return false;
		}
		
		
		// Example for an armored zombie: a body hit breaks the body armor and it survives; a head
		// hit knocks off the helmet and it survives; the next head hit kills it. A body hit after
		// the body armor is gone also kills.
		if (hasArmor && !explosion) {
			// For example, a hitting velocity of 4 gives a force of 60.
			float power = forceMag * 15f;
			if (headShot && helmet.isKinematic) {
				helmet.isKinematic = false;
				helmet.transform.parent = null;	
				helmet.AddExplosionForce(power, explosionPos, 2f, 0.5f);
				//Zombie alive after helmet blown off
				SoundManager.PlaySoundFX(helmet.gameObject);
				return false;
			}
			
			
			if (headShot) {
				BreakStaticArmor(power, explosionPos);
			}
			
			
			if (!headShot && staticArmor.active) {
				BreakStaticArmor(power, explosionPos);
				//Zombie alive since body hit only broke the body armor
				SoundManager.PlaySoundFX(helmet.gameObject);
				return false;
			}
				
			
			
		} 
		
		// Explosions skip the helmet step and break the body armor in the same call that kills.
		if (hasArmor && explosion)
		{
			//all armors automatically go from explosions
			float power = forceMag * 15f;
			
			//break off body armor
			BreakStaticArmor(power, explosionPos);
		}
		
		
		//***************FROM HERE ON ZOMBIE WILL BE KILLED
		if (!killStarted)				
		{
			killStarted = true;
			// The ragdoll is enabled before any force is applied, so the limbs are non-kinematic
			// and respond to it.
			EnableRagdoll(true);
			Instantiate(spatterEffect, explosionPos, Quaternion.identity);
			float power = forceMag * 15f;
			Rigidbody[] rbs = GetComponentsInChildren<Rigidbody>();
			foreach (Rigidbody rb in rbs)
			{				
				// Each child rigidbody, the root included, gets the same force at the hit point.
				rb.AddForceAtPosition(forceDir * power, explosionPos);				
			}
			foreach (PackedSprite ps in bloodyClothes)
			{
				ps.PlayAnim(bloodyAnim);
			}
						
			// If this was the last zombie, ZombieManager ends the level here.
			ZombieManager.RemoveZombie(gameObject);
			// There are three score cases: a projectile head shot, a non-projectile hit (which
			// still detaches the head on a head shot), and a projectile body hit.
			if (headShot && projectileKill)
			{
		 		SoundManager.PlaySoundFX(headSprite.gameObject);				
				//the head has blown off so it doesn't need to be attached to 
				//the neck/torso joint, destroy it
				Destroy(headJoint);                				
				if (bloodParticle) { bloodParticle.PlayParticleEffect(); }
				ScoreManager.AddToScore(Prefs.SCORE_ZOMBIE_HEADSHOT, 
					explosionPos, true);
			}
			else if (!projectileKill)
			{
				if (headShot)
				{
					Destroy(headJoint);                	
					if (bloodParticle) { bloodParticle.PlayParticleEffect(); }					
				}
				SoundManager.PlaySoundFX(gameObject);
				ScoreManager.AddToScore(Prefs.SCORE_ZOMBIE_OBJECTHIT, 
					explosionPos, true);
			} 
			else
			{
				SoundManager.PlaySoundFX(gameObject);
				ScoreManager.AddToScore(Prefs.SCORE_ZOMBIE, 
					explosionPos, true);
			}
			
			// Removing the head object stops its trigger from reporting more hits.
			if (zombieHead)
			{
				Destroy(zombieHead.gameObject);
			}
			Destroy(collider);
			Destroy(this);
		}
		// Also returns true when the kill had already started.
		return true;
	}
		
	public void DehingeBody(int odds)
	{
		// Each joint is removed on its own when a roll of 0 to 4 is at most odds. So odds 0
		// removes a joint 1 time in 5, odds 2 removes it 3 times in 5, odds 4 or more removes
		// every joint, and a negative value removes none.
		for (int i=0;i< bodyJoints.Length;i++)
		{
			int rand = UnityEngine.Random.Range(0, 5);
			if (rand <= odds)
			{
				Destroy ( bodyJoints[i] );
			}
		}
	}
}
