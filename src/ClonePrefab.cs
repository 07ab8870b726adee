using UnityEngine;
using ZALMERIOEngine.GameFramework.BaseClass;

public class ClonePrefab : MonoBehaviour
{
    public GameObject prefab;
    UIViewBase _instance;

    /// <summary>
    /// The one copy of the prefab under this object, made on first use.
    /// </summary>
    public UIViewBase instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = NGUITools.AddChild(gameObject, prefab).GetComponent<UIViewBase>();
            }
            return _instance;
        }
    }
}
