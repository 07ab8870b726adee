using System;
using UnityEngine;

namespace ZALMERIOEngine.Managers
{
    public class ModuleManager
    {
        public static ModuleManager instance = new ModuleManager();

        /// <summary>
        /// Clears the current module (a Scene), makes one of the given type the current one, then calls done.
        /// </summary>
        public void GotoModule(Type type, object param, Action done)
        {
            if (Scene.Instance != null)
            {
                Scene.Instance.Clear();
            }
            new GameObject(type.Name).AddComponent(type);
            if (done != null)
            {
                done();
            }
        }
    }
}
