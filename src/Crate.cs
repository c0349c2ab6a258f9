/*
 * Makes a solid crate that removes any Projectile hitting it from layer 9, while the crate itself
 * stays.
 */
using UnityEngine;

public class Crate : MonoBehaviour 
{
    void OnCollisionEnter(Collision collision)
    {
        if(collision.gameObject.layer == 9)
        {
            Projectile projectile = collision.gameObject.GetComponent<Projectile>();
			if(projectile)
            	projectile.DestroyMe();
        }
    }
}
