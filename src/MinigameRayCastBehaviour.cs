/*
 * While dragging, forwards the pointer's movement since the last event to every hovered object
 * that has an IDragable component, skipping objects without one.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

public class MinigameRayCastBehaviour : MonoBehaviour, IDragHandler
{
    public void OnDrag(PointerEventData data)
    {
        data.hovered
            .Select(go => go.GetComponent<IDragable>())
            .Where(dragable => dragable.IsNotNull()).ToList()
            .ForEach(dragable => dragable.OnDragging(data.delta));
    }
}
