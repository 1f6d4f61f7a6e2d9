/*
 * Extension methods on BoxCollider that overwrite chosen axes of its center or size and keep the
 * other axes. Each one reads the current Vector3, changes a copy through the Vec3Extensions
 * setters, and assigns the whole vector back. The round trip is needed because center and size are
 * properties that return a struct, so writing coll.center.x directly would not compile.
 */
using UnityEngine;

public static class ColliderExtensions
{
    /// <summary>
    /// Example: with center (1, 2, 3), SetCenterX(5) leaves the center at (5, 2, 3).
    /// </summary>
    public static void SetCenterX( this BoxCollider coll, float x )
    {
        coll.center = coll.center.SetX( x );
    }
    public static void SetCenterY( this BoxCollider coll, float y )
    {
        coll.center = coll.center.SetY( y );
    }
    public static void SetCenterZ( this BoxCollider coll, float z )
    {
        coll.center = coll.center.SetZ( z );
    }
    public static void SetCenterXY( this BoxCollider coll, float x, float y )
    {
        coll.center = coll.center.SetXY(x, y);
    }
    public static void SetCenterXZ( this BoxCollider coll, float x, float z )
    {
        coll.center = coll.center.SetXZ(x, z);
    }
    public static void SetCenterYZ( this BoxCollider coll, float y, float z )
    {
        coll.center = coll.center.SetYZ(y, z);
    }
    public static void SetCenter( this BoxCollider coll, float x, float y, float z)
    {
        coll.center = coll.center.SetXYZ(x, y, z);
    }
    public static void SetCenterXZ( this BoxCollider coll, float x )
    {
        coll.center = coll.center.SetX( x );
    }
    /// <summary>
    /// Size is in the collider's local space, so the box seen in the world is also scaled by the
    /// transform.
    /// </summary>
    public static void SetSizeX( this BoxCollider coll, float x )
    {
        coll.size = coll.size.SetX( x );
    }
    public static void SetSizeY( this BoxCollider coll, float y )
    {
        coll.size = coll.size.SetY( y );
    }
    public static void SetSizeZ( this BoxCollider coll, float z )
    {
        coll.size = coll.size.SetZ( z );
    }
    public static void SetSizeXY( this BoxCollider coll, float x, float y )
    {
        coll.size = coll.size.SetXY(x, y);
    }
    public static void SetSizeXZ( this BoxCollider coll, float x, float z )
    {
        coll.size = coll.size.SetXZ(x, z);
    }
    public static void SetSizeYZ( this BoxCollider coll, float y, float z )
    {
        coll.size = coll.size.SetYZ(y, z);
    }
    public static void SetSize( this BoxCollider coll, float x, float y, float z)
    {
        coll.size = coll.size.SetXYZ(x, y, z);
    }
}
