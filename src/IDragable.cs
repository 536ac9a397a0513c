/*
 * Contract for objects that receive a 2D drag delta while dragged.
 */
using UnityEngine;

public interface IDragable {
    void OnDragging(Vector2 delta);
}
