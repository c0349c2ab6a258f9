/*
 * Makes a barrel that explodes when hit by an object on layer 9 or when a nearby barrel sets it
 * off. The blast kills zombies on layer 10 within the radius and sets off other barrels after a
 * quarter second. It also pushes every rigidbody in range, removes the projectile that hit it and
 * destroys the barrel.
 */
using UnityEngine;
using System.Collections;

public class Barrel : MonoBehaviour 
{
	public float radius = 3.5f;
	public float power = 1500.0f;
	
	public bool drawExplosionRadius = true;
	public GameObject explosion;
	
	/// <summary>
	/// Guards Explode so the blast runs once, even if the barrel is hit again or several neighbours
	/// set it off.
	/// </summary>
	bool exploded;
	
	void Start()
	{
		exploded = false;
		// Starts asleep so the barrel stays put until something hits it or a force wakes it.
		rigidbody.Sleep();
	}
	
    void OnCollisionEnter(Collision collision)
    {
        if(collision.gameObject.layer == 9)
        {
			// The projectile is null when the hitting object has no Projectile component; Explode
			// checks for that before removing it.
			Projectile projectile = collision.gameObject.GetComponent<Projectile>();
            Explode(projectile);
        }
    }
	
	public void Explode(Projectile projectile, float delayTime)
	{
		StartCoroutine(DoExplode(projectile, delayTime));
	}
	
	IEnumerator DoExplode(Projectile projectile, float delayTime)
	{
		yield return new WaitForSeconds(delayTime);
		Explode(projectile);
	}
	
	void Explode(Projectile projectile)
	{
		if(exploded)
			return;
		
		exploded = true;
		
		Vector3 explosionPos = transform.position;
		Collider[] colliders = Physics.OverlapSphere(explosionPos, radius);
		
		if(explosion)
			Instantiate(explosion, transform.position, Quaternion.identity);
		
		//search out for any dynamite
		foreach (Collider hit in colliders) 
		{
			if (!hit)
				continue;
			
			//look for anything that can explode or kill zombies
			if(hit.gameObject.layer == 10)
			{
				Zombie zombie = hit.gameObject.GetComponent<Zombie>();
				if(zombie) //kill the zombie
				{
					zombie.KillZombie(0.0f,Vector2.zero,zombie.transform.position,false,false,false, true);
				}
		    }
			else
			{
				Barrel barrel = hit.gameObject.GetComponent<Barrel>();
				if(barrel) //explode the barrel
				{
					// Destroy only takes effect after the frame, so the neighbour can still find
					// this barrel in its own blast; the exploded flag set above makes that call
					// return at once.
					barrel.Explode(null, 0.25f);
				}
			}
		}
		
		//search out for any rigidboys to add a force explosion to
		foreach (Collider hit in colliders) 
		{
			if (!hit)
				continue;
			
			// The 3.0 upwards modifier makes the push lift objects as well as move them away from
			// the barrel.
			if (hit.rigidbody)
				hit.rigidbody.AddExplosionForce(power, explosionPos, radius, 3.0f);
		}
		
		if(projectile)
			projectile.DestroyMe();
		
		//destroy the barrel
		Destroy(gameObject);
	}
	
	void OnDrawGizmos () 
	{ 
		if(drawExplosionRadius)
		{
			Gizmos.color = Color.yellow;
			Gizmos.DrawWireSphere(transform.position, radius);
		}
	}
}
