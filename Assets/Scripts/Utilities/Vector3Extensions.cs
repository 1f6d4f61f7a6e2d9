/*
 * Vector3 helpers used by the collider and transform extensions. Each takes the vector by value,
 * overwrites the named components and returns the copy. For example, (1, 2, 3).SetXZ(7, 9) gives
 * (7, 2, 9) and leaves the source untouched.
 */
using UnityEngine;

public static class Vec3Extensions
{
	public static Vector3 SetX(this Vector3 vec, float x)
    {
		vec.x = x;
        return vec;
	}

	public static Vector3 SetY(this Vector3 vec, float y)
    {
		vec.y = y;
        return vec;
	}

	public static Vector3 SetZ(this Vector3 vec, float z)
    {
		vec.z = z;
        return vec;
	}

	public static Vector3 SetXY(this Vector3 vec, float x, float y)
    {
		vec.x = x;
        vec.y = y;
        return vec;
	}

	public static Vector3 SetXZ(this Vector3 vec, float x, float z)
    {
		vec.x = x;
        vec.z = z;
        return vec;
	}

	public static Vector3 SetYZ(this Vector3 vec, float y, float z)
    {
		vec.y = y;
        vec.z = z;
        return vec;
	}

	public static Vector3 SetXYZ(this Vector3 vec, float x, float y, float z)
    {
		vec.x = x;
		vec.y = y;
		vec.z = z;
        return vec;
    }
}
