/*
 * Deserializes JSON into a NewsPod without calling its Map.
 */
using UnityEngine;

public class NewsPodFactory
{
    public static NewsPod Create( string newsJson)
    {
        return JsonUtility.FromJson<NewsPod>(newsJson);
    }
}
