/*
 * Loads either the small or the large background prefab from Resources, depending on
 * App.IsSmallScreen. It places the prefab at the origin and parents it to this object, which Awake
 * has also moved to the origin.
 */
using UnityEngine;

public class MainMenuLoadBackground : MonoBehaviour
{
	public string smallBackground;

	public string largeBackground;

	private void Awake()
	{
		transform.position = Vector3.zero;
		GameObject background;
		if (App.IsSmallScreen())
		{
			background = Instantiate(Resources.Load(smallBackground), Vector3.zero, Quaternion.identity) as GameObject;
		}
		else
		{
			background = Instantiate(Resources.Load(largeBackground), Vector3.zero, Quaternion.identity) as GameObject;
		}
		background.transform.parent = transform;
	}
}
