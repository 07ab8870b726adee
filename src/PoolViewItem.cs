using System.Collections.Generic;
using UnityEngine;

namespace ZALMERIOEngine.GameFramework.BaseClass
{
    /// <summary>
    /// Pooled copies of one item prefab under this object's UIGrid.
    /// </summary>
    public class PoolViewItem : MonoBehaviour
    {
        public GameObject item;
        List<GameObject> items = new List<GameObject>();
        int shown;

        public void Init()
        {
            items.ForEach(e => e.SetActive(false));
            shown = 0;
        }

        public T Add<T>() where T : Component
        {
            if (shown == items.Count)
            {
                items.Add(NGUITools.AddChild(gameObject, item));
            }
            GameObject go = items[shown];
            go.SetActive(true);
            go.transform.localPosition = shown++ * Vector3.down;
            return Pool.GetComponent<T>(go);
        }

        /// <summary>
        /// Orders the shown copies by their height, top first, and lays them out one cell apart.
        /// </summary>
        public void Reposition(bool immediate)
        {
            List<GameObject> list = items.GetRange(0, shown);
            list.Sort((a, b) => b.transform.localPosition.y.CompareTo(a.transform.localPosition.y));
            for (int i = 0; i < list.Count; i++)
            {
                list[i].transform.localPosition = i * Vector3.down;
            }
        }
    }
}
