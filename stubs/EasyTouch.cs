// Stand-in for EasyTouch (Hedgehog Team): one finger fed by the host (Down, Move once a frame, Up) becomes
// a drag when it starts on an object with an enabled collider, else a swipe.
using System;
using UnityEngine;

public class Gesture
{
	public Vector2 position, startPosition, deltaPosition;
	internal GameObject pickedObject;

	public GameObject GetCurrentPickedObject () { return EasyTouch.Pickable(pickedObject) ? pickedObject : null; }
}

public static class EasyTouch
{
	public static event Action<Gesture> On_TouchStart, On_TouchUp, On_DragStart, On_Drag, On_DragEnd, On_SwipeStart, On_Swipe, On_SwipeEnd;

	static GameObject picked;
	static Vector2 start, position;
	static bool moved;

	public static void Down (GameObject pickedObject, Vector2 at)
	{
		picked = Pickable(pickedObject) ? pickedObject : null;
		start = position = at;
		moved = false;
		Raise(On_TouchStart, Vector2.zero);
	}

	public static void Move (Vector2 to)
	{
		Vector2 delta = to - position;
		position = to;
		if (!moved) Raise(picked ? On_DragStart : On_SwipeStart, delta);
		moved = true;
		Raise(picked ? On_Drag : On_Swipe, delta);
	}

	public static void Up ()
	{
		if (moved) Raise(picked ? On_DragEnd : On_SwipeEnd, Vector2.zero);
		Raise(On_TouchUp, Vector2.zero);
		picked = null;
	}

	internal static bool Pickable (GameObject g)
	{
		if (!g || !g.activeInHierarchy) return false;
		Collider c = g.GetComponent<Collider>();
		return c && c.enabled;
	}

	static void Raise (Action<Gesture> e, Vector2 delta)
	{
		if (e != null) e(new Gesture { position = position, startPosition = start, deltaPosition = delta, pickedObject = picked });
	}
}
