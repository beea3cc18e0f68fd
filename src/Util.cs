using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Look-ups in the object hierarchy, inactive objects included.
/// </summary>
public static class Util
{
    /// <summary>
    /// The first object named name below root (root itself excluded), depth first; null if none.
    /// </summary>
    public static GameObject FindByName(this GameObject root, string name)
    {
        foreach (Transform child in root.transform)
        {
            if (child.name == name)
            {
                return child.gameObject;
            }
            GameObject found = FindByName(child.gameObject, name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    public static T FindByName<T>(this GameObject root, string name) where T : Component
    {
        GameObject found = FindByName(root, name);
        return found == null ? null : found.GetComponent<T>();
    }

    public static GameObject FindName(GameObject root, string name)
    {
        return FindByName(root, name);
    }

    /// <summary>
    /// Every object named name below root.
    /// </summary>
    public static GameObject[] FindNames(GameObject root, string name)
    {
        var found = new List<GameObject>();
        HierarchyTraversal(root.transform, t =>
        {
            if (t != root.transform && t.name == name)
            {
                found.Add(t.gameObject);
            }
        });
        return found.ToArray();
    }

    /// <summary>
    /// An object named name under NGUI's "UI Root".
    /// </summary>
    public static GameObject UIFindName(string name)
    {
        GameObject uiRoot = GameObject.Find("UI Root");
        return uiRoot == null ? null : FindByName(uiRoot, name);
    }

    /// <summary>
    /// Calls action on root and on every object below it, parents first.
    /// </summary>
    public static void HierarchyTraversal(Transform root, Action<Transform> action)
    {
        action(root);
        foreach (Transform child in root)
        {
            HierarchyTraversal(child, action);
        }
    }

    /// <summary>
    /// The id a button carries after the last ':' of its object's name ("Button:3" gives "3").
    /// </summary>
    public static string GetStringId(this Component button)
    {
        string name = button.gameObject.name;
        return name.Substring(name.LastIndexOf(':') + 1);
    }

    public static int GetId(this Component button)
    {
        return int.Parse(GetStringId(button));
    }
}
