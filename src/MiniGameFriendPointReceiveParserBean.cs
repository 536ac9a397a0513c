/*
 * Maps a mini-game star rating to its configured friend-point reward.
 */
using System;
using UnityEngine;

[Serializable]
public class MiniGameFriendPointReceiveParserBean {
    public int friendPoint1Star;
    public int friendPoint2Star;
    public int friendPoint3Star;

    /// <summary>
    /// Only 1, 2 or 3 stars return a field; any other count, such as 0 or 4, returns 0.
    /// </summary>
    public int GetFriendPointFromStar(int star) {
        switch (star) {
            case 3:
                return friendPoint3Star;
            case 2:
                return friendPoint2Star;
            case 1:
                return friendPoint1Star;
            default:
                return 0;
        }
    }
}
