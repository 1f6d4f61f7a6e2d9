/*
 * Shortcuts that set a SpriteRenderer's tint alpha or its size and keep the rest of the Color or
 * Vector2.
 */
using UnityEngine;

public static class SpirteExtensions
{
    public static void SetAlpha(this SpriteRenderer sr, float a)
    {
        sr.color = sr.color.SetAlpha(a);
    }

    /// <summary>
    /// size is the renderer's drawn width and height, which Unity uses in the Sliced and Tiled draw
    /// modes.
    /// </summary>
    public static float GetWidth(this SpriteRenderer sr)
    {
        return sr.size.x;
    }

    public static void SetWidth(this SpriteRenderer sr, float x)
    {
        sr.size = sr.size.SetX(x);
    }

    public static void SetHeight(this SpriteRenderer sr, float y)
    {
        sr.size = sr.size.SetY(y);
    }

    public static void SetSize(this SpriteRenderer sr, float x, float y)
    {
        sr.size = sr.size.SetXY(x, y);
    }
}
