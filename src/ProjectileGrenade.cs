/*
 * Explodes once, on any collision or on entering a layer-10 trigger: colliders within radius on
 * layer 10 have their zombie components killed, others have barrels set off, and then every one
 * with a rigidbody is pushed outward before the grenade removes itself.
 */
using UnityEngine;

public class ProjectileGrenade : Projectile
{
	public float radius = 3.5f;
	public float power = 1500f;
	public GameObject explosion;
	bool exploded;

	void OnCollisionEnter(Collision collision)
	{
		Explode();
	}

	void OnTriggerEnter(Collider c)
	{
		if (c.gameObject.layer == 10)
			Explode();
	}

	void Explode()
	{
		// Guards against exploding again when another contact arrives before the grenade is gone.
		if (exploded)
			return;

		exploded = true;
		Vector3 explosionPos = transform.position;
		Collider[] colliders = Physics.OverlapSphere(explosionPos, radius);

		if (explosion)
			Instantiate(explosion, explosionPos, Quaternion.identity);

		foreach (Collider hit in colliders)
		{
			if (!hit)
				continue;

			if (hit.gameObject.layer == 10)
			{
				Zombie zombie = hit.gameObject.GetComponent<Zombie>();
				if (zombie)
					zombie.KillZombie(0f, Vector3.zero, zombie.transform.position, false, false, false, true);
				ZombieWalk zombieWalk = hit.gameObject.GetComponent<ZombieWalk>();
				if (zombieWalk)
					zombieWalk.KillZombie(hit, 0f, Vector3.zero, zombieWalk.transform.position, false, false, true);
			}
			else
			{
				Barrel barrel = hit.gameObject.GetComponent<Barrel>();
				if (barrel)
					barrel.Explode(null, 0.25f);
			}
		}

		foreach (Collider hit in colliders)
		{
			if (hit && hit.rigidbody)
				hit.rigidbody.AddExplosionForce(power, explosionPos, radius, 3f);
		}

		DestroyMe();
	}
}
