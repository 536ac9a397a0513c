/*
 * Holds friend-point tuning values, read from and written to JSON by Unity's JsonUtility, which
 * matches public field names.
 */
using System;
using UnityEngine;

[Serializable]
public class FriendPointBean {
    public int friendPointIncreaseHelloPerDay;
    public int dayToDecrease;
    public int decreasePerTime;
    public int minimumFriendPoint;

    public static FriendPointBean CreateFromJson(string jsonString) {
        return JsonUtility.FromJson<FriendPointBean>(jsonString);
    }

    public string SaveToString() {
        return JsonUtility.ToJson(this);
    }
}
