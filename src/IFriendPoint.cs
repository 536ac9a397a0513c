using UnityEngine;

/// <summary>
/// Contract for receiving an integer amount of friend points to add.
/// </summary>
public interface IFriendPoint {
    void AddFriendPoint(int friendPoint);
}
