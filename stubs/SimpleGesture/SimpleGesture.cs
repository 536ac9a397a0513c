// Stand-in for the Simple Gesture asset: left and right swipes of the pointer (the engine's Input), checked each frame.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A swipe is the mouse button held and the pointer dragged more than a tenth of the screen's width,
/// at least twice as far sideways as up or down. Each drag fires at most once. The callbacks belong
/// to the scene that was active when they were given: they go when it is unloaded.
/// </summary>
public static class SimpleGesture
{
    public static void On4AxisSwipeLeft(Action callback)
    {
        SwipeRunner.Instance.Left.Add(callback);
    }

    public static void On4AxisSwipeRight(Action callback)
    {
        SwipeRunner.Instance.Right.Add(callback);
    }
}

/// <summary>
/// Hidden object that watches the pointer; made on first use in the active scene.
/// </summary>
internal class SwipeRunner : MonoBehaviour
{
    private static SwipeRunner instance;

    internal readonly List<Action> Left = new List<Action>();
    internal readonly List<Action> Right = new List<Action>();

    private bool dragging;
    private bool fired;
    private Vector3 start;

    internal static SwipeRunner Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameObject("SimpleGesture Runner").AddComponent<SwipeRunner>();
            }
            return instance;
        }
    }

    private void Update()
    {
        if (!Input.GetMouseButton(0))
        {
            dragging = false;
            return;
        }
        var position = Input.mousePosition;
        if (!dragging)
        {
            dragging = true;
            fired = false;
            start = position;
            return;
        }
        var dx = position.x - start.x;
        var dy = position.y - start.y;
        if (fired || Math.Abs(dx) <= Screen.width * 0.1f || Math.Abs(dx) < 2f * Math.Abs(dy))
        {
            return;
        }
        fired = true;
        foreach (var callback in (dx > 0f ? Right : Left).ToArray())
        {
            callback();
        }
    }
}
