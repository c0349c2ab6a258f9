/*
 * Keeps a fired projectile at constant speed and turns it to face its direction of travel. Each
 * collision outside layer 8 spawns a bounce effect. After maxCollideCount counted hits, the
 * projectile detaches its tail, leaves ProjectileManager's live list and is destroyed.
 */
using UnityEngine;

public class Projectile : MonoBehaviour
{
	protected int collideCount;

	public GameObject bouncePrefab;

	protected Transform thisTransform;

	protected Rigidbody thisRigidbody;

	public GameObject tail;

	protected float nextCollisionTime;

	protected Vector3 newVel;

	protected int maxCollideCount = 10;

	public float projectileSpeed = 25f;

	protected float collisionRate = 0.005f;

	protected Vector3 vel = Vector3.zero;

	private void Start()
	{
		collideCount = 0;
		thisTransform = transform;
		thisRigidbody = rigidbody;
	}

	public void PlayFireSound()
	{
		SoundManager.PlaySoundFX(gameObject);
	}

	private void OnCollisionEnter(Collision collision)
	{
		if (collision.gameObject.layer != 8)
		{
			Instantiate(bouncePrefab, transform.position, Quaternion.identity);
		}
		// Contacts within collisionRate seconds of the last counted hit add nothing, so touching
		// two colliders at once counts once.
		if (Time.time > nextCollisionTime)
		{
			nextCollisionTime = Time.time + collisionRate;
			collideCount++;
		}
		if (collideCount >= maxCollideCount)
		{
			DestroyMe();
		}
	}

	public void DestroyMe()
	{
		if (tail)
		{
			// Unparenting keeps the tail from being destroyed together with the projectile.
			tail.transform.parent = null;
		}
		ProjectileManager.RemoveLiveProjectile(this);
		Destroy(gameObject);
	}

	private void LateUpdate()
	{
		// The velocity is rescaled to projectileSpeed every frame, so bounces change direction but
		// not speed.
		vel = newVel = thisRigidbody.velocity;
		thisRigidbody.velocity = newVel.normalized * projectileSpeed;
		// The z component is dropped, so the projectile only turns within the XY plane.
		vel.z = 0f;
		thisTransform.LookAt(transform.position + vel);
	}
}
