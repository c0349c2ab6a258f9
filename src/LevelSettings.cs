/*
 * Holds shot count, projectile prefab name and star thresholds, and converts them to and from the
 * table that ends a saved level's JSON array.
 */
using System;
using System.Collections;
using UnityEngine;

public class LevelSettings : MonoBehaviour
{
	public int shots = 5;
	public string projectile = "Bullet";
	public int twoStarScore;
	public int threeStarScore;

	public Hashtable GetSaveData()
	{
		Hashtable hash = new Hashtable();
		hash.Add("shots", shots);
		hash.Add("projectile", projectile);
		hash.Add("twoStarScore", twoStarScore);
		hash.Add("threeStarScore", threeStarScore);
		return hash;
	}

	public void SetData(Hashtable h)
	{
		// A missing key converts to 0.
		shots = Convert.ToInt32(h["shots"]);
		projectile = h["projectile"].ToString();
		twoStarScore = Convert.ToInt32(h["twoStarScore"]);
		threeStarScore = Convert.ToInt32(h["threeStarScore"]);
	}
}
