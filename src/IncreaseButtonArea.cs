/*
 * Enlarges the box collider by 30 percent on wake to widen the clickable area, so a size of 2
 * becomes 2.6.
 */
using UnityEngine;

public class IncreaseButtonArea : MonoBehaviour 
{
	float sizeIncrease = 1.3f;
	Vector3 newSize;
	BoxCollider bc;

	void Awake()
	{
		bc = GetComponent<BoxCollider>();
		newSize = bc.size * sizeIncrease;
		bc.size = newSize;
	}
}
