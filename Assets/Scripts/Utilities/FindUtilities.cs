/*
 * Static helpers that search the Transform hierarchy by name and collect components from the
 * matches. Name searches go down through FindChild or up through FindParent. The component finders
 * build on those, on GameObject.Find, or on Unity's GetComponent calls. When nothing matches they
 * return null or default(T) instead of throwing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Find
{
	public static Transform FindChild(Transform root, string childName)
	{
		// Direct children are checked first through Transform.Find. Only then is each child's
		// subtree searched in order, depth first, so a deep match under the first child wins over
		// a grandchild match under the second.
		Transform childTransform = root.Find(childName);

		if (childTransform == null)
		{
			for (int i = 0; i < root.childCount; i++)
			{
				childTransform = FindChild(root.GetChild(i), childName);

				if (childTransform != null)
				{
					break;
				}
			}
		}

		return childTransform;
	}

	public static Transform[] FindChildren(Transform root)
	{
		Transform[] children = new Transform[root.childCount];

		for (int i = 0; i < root.childCount; i++)
		{
			children[i] = root.GetChild(i);
		}

		return children;
	}

	public static Transform FindParent(Transform root, string parentName)
	{
		Transform parent = root.parent;

		// The root itself is never tested. The walk stops at the first ancestor whose name
		// contains parentName, and returns null once it passes the top of the hierarchy.
		if (parent != null && parent.name != parentName && !parent.name.Contains(parentName))
		{
			parent = FindParent(parent, parentName);
		}

		return parent;
	}

	public static GameObject FindChildAsGameObject(Transform root, string childName)
	{
		Transform childTransform = FindChild(root, childName);

		GameObject go = null;
		if (childTransform != null)
		{
			go = childTransform.gameObject;
		}

		return go;
	}

	// Component finders
	public static T FindComponentInChild<T>(Transform t)
	{
		return t.GetComponentInChildren<T>(true);
	}

	public static T FindComponentInChild<T>(Transform t, string childName)
	{
		Transform childT = FindChild(t, childName);

		if (childT != null)
		{
			return childT.GetComponent<T>();
		}

		return default(T);
	}

	public static T FindComponentInParent<T>(Transform t, string parentName)
	{
		Transform parentT = FindParent(t, parentName);

		if (parentT != null)
		{
			return parentT.GetComponent<T>();
		}

		return default(T);
	}

	public static T FindComponentInGameObject<T>(string goName)
	{
		// GameObject.Find only sees active objects, and the method returns default(T) when no
		// object has that name.
		GameObject go = GameObject.Find(goName);
		T toReturn = default(T);

		if (go != null)
		{
			toReturn = go.transform.GetComponent<T>();
		}

		return toReturn;
	}

	public static T[] FindComponentsInGameObject<T>(string goName)
	{
		GameObject go = GameObject.Find(goName);
		T[] toReturn = null;

		if (go != null)
		{
			toReturn = go.transform.GetComponentsInChildren<T>();
		}

		return toReturn;
	}

	public static T[] FindComponentsInChildren<T>(Transform t)
	{
		T[] toReturn = FindComponentsInChildrenAndParent<T>(t);
		if (toReturn != null)
		{
			// GetComponentsInChildren also returns components on t itself. This removes entries
			// equal to t's own GetComponent result, so only one such component on t is filtered
			// out.
			T baseComponent = t.GetComponent<T>();
			
			if (baseComponent != null)
			{
				List<T> dest = new List<T>();
				for (int i = 0; i < toReturn.Length; ++i)
				{
					if (!toReturn[i].Equals(baseComponent))
					{
						dest.Add(toReturn[i]);
					}
				}

				toReturn = dest.ToArray();
			}
		}
		
		return toReturn;
	}

	public static T[] FindComponentsInChildren<T>(Transform root, string childName)
	{
		Transform childT = FindChild(root, childName);

		if (childT != null)
		{
			return FindComponentsInChildren<T>(childT);
		}

		return null;
	}
	public static T[] FindComponentsInChildrenAndParent<T>(Transform t)
	{
		return t.GetComponentsInChildren<T>(true);
	}
	

	public static List<T> FindComponentsInGameObjectAsList<T>(string goName)
	{
		List<T> dest = null;
		T[] found = FindComponentsInGameObject<T>(goName);

		if (found != null)
		{
			dest = new List<T>();
			for (int i = 0; i < found.Length; i++)
			{
				dest.Add(found[i]);
			}
		}

		return dest;
	}
}
