/*
 * Each frame moves matchPosition onto this object, so dragging this handle drags its target.
 */
using UnityEngine;

public class MoveTarget : MonoBehaviour 
{
	public GameObject matchPosition;
	
	void Update()
	{
		if(matchPosition)
		{
			matchPosition.transform.position = transform.position;
		}
	}
}
