/*
 * Keeps a static score, zeroed at Awake, and mirrors it on scoreText; AddToScore needs an awake
 * instance and can spawn a popup of the points at a position.
 */
using UnityEngine;

public class ScoreManager : MonoBehaviour
{
	static ScoreManager instance;
	public SpriteText scoreText;
	public GameObject pointsPrefab;
	public static int score;

	void Awake()
	{
		instance = this;
		score = 0;
	}

	public static void AddToScore(int points, Vector3 position, bool showPoints)
	{
		score += points;
		instance.scoreText.Text = score.ToString();
		if (showPoints)
		{
			GameObject go = (GameObject)Instantiate(instance.pointsPrefab, position, Quaternion.identity);
			go.GetComponentInChildren<SpriteText>().Text = points.ToString();
		}
	}
}
