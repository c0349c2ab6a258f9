using UnityEngine;

public class MoveObjectByPlatform : MonoBehaviour
{
	public Vector3 androidOffset;

	public Vector3 iphoneOffset;

	public Vector3 macOffset;

	private void Awake()
	{
		MoveByOffset(macOffset);
	}

	public void MoveByOffset(Vector3 offset)
	{
		Vector3 position = base.transform.position;
		position += offset;
		base.transform.position = position;
	}
}
