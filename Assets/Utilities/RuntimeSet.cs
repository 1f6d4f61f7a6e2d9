/*
 * A ScriptableObject list without duplicates that raises OnItemAdded or OnItemRemoved only when an
 * item is actually added or removed.
 */
using CydeMex.Utilities;
using System.Collections.Generic;
using UnityEngine;

public abstract class RuntimeSet<T> : ScriptableObject
{
    public GenericAction<T> OnItemAdded;

    public GenericAction<T> OnItemRemoved;

    [ReadOnly]
    [SerializeField]
    protected List<T> items;

    protected virtual void Awake()
    {
        items = new List<T>();
    }

    public void Add(T item)
    {
        if (items.Contains(item) == false)
        {
            items.Add(item);
            OnItemAdded?.Invoke(item);
        }
    }

    public void Remove(T item)
    {
        if (items.Contains(item))
        {
            items.Remove(item);
            OnItemRemoved?.Invoke(item);
        }
    }

    public T GetItem(int index)
    {
        // An index outside 0..Count-1 makes the List throw ArgumentOutOfRangeException.
        return items[index];
    }

    public int Count { get { return items.Count; } }
}
