/*
 * Forwards hits on the head trigger to the owning Zombie or, if there is none, to the ZombieWalk,
 * and marks layer-9 hits as projectile head shots. The triggered flag ignores repeat hits; the
 * component removes itself after a kill and rearms when the Zombie survives.
 */
using UnityEngine;

public class ZombieHead : MonoBehaviour 
{
	public Zombie zombie;
	public ZombieWalk zombieWalk;
	private bool triggered;
	
	void Awake()
	{
		triggered = false;
	}
	
	void OnTriggerEnter(Collider c)
	{
		if ( !triggered && 
				(c.gameObject.layer != 8) &&
				(c.gameObject.layer != 14)) {
			triggered = true;
			bool headShot = false;			
			bool projectileKill = true;
			if (c.gameObject.layer == 9) {
				headShot = true;
			} else {
				projectileKill = false;
			}
			
			bool killed = true;
			if (zombie)
			{
				if (c.gameObject.rigidbody)
				{
					killed = zombie.KillZombie(c.gameObject.rigidbody.velocity.magnitude,
						c.gameObject.rigidbody.velocity.normalized,
						collider.ClosestPointOnBounds(c.transform.position),
						headShot, projectileKill);
				}
			}
			else if (zombieWalk)
			{
				if (c.gameObject.rigidbody)
				{
					zombieWalk.KillZombie(c, c.gameObject.rigidbody.velocity.magnitude,
						c.gameObject.rigidbody.velocity.normalized,
						collider.ClosestPointOnBounds(c.transform.position),
						headShot, projectileKill);
				}
			}
			// This stays true when the hitting object has no rigidbody and on the walker path,
			// since ZombieWalk.KillZombie returns nothing.
			if (killed)
			{
				Destroy(this);
			}
			else
			{
				triggered = false;	
			}
		}		
	}
	
		
}
