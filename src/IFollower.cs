using UnityEngine;

/// <summary>
/// Contract for hooking a subscriber GameObject onto an implementing follower.
/// </summary>
public interface IFollower {
    void Hook(GameObject subscriber);
}
