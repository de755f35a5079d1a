// Stand-in for the EasyTouch add-on: keeps the fingers that are down and the object under each, and
// raises On_TouchStart when one goes down, On_TouchDown each frame it stays down and On_TouchUp when it
// lifts. FingerDown and FingerUp are for the host, in place of the touch screen.
using System.Collections.Generic;
using UnityEngine;

public class EasyTouch : MonoBehaviour {

	public delegate void TouchStartHandler (Gesture gesture);
	public delegate void TouchDownHandler (Gesture gesture);
	public delegate void TouchUpHandler (Gesture gesture);
	public static event TouchStartHandler On_TouchStart;
	public static event TouchDownHandler On_TouchDown;
	public static event TouchUpHandler On_TouchUp;

	static Dictionary<int, GameObject> fingers = new Dictionary<int, GameObject>();

	public static GameObject GetCurrentPickedObject (int fingerIndex)
	{
		GameObject picked;
		fingers.TryGetValue(fingerIndex, out picked);
		return picked;
	}

	public static void FingerDown (int fingerIndex, GameObject pickObject)
	{
		fingers[fingerIndex] = pickObject;
		if (On_TouchStart != null) On_TouchStart(new Gesture { fingerIndex = fingerIndex, pickObject = pickObject });
	}

	public static void FingerUp (int fingerIndex)
	{
		GameObject picked = GetCurrentPickedObject(fingerIndex);
		fingers.Remove(fingerIndex);
		if (On_TouchUp != null) On_TouchUp(new Gesture { fingerIndex = fingerIndex, pickObject = picked });
	}

	void Update ()
	{
		foreach (KeyValuePair<int, GameObject> finger in new List<KeyValuePair<int, GameObject>>(fingers))
			if (On_TouchDown != null) On_TouchDown(new Gesture { fingerIndex = finger.Key, pickObject = finger.Value });
	}

	void OnDestroy ()
	{
		fingers.Clear();
	}
}

public class Gesture {

	public int fingerIndex;
	public GameObject pickObject;
}
