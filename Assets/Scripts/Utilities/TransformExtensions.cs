/*
 * Extension methods that read or overwrite single axes of a Transform's position, rotation angles
 * and scale, and keep the other axes as they were. Each setter reads the whole Vector3 property,
 * replaces components with the Vec3Extensions helpers and assigns it back, because these
 * properties hand out struct copies. Most methods work in local space; SetXY and SetEulerZ use
 * world position and world angles.
 */
using UnityEngine;

public static class TransformExtensions
{
    public static float GetLocalX(this Transform tform)
    {
        return tform.localPosition.x;
    }

    public static float GetLocalY(this Transform tform)
    {
        return tform.localPosition.y;
    }

    public static float GetLocalZ(this Transform tform)
    {
        return tform.localPosition.z;
    }

    public static void SetLocalX(this Transform tform, float localX)
    {
        tform.localPosition = tform.localPosition.SetX(localX);
    }

    public static void SetLocalY(this Transform tform, float localY)
    {
        tform.localPosition = tform.localPosition.SetY(localY);
    }

    public static void SetLocalZ(this Transform tform, float localZ)
    {
        tform.localPosition = tform.localPosition.SetZ(localZ);
    }

    /// <summary>
    /// World space: the given x and y become the object's world position whatever its parent's
    /// transform, and world z is kept.
    /// </summary>
    public static void SetXY(this Transform tform, float x, float y)
    {
        tform.position = tform.position.SetXY(x, y);
    }

    public static void SetLocalXY(this Transform tform, float localX, float localY)
    {
        tform.localPosition = tform.localPosition.SetXY(localX, localY);
    }

    public static void SetLocalXZ(this Transform tform, float localX, float localZ)
    {
        tform.localPosition = tform.localPosition.SetXZ(localX, localZ);
    }

    public static void SetLocalYZ(this Transform tform, float localY, float localZ)
    {
        tform.localPosition = tform.localPosition.SetYZ(localY, localZ);
    }

    public static void SetLocalPos(this Transform tform, float localX, float localY, float localZ)
    {
        tform.localPosition = tform.localPosition.SetXYZ(localX, localY, localZ);
    }

    /// <summary>
    /// Euler angles are read back from the stored rotation, so the kept X and Y may come out in a
    /// different but equal form, such as 350 for a rotation set as -10.
    /// </summary>
    public static void SetEulerZ(this Transform tform, float eulerZ)
    {
        tform.eulerAngles = tform.eulerAngles.SetZ(eulerZ);
    }

    public static void SetLocalEulerX(this Transform tform, float localEulerX)
    {
        tform.localEulerAngles = tform.localEulerAngles.SetX(localEulerX);
    }

    public static void SetLocalEulerY(this Transform tform, float localEulerY)
    {
        tform.localEulerAngles = tform.localEulerAngles.SetY(localEulerY);
    }

    public static void SetLocalEulerZ(this Transform tform, float localEulerZ)
    {
        tform.localEulerAngles = tform.localEulerAngles.SetZ(localEulerZ);
    }

    public static void SetLocalScaleX(this Transform tform, float scaleX)
    {
        tform.localScale = tform.localScale.SetX(scaleX);
    }

    public static void SetLocalScaleY(this Transform tform, float scaleY)
    {
        tform.localScale = tform.localScale.SetY(scaleY);
    }

    public static void SetLocalScaleZ(this Transform tform, float scaleZ)
    {
        tform.localScale = tform.localScale.SetZ(scaleZ);
    }

    /// <summary>
    /// One value for both axes: SetLocalScaleXY(2) turns (1, 1, 3) into (2, 2, 3).
    /// </summary>
    public static void SetLocalScaleXY(this Transform tform, float scale)
    {
        tform.localScale = tform.localScale.SetXY(scale, scale);
    }

    public static void SetLocalScaleXY(this Transform tform, float scaleX, float scaleY)
    {
        tform.localScale = tform.localScale.SetXY(scaleX, scaleY);
    }

    public static void SetLocalScaleXZ(this Transform tform, float scaleX, float scaleZ)
    {
        tform.localScale = tform.localScale.SetXZ(scaleX, scaleZ);
    }

    public static void SetLocalScaleYZ(this Transform tform, float scaleY, float scaleZ)
    {
        tform.localScale = tform.localScale.SetYZ(scaleY, scaleZ);
    }

    /// <summary>
    /// Sets all three axes to the same value, for example 0.5 gives (0.5, 0.5, 0.5).
    /// </summary>
    public static void SetLocalScale(this Transform tform, float scale)
    {
        tform.localScale = tform.localScale.SetXYZ(scale, scale, scale);
    }

    /// <summary>
    /// Mirrors the object on its local x by negating the x scale, for example (2, 1, 1) becomes
    /// (-2, 1, 1); a second call restores it.
    /// </summary>
    public static void FlipX(this Transform tform)
    {
        tform.localScale = tform.localScale.SetX(-tform.localScale.x);
    }
}
