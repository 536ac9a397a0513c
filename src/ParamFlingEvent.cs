/*
 * Read-only payload for the fling message: the target object, the press and release positions, the
 * signed per-axis velocity (offset divided by press duration), and the absolute per-axis distance.
 */
using UnityEngine;

public class ParamFlingEvent
{
	public GameObject GameObject { private set; get; }
	public Vector3 MouseDownPosition { private set; get; }
	public Vector3 MouseUpPosition { private set; get; }
	public Vector2 Velocity { private set; get; }
	public Vector2 Distance { private set; get; }

	public ParamFlingEvent(GameObject go, Vector2 distance, Vector3 mouseDownPosition, Vector3 mouseUpPosition, Vector2 velocity)
	{
		this.GameObject = go;
		this.MouseDownPosition = mouseDownPosition;
		this.MouseUpPosition = mouseUpPosition;
		this.Velocity = velocity;
		this.Distance = distance;
	}
}
