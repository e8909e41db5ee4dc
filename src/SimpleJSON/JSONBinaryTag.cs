/*
 * Defines seven numeric tags, Array through FloatValue, numbered one to seven.
 */
namespace SimpleJSON
{
    using System;

    public enum JSONBinaryTag
    {
        Array = 1,
        Class = 2,
        Value = 3,
        IntValue = 4,
        DoubleValue = 5,
        BoolValue = 6,
        FloatValue = 7
    }
}
