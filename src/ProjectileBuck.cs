/*
 * Splits a shot in flight. Once its rigidbody is moving, it spawns two projectilePrefab copies at
 * its position and registers them with ProjectileManager. It then pushes each copy with a force of
 * 15000, 12.5 degrees either side of its own heading about the z axis. Apart from the split, it
 * keeps Projectile's behaviour.
 */
using System.Collections;
using UnityEngine;

public class ProjectileBuck : Projectile
{
	public Projectile projectilePrefab;

	private Projectile p1;

	private Projectile p2;

	private Vector3 dir1;

	private Vector3 dir2;

	/// <summary>
	/// This hides Projectile.Start, so the base setup is repeated here before the coroutine starts.
	/// </summary>
	private void Start()
	{
		collideCount = 0;
		thisTransform = transform;
		thisRigidbody = rigidbody;
		StartCoroutine(DoFire());
	}

	private IEnumerator DoFire()
	{
		// The coroutine waits frame by frame until the shot has a velocity, because both split
		// directions are taken from it.
		while (rigidbody.velocity == Vector3.zero)
		{
			yield return 0;
		}
		p1 = Instantiate(projectilePrefab, transform.position, Quaternion.identity) as Projectile;
		ProjectileManager.liveProjectiles.Add(p1);
		dir1 = rigidbody.velocity.normalized;
		dir1 = Quaternion.AngleAxis(12.5f, Vector3.forward) * dir1;
		p2 = Instantiate(projectilePrefab, transform.position, Quaternion.identity) as Projectile;
		ProjectileManager.liveProjectiles.Add(p2);
		dir2 = rigidbody.velocity.normalized;
		dir2 = Quaternion.AngleAxis(-12.5f, Vector3.forward) * dir2;
		p1.rigidbody.AddForce(dir1 * 15000f);
		p2.rigidbody.AddForce(dir2 * 15000f);
	}
}
