using UnityEngine;

public class Pool
{
    /// <summary>
    /// Puts a copy of the prefab at the path under parent.
    /// </summary>
    public static GameObject Get(string path, GameObject parent)
    {
        return NGUITools.AddChild(parent, (GameObject)Resources.Load(path));
    }

    /// <summary>
    /// The component on a GameObject, or on a component's GameObject; added when missing.
    /// </summary>
    public static T GetComponent<T>(Object obj) where T : Component
    {
        GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
        T component = go.GetComponent<T>();
        return component != null ? component : go.AddComponent<T>();
    }
}
