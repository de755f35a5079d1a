// Stand-in for the Unity engine's player: the frame loop (RunFrame, for the host), scene loading
// through the host's scene builders (Unity's build settings), Time, Physics2D.Linecast against 2D
// boxes on named layers (Unity's layer table, filled by the host), PlayerPrefs kept for the run, and
// Debug.Log to standard output.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

public static class Application {

	public static Dictionary<int, Action> sceneBuilders = new Dictionary<int, Action>();
	public static bool quitRequested;
	internal static List<(GameObject target, float wait)> destroys = new List<(GameObject, float)>();
	static List<(MonoBehaviour owner, IEnumerator routine, float wait)> coroutines = new List<(MonoBehaviour, IEnumerator, float)>();
	static int level = -1, pendingLevel = -1;

	public static int loadedLevel { get { return level; } }

	public static void LoadLevel (int index)
	{
		pendingLevel = index;
	}

	public static void Quit ()
	{
		quitRequested = true;
	}

	// For the host: destroys the scene and builds scene index at once.
	public static void LoadLevelNow (int index)
	{
		pendingLevel = -1;
		if (!sceneBuilders.ContainsKey(index))
		{
			Debug.Log("Scene " + index + " is not in the build");
			return;
		}
		foreach (GameObject go in GameObject.scene.ToArray())
			go.DestroyNow();
		destroys.Clear();
		coroutines.Clear();
		level = index;
		Debug.Log("Scene " + index + " loaded");
		sceneBuilders[index]();
	}

	// For the host, in place of Unity's player loop: Start, Update, coroutines, due Destroys, then a
	// pending LoadLevel.
	public static void RunFrame (float deltaTime)
	{
		Time.deltaTime = deltaTime;
		destroys = destroys.Select(d => (d.target, d.wait - deltaTime)).ToList();
		coroutines = coroutines.Select(c => (c.owner, c.routine, c.wait - deltaTime)).ToList();
		var due = coroutines.Where(c => c.wait <= 0).ToList();
		foreach (MonoBehaviour script in Scripts())
			if (!script.started)
			{
				script.started = true;
				script.Send("Start", null);
			}
		foreach (MonoBehaviour script in Scripts())
			if (script.started) script.Send("Update", null);
		foreach (var c in due)
		{
			coroutines.Remove(c);
			if (!c.owner.destroyed) Resume(c.owner, c.routine);
		}
		var gone = destroys.Where(d => d.wait <= 0).ToList();
		destroys.RemoveAll(d => d.wait <= 0);
		foreach (var d in gone)
			d.target.DestroyNow();
		if (pendingLevel >= 0) LoadLevelNow(pendingLevel);
	}

	static IEnumerable<MonoBehaviour> Scripts ()
	{
		foreach (GameObject go in GameObject.scene.ToArray())
			foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour>())
				if (!script.destroyed && script.enabled && go.activeInHierarchy)
					yield return script;
	}

	internal static void Resume (MonoBehaviour owner, IEnumerator routine)
	{
		try
		{
			if (routine.MoveNext()) coroutines.Add((owner, routine, routine.Current is WaitForSeconds wait ? wait.seconds : 0f));
		}
		catch (Exception e)
		{
			Debug.Log(e.GetType().Name + ": " + e.Message + " in a coroutine of " + owner.GetType().Name);
		}
	}
}

public static class Time {

	public static float deltaTime;
}

public static class LayerMask {

	public static Dictionary<string, int> layers = new Dictionary<string, int>();

	public static int NameToLayer (string layerName)
	{
		int layer;
		return layers.TryGetValue(layerName, out layer) ? layer : -1;
	}
}

public static class Physics2D {

	// The first enabled box collider on an active object of a layer in the mask that the segment crosses.
	public static RaycastHit2D Linecast (Vector2 start, Vector2 end, int layerMask)
	{
		foreach (GameObject go in GameObject.scene)
			if (go.activeInHierarchy && (layerMask & 1 << go.layer) != 0)
				foreach (BoxCollider2D box in go.GetComponents<BoxCollider2D>())
				{
					Vector2 center = go.transform.position;
					float enter = 0, leave = 1;
					if (box.enabled && Clip(start.x, end.x - start.x, center.x, box.size.x, ref enter, ref leave)
						&& Clip(start.y, end.y - start.y, center.y, box.size.y, ref enter, ref leave))
						return new RaycastHit2D { collider = box };
				}
		return new RaycastHit2D();
	}

	// Narrows the part [enter, leave] of the segment that lies within the box along one axis.
	static bool Clip (float from, float delta, float center, float size, ref float enter, ref float leave)
	{
		float min = center - size / 2, max = center + size / 2;
		if (delta == 0) return from >= min && from <= max;
		float t0 = (min - from) / delta, t1 = (max - from) / delta;
		enter = Math.Max(enter, Math.Min(t0, t1));
		leave = Math.Min(leave, Math.Max(t0, t1));
		return enter <= leave;
	}
}

public static class PlayerPrefs {

	static Dictionary<string, int> ints = new Dictionary<string, int>();

	public static int GetInt (string key)
	{
		int value;
		ints.TryGetValue(key, out value);
		return value;
	}

	public static void SetInt (string key, int value)
	{
		ints[key] = value;
	}
}

public static class Debug {

	public static void Log (object message)
	{
		Console.WriteLine(message);
	}
}

}
