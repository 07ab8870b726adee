/*
 * A base panel that activates its object on every Show. It runs the overridable _FirstInit only on
 * the first Show.
 */
using UnityEngine;

namespace ZALMERIOEngine.GameFramework.BaseClass
{
    public class Panel : MonoBehaviour
    {
        bool inited;

        protected virtual void _FirstInit()
        {
        }

        public void Show()
        {
            gameObject.SetActive(true);
            if (!inited)
            {
                inited = true;
                _FirstInit();
            }
        }
    }
}
