/*
 * Declares sub-effect quality and direction enums, numbered from zero in listed order.
 */
using UnityEngine;

public enum SubFxQuality
{
    White, Blue, Yellow, Green, Purple
}

public enum SubFxDirection
{
    Left,
    TopLeft,
    TopRight,
    Right,
    Bottom,
}
