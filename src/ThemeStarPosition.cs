/*
 * Places the star sprite left of its number label, offset by half the text width plus half the
 * sprite width. The position is recomputed on every enable and whenever ThemeButton calls
 * SetStarPosition.
 */
using UnityEngine;

public class ThemeStarPosition : MonoBehaviour
{
	public SpriteText numbers;

	public PackedSprite sprite;

	private void OnEnable()
	{
		SetStarPosition();
	}

	public void SetStarPosition()
	{
		Vector3 position = numbers.transform.position;
		position.x -= numbers.totalWidth / 2f + sprite.width / 2f;
		sprite.transform.position = position;
	}
}
