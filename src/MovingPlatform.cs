/*
 * Moves a level object linearly back and forth between its start and the position2 marker, taking
 * timeFromTo seconds each way. GetSaveData adds the marker coordinates and the time to the base
 * data. SetData parses them back with the invariant culture, so a decimal point reads the same on
 * every locale. Startup captures the marker position when it starts the tween, so SetData must run
 * first for loaded values to shape the path.
 */
using System.Collections;
using System.Globalization;
using UnityEngine;

public class MovingPlatform : LevelSaveable
{
	public Transform position2;

	private Vector3 pos2;

	public float timeFromTo = 4f;

	public override void Startup()
	{
		pos2 = position2.position;
		iTween.MoveTo(gameObject, iTween.Hash("position", pos2, "time", timeFromTo,
			"looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.linear));
	}

	public override Hashtable GetSaveData()
	{
		Hashtable saveData = base.GetSaveData();
		saveData.Add("pos2x", position2.position.x);
		saveData.Add("pos2y", position2.position.y);
		saveData.Add("pos2z", position2.position.z);
		saveData.Add("moveTime", timeFromTo);
		return saveData;
	}

	public override void SetData(Hashtable h)
	{
		base.SetData(h);
		Vector3 position = new Vector3(float.Parse(h["pos2x"].ToString(), CultureInfo.InvariantCulture), float.Parse(h["pos2y"].ToString(), CultureInfo.InvariantCulture), float.Parse(h["pos2z"].ToString(), CultureInfo.InvariantCulture));
		position2.position = position;
		timeFromTo = float.Parse(h["moveTime"].ToString(), CultureInfo.InvariantCulture);
	}
}
