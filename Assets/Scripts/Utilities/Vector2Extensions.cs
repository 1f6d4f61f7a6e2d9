/*
 * Return a copy of a Vector2 with chosen components replaced. Vector2 is a struct, so the caller's
 * vector only changes if the result is assigned.
 */
using UnityEngine;

public static class Vec2Extensions
{
    public static Vector2 SetX(this Vector2 vec, float x)
    {
        vec.x = x;
        return vec;
    }

    public static Vector2 SetY(this Vector2 vec, float y)
    {
        vec.y = y;
        return vec;
    }

    public static Vector2 SetXY(this Vector2 vec, float x, float y)
    {
        vec.x = x;
        vec.y = y;
        return vec;
    }
}
