using UnityEngine;

public class MoveObjectByPlatform : MonoBehaviour
{
	public Vector3 androidOffset;

	public Vector3 iphoneOffset;

	public Vector3 macOffset;

	private void Awake()
	{
#if UNITY_ANDROID
		MoveByOffset(androidOffset);
#elif UNITY_IPHONE
		MoveByOffset(iphoneOffset);
#else
		MoveByOffset(macOffset);
#endif
	}

	public void MoveByOffset(Vector3 offset)
	{
		transform.position += offset;
	}
}
