/*
 * Payload for the scroll message: the target object and its signed offset from the press point.
 */
using UnityEngine;

public class ParamScrollEvent
{
	public GameObject GameObject { private set; get; }
	public Vector2 Distacne { private set; get; }

	public ParamScrollEvent(GameObject gameObject, Vector2 distance)
	{
		GameObject = gameObject;
		Distacne = distance;
	}

}
