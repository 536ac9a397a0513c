using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Extension methods used across the game. IsNull and IsNotNull are also called as
/// Extensions.IsNull(x) and Extensions.IsNotNull(x).
/// </summary>
public static class Extensions
{
    /// <summary>
    /// A destroyed Unity object counts as null, as Unity's own == does.
    /// </summary>
    public static bool IsNull(this object obj)
    {
        if (obj is UnityEngine.Object unityObject)
        {
            return unityObject == null;
        }

        return obj == null;
    }

    public static bool IsNotNull(this object obj)
    {
        return !obj.IsNull();
    }

    public static bool IsNullOrEmpty(this string text)
    {
        return string.IsNullOrEmpty(text);
    }

    public static bool IsNotNullOrEmpty(this string text)
    {
        return !string.IsNullOrEmpty(text);
    }

    public static bool IsNullOrEmpty<T>(this IEnumerable<T> source)
    {
        return source == null || !source.Any();
    }

    public static bool IsNotNullOrEmpty<T>(this IEnumerable<T> source)
    {
        return !source.IsNullOrEmpty();
    }

    public static bool IsTypeof<T>(this object obj)
    {
        return obj is T;
    }

    /// <summary>
    /// Whole amount with thousands separators, e.g. 12500 gives "12,500".
    /// </summary>
    public static string ToCurrency(this int value)
    {
        return value.ToString("N0", System.Globalization.CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Same as EnumUtil.ConvertToEnum, called on the stored int.
    /// </summary>
    public static T ConvertToEnum<T>(this int value) where T : struct
    {
        return EnumUtil.ConvertToEnum<T>(value);
    }

    /// <summary>
    /// Any item with equal chance; the list is not changed.
    /// </summary>
    public static T GetRandomItem<T>(this List<T> list)
    {
        return list[UnityEngine.Random.Range(0, list.Count)];
    }

    /// <summary>
    /// Same as CollectionUtil.Shuffle: a new list, so callers assign the result. Taking a List
    /// makes this the one bound ahead of LINQ's Shuffle on IEnumerable.
    /// </summary>
    public static List<T> Shuffle<T>(this List<T> list)
    {
        return CollectionUtil.Shuffle(list);
    }

    /// <summary>
    /// The items of a JSON array.
    /// </summary>
    public static List<JSONObject> GetJsonObjectList(this JSONObject json)
    {
        return json.list;
    }

    /// <summary>
    /// The "value" field of an item such as {"value":1}.
    /// </summary>
    public static int GetInteger(this JSONObject json)
    {
        return (int)json.GetField("value").i;
    }
}
