/*
 * Returns a copy of a Color with only its alpha replaced.
 */
using UnityEngine;

public static class ColorExtensions
{
	public static Color SetAlpha(this Color c, float alpha)
	{
		c.a = alpha;
		return c;
	}
}
