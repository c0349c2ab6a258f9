/*
 * Starts its linked platform moving the first time a layer-9 object touches or enters it; later
 * hits do nothing.
 */
using UnityEngine;

public class TriggerMovingPlatformTrig : MonoBehaviour
{
	public TriggerMovingPlatform platform;
	bool triggered;

	void OnCollisionEnter(Collision collision)
	{
		Hit(collision.gameObject);
	}

	void OnTriggerEnter(Collider c)
	{
		Hit(c.gameObject);
	}

	void Hit(GameObject go)
	{
		if (!triggered && platform && go.layer == 9)
		{
			triggered = true;
			platform.StartMoving();
		}
	}
}
