/*
 * Base for level objects: GetSaveData flattens name, position and z rotation into a Hashtable and
 * SetData reads them back, while subclasses add keys through the vector and float helpers. Startup
 * is an empty hook run after SetData in play.
 */
using System.Collections;
using System.Globalization;
using UnityEngine;

public class LevelSaveable : MonoBehaviour
{
	public virtual void Startup()
	{
	}

	public virtual Hashtable GetSaveData()
	{
		Hashtable hash = new Hashtable();
		hash.Add("name", gameObject.name);
		AddVector(hash, "pos", transform.position);
		hash.Add("rotz", transform.eulerAngles.z);
		return hash;
	}

	public virtual void SetData(Hashtable h)
	{
		transform.position = ReadVector(h, "pos");
		Vector3 rotation = transform.eulerAngles;
		rotation.z = ParseFloat(h["rotz"]);
		transform.eulerAngles = rotation;
	}

	protected static void AddVector(Hashtable h, string key, Vector3 v)
	{
		// Position is stored as posx, posy and posz.
		h.Add(key + "x", v.x);
		h.Add(key + "y", v.y);
		h.Add(key + "z", v.z);
	}

	protected static Vector3 ReadVector(Hashtable h, string key)
	{
		return new Vector3(ParseFloat(h[key + "x"]), ParseFloat(h[key + "y"]), ParseFloat(h[key + "z"]));
	}

	protected static float ParseFloat(object o)
	{
		return float.Parse(o.ToString(), CultureInfo.InvariantCulture);
	}
}
