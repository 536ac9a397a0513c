/*
 * Exception whose message is the enum type followed by "enum out of range."
 */
using UnityEngine;
using System;

public class EnumOutOfRangeException<TEnum> : Exception
    where TEnum : struct
{
    public EnumOutOfRangeException()
       : base(typeof(TEnum) + " enum out of range.")
    { }
}
