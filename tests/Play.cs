using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the game through the example host, as a player types it.
static class Play
{
	/// <summary>
	/// Returns the screen after the last action, or null when no actions are given.
	/// </summary>
	public static string Do(params string[] actions)
	{
		string screen = null;
		foreach (string action in actions)
			screen = Host.Do(action);
		return screen;
	}

	// a level object entry of the builder's file format
	public static string Entry(string name, float x, float y, string more = "")
	{
		// Invariant formatting keeps a point as the decimal separator under any current culture,
		// so the level file still parses; doubled braces are literal JSON braces.
		return FormattableString.Invariant($"{{\"name\":\"{name}\",\"posx\":{x},\"posy\":{y},\"posz\":0,\"rotz\":0{more}}}");
	}

	/// <summary>
	/// Starts with a comma because it is meant to be passed as the extra text of Entry.
	/// </summary>
	public static string Pos2(float x, float y, float time)
	{
		return FormattableString.Invariant($",\"pos2x\":{x},\"pos2y\":{y},\"pos2z\":0,\"moveTime\":{time}");
	}

	// writes the level file leveltest: a Player at (-11, -6) and the given objects
	public static void Write(string projectile, int shots, params string[] objects)
	{
		// The settings object must come after all level objects.
		File.WriteAllText(Scenes.Dir + "/StupidZombieLevelBuilder/Levels/leveltest", "[" + Entry("Player", -11, -6) + ","
			+ string.Join(",", objects) + $",{{\"shots\":{shots},\"projectile\":\"{projectile}\",\"twoStarScore\":4000,\"threeStarScore\":8000}}]");
	}

	// opens that level as a new game
	public static void Level(string projectile, int shots, params string[] objects)
	{
		Write(projectile, shots, objects);
		Host.Open("leveltest");
	}

	// a touch at a world point of a level scene's camera (size 10, centred)
	public static string Fire(float x, float y)
	{
		float w = UnityEngine.Screen.width, h = UnityEngine.Screen.height;
		// Converts a world point to screen pixels for a camera with half-height 10, scaling x by
		// aspect; on 1024x768, (4, 0) gives 665.6, 384.
		return Do(FormattableString.Invariant($"touch {(x * h / w / 10 + 1) * w / 2} {(y / 10 + 1) * h / 2}"), "release");
	}

	public static GameObject Find(string name) { return GameObject.Find(name); }

	public static T[] All<T>() where T : Component { return (T[])UnityEngine.Object.FindObjectsOfType(typeof(T)); }

	// runs frames until the condition holds, at most the given seconds
	public static bool Until(Func<bool> condition, float seconds)
	{
		// Sixty frames of 0.016 s per second; the condition is checked once more, so a hit on the
		// last frame counts.
		for (int i = 0; i < seconds * 60 && !condition(); i++)
			Host.Do("wait 0.016");
		return condition();
	}
}
