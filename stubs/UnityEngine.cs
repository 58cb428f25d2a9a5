// Stand-in for the Unity engine: objects, components, the player loop (Awake, Start, Update,
// coroutines), scenes registered by name and PlayerPrefs kept in a text file. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        /// <summary>
        /// Destroy casts to GameObject, so passing a component throws in this stub, and the object
        /// goes at once; Unity also destroys single components and defers destruction to the end of
        /// the frame.
        /// </summary>
        public static void Destroy(Object obj) => Engine.Destroy((GameObject)obj);

        public static void DontDestroyOnLoad(Object obj) => (obj as GameObject ?? ((Component)obj).gameObject).kept = true;

        public static implicit operator bool(Object obj) => !ReferenceEquals(obj, null) && !obj.destroyed;
        public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && !this;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, kept;
        public readonly Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { name = name, gameObject = this };
            components.Add(c);
            if (c is MonoBehaviour b) Engine.Added(b);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public void SetActive(bool value)
        {
            active = value;
            if (value) Engine.Wake(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
    }

    public class Transform : Component
    {
        /// <summary>
        /// Here position is a plain field unrelated to the parent; in Unity it is world space, so a
        /// child moves with its parent.
        /// </summary>
        public Vector3 position;
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent
        {
            get => parentTransform;
            set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        /// <summary>
        /// Coroutines here stop only when their owner is destroyed, and StartCoroutine returns
        /// nothing; Unity also stops them when the object is deactivated and returns a Coroutine.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Engine.Step(new Engine.Routine { owner = this, body = routine });
    }

    /// <summary>The player: scenes by name, the objects alive and the frames.</summary>
    public static class Engine
    {
        internal class Routine { public MonoBehaviour owner; public IEnumerator body; public float until; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static List<MonoBehaviour> building;
        static float time;

        /// <summary>The scene last loaded single.</summary>
        public static string scene { get; private set; }
        public static IEnumerable<GameObject> Objects => objects.ToList();

        public static void RegisterScene(string name, Action build) => scenes[name] = build;
        public static GameObject Find(string name) => objects.FirstOrDefault(o => o.name == name);

        /// <summary>Queues a load: a single one destroys every object not kept by DontDestroyOnLoad;
        /// an async one climbs over four frames, the others are done at the end of this frame.</summary>
        public static AsyncOperation LoadScene(string name, bool additive = false, bool async = false)
        {
            var load = new AsyncOperation { sceneName = name, additive = additive, progress = async ? 0f : 1f };
            loads.Add(load);
            return load;
        }

        public static void Reset()
        {
            foreach (GameObject go in Objects) Destroy(go);
            routines.Clear();
            loads.Clear();
            Time.timeScale = 1f;
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds * 30); i++) Frame();
        }

        public static void Frame()
        {
            List<MonoBehaviour> live = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour b in live.Where(b => b && b.awoken && !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (MonoBehaviour b in live.Where(b => b.started && b && b.gameObject.activeInHierarchy)) Call(b, "Update");
            time += Time.timeScale / 30f;
            foreach (Routine r in routines.ToList())
            {
                routines.Remove(r);
                if (!r.owner) continue;
                if (r.body.Current is WaitForSeconds ? time < r.until : r.body.Current is AsyncOperation op && !op.isDone) routines.Add(r);
                else Step(r);
            }
            foreach (AsyncOperation load in loads.ToList())
            {
                load.progress = Math.Min(1f, load.progress + 0.25f);
                if (load.progress < 1f) continue;
                loads.Remove(load);
                Load(load.sceneName, load.additive);
                load.isDone = true;
            }
        }

        static void Load(string name, bool additive)
        {
            if (!scenes.ContainsKey(name)) throw new ArgumentException("Scene '" + name + "' is not registered");
            if (!additive)
            {
                foreach (GameObject go in Objects.Where(o => !Root(o).kept)) Destroy(go);
                scene = name;
            }
            Debug.Log("Scene " + name + " loaded");
            building = new List<MonoBehaviour>();
            scenes[name]();
            List<MonoBehaviour> built = building;
            building = null;
            foreach (MonoBehaviour b in built) Awake(b);
        }

        static GameObject Root(GameObject go) => go.transform.parent ? Root(go.transform.parent.gameObject) : go;

        internal static void Added(MonoBehaviour b)
        {
            if (building != null) building.Add(b);
            else Awake(b);
        }

        internal static void Wake(GameObject go)
        {
            if (building != null) return;
            foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>()) Awake(b);
            foreach (Transform child in go.transform.children.ToList()) Wake(child.gameObject);
        }

        static void Awake(MonoBehaviour b)
        {
            if (!b || b.awoken || !b.gameObject.activeInHierarchy) return;
            b.awoken = true;
            Call(b, "Awake");
        }

        internal static void Destroy(GameObject go)
        {
            if (!go) return;
            go.destroyed = true;
            objects.Remove(go);
            foreach (Component c in go.components) c.destroyed = true;
            foreach (Transform child in go.transform.children.ToList()) Destroy(child.gameObject);
        }

        /// <summary>
        /// Only Awake, Start and Update are ever called in this stub; OnEnable, OnDisable,
        /// OnDestroy and the other messages Unity sends never run.
        /// </summary>
        static void Call(MonoBehaviour b, string name)
        {
            var key = (b.GetType(), name);
            if (!methods.TryGetValue(key, out MethodInfo method))
                methods[key] = method = key.Item1.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            // A Start that returns IEnumerator only creates its iterator here, so none of its body
            // runs; Unity runs such a Start as a coroutine.
            method?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        internal static void Step(Routine r)
        {
            if (!r.body.MoveNext()) return;
            if (r.body.Current is WaitForSeconds wait) r.until = time + wait.seconds;
            routines.Add(r);
        }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public override string ToString() => $"({x}, {y})";
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public override string ToString() => $"({x}, {y}, {z})";
    }

    public static class Mathf
    {
        public static int RoundToInt(float f) => (int)Math.Round(f);
        public static float Round(float f) => (float)Math.Round(f);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Time
    {
        public static float timeScale = 1f;
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation
    {
        internal string sceneName;
        internal bool additive;
        public float progress;
        public bool isDone;
    }

    public static class Application
    {
        public static AsyncOperation LoadLevelAdditiveAsync(string name) => Engine.LoadScene(name, true, true);
    }

    public class SpriteRenderer : Component
    {
        public int sortingOrder;
    }

    public class Sprite : Object { }

    public class AudioSource : Component
    {
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
            Debug.Log("Music " + name + " plays");
        }

        public void Stop()
        {
            isPlaying = false;
            Debug.Log("Music " + name + " is silent");
        }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    /// <summary>Kept in PlayerPrefs.txt in the folder the program runs in.</summary>
    public static class PlayerPrefs
    {
        /// <summary>
        /// Every SetString rewrites the whole file at once and only strings are kept; Unity's
        /// PlayerPrefs also stores ints and floats and writes to disk on Save or on quit.
        /// </summary>
        const string FileName = "PlayerPrefs.txt";
        static Dictionary<string, string> prefs;

        static Dictionary<string, string> Prefs => prefs ??= File.Exists(FileName)
            ? File.ReadAllLines(FileName).Select(l => l.Split('\t', 2)).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        public static bool HasKey(string key) => Prefs.ContainsKey(key);
        public static string GetString(string key, string defaultValue = "") => Prefs.TryGetValue(key, out string value) ? value : defaultValue;

        public static void SetString(string key, string value)
        {
            Prefs[key] = value;
            File.WriteAllLines(FileName, Prefs.Select(p => p.Key + "\t" + p.Value));
        }

        public static void DeleteAll()
        {
            Prefs.Clear();
            File.Delete(FileName);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Button : Component
    {
        public bool interactable = true;
    }

    public class Image : Component { }

    public class ScrollRect : Component
    {
        public float verticalNormalizedPosition, horizontalNormalizedPosition;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene { }
}
