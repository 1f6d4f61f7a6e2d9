/*
 * A reference type that lets a field hold either an inline constant or a shared ScriptableObject
 * asset, with int, bool, float and Vector3 versions. ScriptableVar assets hold a single public
 * value. A ScriptableRef reads either the constant or the asset, depending on useConstant.
 */
using UnityEngine;

public class ScriptableRefBase { }

[System.Serializable]
public abstract class ScriptableRef<T, G> : ScriptableRefBase where G : ScriptableVar<T>
{
    [SerializeField] protected T constantValue;
    [SerializeField] protected G variable;

    public T Value
    {
        get { return useConstant ? constantValue : variable.value; }
        // The setter always writes to the asset, even while useConstant makes the getter return
        // the constant.
        set
        {
            variable.value = value;
        }
    }

    [SerializeField] protected bool useConstant = true;
}

public class ScriptableVarBase : ScriptableObject { }

public class ScriptableVar<T> : ScriptableVarBase
{
    public T value;
}

[CreateAssetMenu]
public class IntVar : ScriptableVar<int> { }
[System.Serializable]
public class IntRef : ScriptableRef<int, IntVar> { }

[CreateAssetMenu]
public class BoolVar : ScriptableVar<bool> { }
[System.Serializable]
public class BoolRef : ScriptableRef<bool, BoolVar> { }

[CreateAssetMenu]
public class FloatVar : ScriptableVar<float> { }
[System.Serializable]
public class FloatRef : ScriptableRef<float, FloatVar> { }

[System.Serializable]
public class Vector3Ref : ScriptableRef<Vector3, Vector3Var>
{
    /// <summary>
    /// Value returns a Vector3 copy, so each axis setter changes a local copy and writes the whole
    /// vector back.
    /// </summary>
    public float X { get { return Value.x; } set { Vector3 v = Value; v.x = value; Value = v; } }
    public float Y { get { return Value.y; } set { Vector3 v = Value; v.y = value; Value = v; } }
    public float Z { get { return Value.z; } set { Vector3 v = Value; v.z = value; Value = v; } }
}

[CreateAssetMenu]
public class Vector3Var : ScriptableVar<Vector3> { }
