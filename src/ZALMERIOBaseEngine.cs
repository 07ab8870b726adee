/*
 * Each frame, Update calls Tick with Time.deltaTime on every DelayRun in a static list. Objects
 * join the list with AddTickObject and leave it with RemoveTickObject.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ZALMERIOEngine
{
    public class ZALMERIOBaseEngine : MonoBehaviour
    {
        public static ZALMERIOBaseEngine instance;
        /// <summary>
        /// The list is static, so if two instances exist, each object is ticked twice per frame.
        /// </summary>
        static List<DelayRun> tickObjects = new List<DelayRun>();

        void Awake()
        {
            instance = this;
        }

        public static void AddTickObject(DelayRun tickObject)
        {
            tickObjects.Add(tickObject);
        }

        public static void RemoveTickObject(DelayRun tickObject)
        {
            tickObjects.Remove(tickObject);
        }

        void Update()
        {
            // The loop iterates over a copy, so Tick may add or remove objects safely. A change
            // takes effect only from the next frame.
            foreach (DelayRun tickObject in tickObjects.ToArray())
            {
                tickObject.Tick(Time.deltaTime);
            }
        }
    }
}
