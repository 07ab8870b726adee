// Stand-in for the Unity engine: the members the scripts call, and the player loop that the host runs
// frame by frame (Application.RunFrame). Scenes and prefabs are built by the host (example/, tests/).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Unity gives a clone its own copies of serialized lists, copies private [SerializeField]
        /// fields and calls Awake only on active objects. Here only public fields are copied, so a
        /// List field is the same list in both, and Awake runs on every copied behaviour, active or
        /// not.
        /// </summary>
        public static Object Instantiate(Object original, Transform parent = null)
        {
            GameObject src = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<object, object> map = new Dictionary<object, object>();
            GameObject copy = GameObject.CopyTree(src, parent, map);
            foreach (KeyValuePair<object, object> pair in map)
            {
                if (!(pair.Key is MonoBehaviour)) continue;
                foreach (FieldInfo f in pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    object v = f.GetValue(pair.Key);
                    if (v is Delegate) continue;
                    if (v is Array)
                    {
                        Array a = (Array)((Array)v).Clone();
                        for (int i = 0; i < a.Length; i++) a.SetValue(Map(map, a.GetValue(i)), i);
                        v = a;
                    }
                    f.SetValue(pair.Value, Map(map, v));
                }
            }
            foreach (object c in map.Values)
            {
                if (c is MonoBehaviour) ((MonoBehaviour)c).Call("Awake");
            }
            if (copy.activeInHierarchy) GameObject.Notify(copy, "OnEnable", true);
            return original is GameObject ? copy : (Object)map[original];
        }

        static object Map(Dictionary<object, object> map, object v)
        {
            return v != null && map.ContainsKey(v) ? map[v] : v;
        }

        /// <summary>
        /// Unity destroys only a passed component, and only at the end of the frame; here the whole
        /// GameObject is detached at once and OnDestroy is never called.
        /// </summary>
        public static void Destroy(Object obj)
        {
            GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
            if (go.activeInHierarchy) GameObject.Notify(go, "OnDisable", true);
            go.transform.parent = null;
            GameObject.roots.Remove(go);
        }

        public static T FindObjectOfType<T>() where T : Component
        {
            T[] all = FindObjectsOfType<T>();
            return all.Length > 0 ? all[0] : null;
        }

        public static T[] FindObjectsOfType<T>() where T : Component
        {
            List<T> found = new List<T>();
            foreach (GameObject root in GameObject.roots.ToArray())
            {
                found.AddRange(root.GetComponentsInChildren<T>());
            }
            return found.ToArray();
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> roots = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        public Transform transform;
        bool active = true;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform();
            transform.go = this;
            roots.Add(this);
        }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null ? roots.Contains(this) : transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            bool before = activeInHierarchy;
            active = value;
            if (before != activeInHierarchy) Notify(this, value ? "OnEnable" : "OnDisable", true);
        }

        internal static void Notify(GameObject go, string message, bool root)
        {
            if (!root && !go.active) return;
            foreach (Component c in go.components.ToArray()) ((MonoBehaviour)c).Call(message);
            foreach (Transform child in go.transform.children.ToArray()) Notify(child.gameObject, message, false);
        }

        internal static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(src.name);
            copy.active = src.active;
            if (parent != null) copy.transform.parent = parent;
            copy.transform.localPosition = src.transform.localPosition;
            copy.transform.localScale = src.transform.localScale;
            map[src] = copy;
            map[src.transform] = copy.transform;
            foreach (Component c in src.components)
            {
                Component n = (Component)Activator.CreateInstance(c.GetType());
                n.go = copy;
                n.name = copy.name;
                copy.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in src.transform.children) CopyTree(child.gameObject, copy.transform, map);
            return copy;
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component c in components) if (c is T) return c as T;
            return null;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            MonoBehaviour c = (MonoBehaviour)Activator.CreateInstance(type);
            c.go = this;
            c.name = name;
            components.Add(c);
            // Awake runs here even on an inactive GameObject; Unity waits until the object is
            // first activated.
            c.Call("Awake");
            if (activeInHierarchy) c.Call("OnEnable");
            return c;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : class
        {
            List<T> found = new List<T>();
            if (!includeInactive && !active) return found.ToArray();
            foreach (Component c in components) if (c is T) found.Add(c as T);
            foreach (Transform child in transform.children) found.AddRange(child.gameObject.GetComponentsInChildren<T>(includeInactive));
            return found.ToArray();
        }

        public void SendMessage(string message)
        {
            foreach (Component c in components.ToArray()) ((MonoBehaviour)c).Call(message);
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject { get { return go; } }
        public virtual Transform transform { get { return go.transform; } }
        public T GetComponent<T>() where T : class { return go.GetComponent<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : class { return go.GetComponentsInChildren<T>(includeInactive); }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        bool started;
        List<IEnumerator> routines = new List<IEnumerator>();

        internal void Call(string message)
        {
            for (Type t = GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m == null) continue;
                try { m.Invoke(this, null); }
                catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
                return;
            }
        }

        /// <summary>
        /// Unity returns a Coroutine and honours yields such as WaitForSeconds; here nothing is
        /// returned and each routine resumes once per RunFrame whatever it yields.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (Step(routine)) routines.Add(routine);
        }

        static bool Step(IEnumerator routine)
        {
            try { return routine.MoveNext(); }
            catch (Exception e) { Debug.LogError(e); return false; }
        }

        internal void Frame()
        {
            IEnumerator[] running = routines.ToArray();
            if (!started)
            {
                started = true;
                Call("Start");
            }
            Call("Update");
            foreach (IEnumerator r in running)
            {
                if (!Step(r)) routines.Remove(r);
            }
        }
    }

    public class Transform : Component
    {
        Transform _parent;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public override Transform transform { get { return this; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public Transform parent
        {
            get { return _parent; }
            set
            {
                if (_parent != null) _parent.children.Remove(this);
                else GameObject.roots.Remove(go);
                _parent = value;
                if (value != null) value.children.Add(this);
            }
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 down { get { return new Vector3(0, -1, 0); } }
        public static Vector3 operator *(float d, Vector3 v) { return new Vector3(v.x * d, v.y * d, v.z * d); }
    }

    public struct Vector4
    {
        public float x, y, z, w;
        public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;
        public void Stop() { isPlaying = false; }
    }

    public class UnityException : Exception
    {
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine(message); }
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        static string root = Environment.GetEnvironmentVariable("GAME_DATA") ?? Path.Combine(AppContext.BaseDirectory, "data");
        public static string persistentDataPath = Path.Combine(root, "persistent");
        public static string temporaryCachePath = Path.Combine(root, "cache");
        internal static string prefsPath = Path.Combine(root, "prefs.json");
        /// <summary>
        /// A settable field that defaults to a LAN connection; in Unity it is a read-only property
        /// that reports the device.
        /// </summary>
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        /// <summary>
        /// Only prints the URL to standard output; Unity opens it.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }

        /// <summary>One frame of the player loop: Start, Update and coroutines of every active behaviour.</summary>
        public static void RunFrame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            foreach (MonoBehaviour b in Object.FindObjectsOfType<MonoBehaviour>())
            {
                if (b.gameObject.activeInHierarchy) b.Frame();
            }
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> prefs;

        static Dictionary<string, string> Prefs()
        {
            if (prefs == null) prefs = File.Exists(Application.prefsPath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(Application.prefsPath)) : new Dictionary<string, string>();
            return prefs;
        }

        public static string GetString(string key)
        {
            string value;
            return Prefs().TryGetValue(key, out value) ? value : "";
        }

        public static void SetString(string key, string value)
        {
            // Each call writes the file at once; Unity keeps changes in memory until Save or quit.
            Prefs()[key] = value;
            Directory.CreateDirectory(Path.GetDirectoryName(Application.prefsPath));
            File.WriteAllText(Application.prefsPath, JsonSerializer.Serialize(prefs));
        }

        public static void DeleteAll()
        {
            prefs = new Dictionary<string, string>();
            File.Delete(Application.prefsPath);
        }
    }

    public static class Caching
    {
        /// <summary>
        /// Deletes nothing and always reports success, unlike Unity, which clears the asset bundle
        /// cache.
        /// </summary>
        public static bool CleanCache() { return true; }
    }

    /// <summary>A GET done at once: text, error and isDone are set when the constructor returns.</summary>
    public class WWW : IDisposable
    {
        public string text = "";
        public string error;
        public bool isDone = true;

        public WWW(string url)
        {
            try
            {
                using (HttpClient client = new HttpClient()) text = client.GetStringAsync(url).Result;
            }
            catch (Exception e) { error = e.GetBaseException().Message; }
        }

        public void Dispose() { }
    }

    public static class Resources
    {
        static Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>The host puts a prefab (kept out of the scene), or a text that replaces a file, at a path.</summary>
        public static void Add(string path, Object asset)
        {
            assets[path] = asset;
            GameObject.roots.Remove(asset as GameObject);
        }

        public static Object Load(string path)
        {
            if (assets.ContainsKey(path)) return assets[path];
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string[] files = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*") : new string[0];
            if (files.Length == 0) return null;
            TextAsset asset = new TextAsset();
            asset.text = File.ReadAllText(files[0]);
            return asset;
        }
    }

    public static class JsonUtility
    {
        static JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, options); }
        public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), options); }
    }
}
