/*
 * On screens wider than aspect 1.62, such as 1920×1080 at 1.78, moves the side objects out to x =
 * ±16.18 and stretches them to a y scale of 1.7. It also widens the top and bottom objects to an x
 * scale of 1.15.
 */
using UnityEngine;

public class ScaleLevelBackground : MonoBehaviour
{
	public Transform leftObject;

	public Transform rightObject;

	public Transform topObject;

	public Transform bottomObject;

	private void Awake()
	{
		float aspect = (float)Screen.width / Screen.height;
		if (aspect > 1.62f)
		{
			Vector3 position = leftObject.position;
			position.x = -16.18f;
			leftObject.position = position;
			position = rightObject.position;
			position.x = 16.18f;
			rightObject.position = position;
			// Both side objects receive the left object's scale with only y replaced, so the right
			// object's own x and z scale are overwritten.
			Vector3 localScale = leftObject.localScale;
			localScale.y = 1.7f;
			leftObject.localScale = localScale;
			rightObject.localScale = localScale;
			localScale = new Vector3(1.15f, 1f, 1f);
			topObject.localScale = localScale;
			bottomObject.localScale = localScale;
		}
	}
}
