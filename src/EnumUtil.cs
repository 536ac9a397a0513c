using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Conversions to enum values and random picks among them.
/// </summary>
public static class EnumUtil
{
    /// <summary>
    /// A value that names no member throws EnumOutOfRangeException.
    /// </summary>
    public static T ConvertToEnum<T>(int value) where T : struct
    {
        if (!Enum.IsDefined(typeof(T), value))
        {
            throw new EnumOutOfRangeException<T>();
        }

        return (T)Enum.ToObject(typeof(T), value);
    }

    /// <summary>
    /// The string must be a member's name, e.g. "Login" for SceneType.Login.
    /// </summary>
    public static T ConvertToEnum<T>(string value) where T : struct
    {
        if (!Enum.IsDefined(typeof(T), value))
        {
            throw new EnumOutOfRangeException<T>();
        }

        return (T)Enum.Parse(typeof(T), value);
    }

    /// <summary>
    /// Any defined member with equal chance, whatever the numbering.
    /// </summary>
    public static T GetRandom<T>() where T : struct
    {
        return GetRandomOf(GetListOfEnum<T>());
    }

    public static T GetRandomExcept<T>(T except) where T : struct
    {
        return GetRandomOf(GetListOfEnum<T>().FindAll(value => !value.Equals(except)));
    }

    /// <summary>
    /// Every member in declaration order of value.
    /// </summary>
    public static List<T> GetListOfEnum<T>() where T : struct
    {
        return Enum.GetValues(typeof(T)).Cast<T>().ToList();
    }

    private static T GetRandomOf<T>(List<T> values)
    {
        return values[UnityEngine.Random.Range(0, values.Count)];
    }
}
