using System;
using UnityEngine;

public class PointsDisplay : MonoBehaviour
{
	private void Awake()
	{
		base.gameObject.transform.localScale = Vector3.zero;
	}

	private void Start()
	{
		iTween.ScaleTo(base.gameObject, Vector3.one, 0.5f);
		iTween.ScaleTo(base.gameObject, iTween.Hash(new object[]
		{
			"scale",
			Vector3.zero,
			"time",
			1f,
			"delay",
			2f,
			"oncomplete",
			"DestroyPoints"
		}));
	}

	public void DestroyPoints()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
