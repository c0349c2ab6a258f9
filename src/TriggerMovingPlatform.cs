/*
 * A saveable platform that moves linearly to position2 over timeFromTo seconds once its trigger is
 * hit. It saves and restores the extra position, time and trigger position, which needs the
 * trigger still a child; Startup then detaches the trigger and links it back so it stays put while
 * the platform moves.
 */
using System.Collections;
using UnityEngine;

public class TriggerMovingPlatform : LevelSaveable
{
	public Transform position2;
	public float timeFromTo = 4f;

	public override void Startup()
	{
		TriggerMovingPlatformTrig trig = GetComponentInChildren<TriggerMovingPlatformTrig>();
		trig.platform = this;
		trig.transform.parent = null;
	}

	public void StartMoving()
	{
		iTween.MoveTo(gameObject, iTween.Hash("position", position2.position, "time", timeFromTo, "easetype", iTween.EaseType.linear));
	}

	public override Hashtable GetSaveData()
	{
		Hashtable saveData = base.GetSaveData();
		AddVector(saveData, "pos2", position2.position);
		saveData.Add("moveTime", timeFromTo);
		AddVector(saveData, "trig", GetComponentInChildren<TriggerMovingPlatformTrig>().transform.position);
		return saveData;
	}

	public override void SetData(Hashtable h)
	{
		base.SetData(h);
		position2.position = ReadVector(h, "pos2");
		timeFromTo = ParseFloat(h["moveTime"]);
		GetComponentInChildren<TriggerMovingPlatformTrig>().transform.position = ReadVector(h, "trig");
	}
}
