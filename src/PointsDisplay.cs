/*
 * Grows the object from zero to full scale in 0.5 seconds, shrinks it again after a 2-second
 * delay, then destroys it through the oncomplete callback.
 */
using UnityEngine;

public class PointsDisplay : MonoBehaviour
{
	private void Awake()
	{
		transform.localScale = Vector3.zero;
	}

	private void Start()
	{
		iTween.ScaleTo(gameObject, Vector3.one, 0.5f);
		iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.zero, "time", 1f, "delay", 2f,
			"oncomplete", "DestroyPoints"));
	}

	public void DestroyPoints()
	{
		Destroy(gameObject);
	}
}
