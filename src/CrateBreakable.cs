/*
 * Makes a crate that sleeps until hit. A hit from layer 9 spawns the break particles if one is
 * set, removes the projectile if it has a Projectile component, and destroys the crate.
 */
using UnityEngine;

public class CrateBreakable : MonoBehaviour 
{
	public GameObject breakParticlePrefab;
	
	void Start()
	{
		rigidbody.Sleep();
	}
	
    void OnCollisionEnter(Collision collision)
    {
        if(collision.gameObject.layer == 9)
        {
			if(breakParticlePrefab)
            	Instantiate(breakParticlePrefab, transform.position, Quaternion.identity);
        	
			Projectile projectile = collision.gameObject.GetComponent<Projectile>();
			if(projectile)
				projectile.DestroyMe();
			
			Destroy(gameObject);
        }
    }
}
