// Stand-in for Unity 4's UnityEngine, not the engine: objects, components and a plain frame loop
// that the host program drives with a fixed time step. Only what src/ and the start program use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public static bool operator ==(Object a, Object b) { return IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return this == other as Object; }
        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>
        /// Copies a GameObject with its children and components into the scene. References that
        /// point inside the copied hierarchy are pointed at the copies, as in Unity.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            // Only a GameObject can be copied here: any other Object fails this cast with
            // InvalidCastException. Unity's Instantiate also copies a component together with its
            // GameObject.
            GameObject copy = ((GameObject)original).Copy(map);
            copy.name += "(Clone)";
            // The rotation argument is ignored and the copy keeps the original's eulerAngles;
            // Unity gives the copy the passed rotation.
            copy.transform.position = position;
            foreach (Object o in map.Values)
            {
                // Only fields of MonoBehaviour scripts that hold a single Object are repointed.
                // Unity also repoints references in built-in components and in serialized arrays
                // and lists.
                for (Type t = o.GetType(); o is MonoBehaviour && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        Object value = f.GetValue(o) as Object;
                        if ((object)value != null && map.ContainsKey(value))
                            f.SetValue(o, map[value]);
                    }
                }
            }
            return copy;
        }

        public static void Destroy(Object obj, float t = 0f)
        {
            Engine.destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).kept = true;
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; private set; }
        public Transform transform { get; private set; }
        internal List<Component> components = new List<Component>();
        internal bool kept;

        /// <summary>
        /// Creates the object in the current scene; Engine.Prefab makes a template outside it.
        /// </summary>
        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            activeSelf = true;
            transform = new Transform();
            transform.gameObject = this;
            if (inScene)
                Engine.objects.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && ((object)transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// No OnEnable or OnDisable is sent; Unity calls them when the active state changes.
        /// </summary>
        public void SetActive(bool value) { activeSelf = value; }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component c in components)
                if (c is T)
                    return (T)c;
            return null;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            GameObject[] all = FindGameObjectsWithTag(tag);
            return all.Length > 0 ? all[0] : null;
        }

        /// <summary>
        /// Any tag string is accepted and an unknown one just matches nothing, unlike Unity, which
        /// throws for a tag that is not defined.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.objects.FindAll(o => o.tag == tag && o.activeInHierarchy).ToArray();
        }

        public static GameObject Find(string name)
        {
            return Engine.objects.Find(o => o.name == name && o.activeInHierarchy);
        }

        internal GameObject Copy(Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            map[this] = copy;
            map[transform] = copy.transform;
            foreach (Component c in components)
            {
                Component cc = c.Clone();
                cc.gameObject = copy;
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in transform.children)
                child.gameObject.Copy(map).transform.parent = copy.transform;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localScale = transform.localScale;
            copy.transform.eulerAngles = transform.eulerAngles;
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }

        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

        internal Component Clone()
        {
            // MemberwiseClone copies every field, private ones included, and shares lists and
            // arrays with the original. Unity's Instantiate copies only serialized fields and
            // builds new collections.
            Component c = (Component)MemberwiseClone();
            MonoBehaviour m = c as MonoBehaviour;
            if (m != null)
                m.awoken = m.started = false;
            return c;
        }
    }

    /// <summary>
    /// Position is kept local to the parent; the parent's scale and rotation are not applied.
    /// </summary>
    public class Transform : Component
    {
        Transform _parent;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
        public Vector3 eulerAngles;

        public Vector3 position
        {
            get { return (object)_parent == null ? localPosition : _parent.position + localPosition; }
            set { localPosition = (object)_parent == null ? value : value - _parent.position; }
        }

        /// <summary>
        /// Keeps the world position, as Unity does.
        /// </summary>
        public Transform parent
        {
            get { return _parent; }
            set
            {
                Vector3 p = position;
                if ((object)_parent != null)
                    _parent.children.Remove(this);
                _parent = value;
                if ((object)value != null)
                    value.children.Add(this);
                position = p;
            }
        }

        /// <summary>
        /// The cameras here are never rotated, so a move relative to one is a move in world space.
        /// </summary>
        public void Translate(Vector3 translation, Transform relativeTo) { position += translation; }

        public void Rotate(Vector3 eulers) { eulerAngles += eulers; }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;
        static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        public static void print(object message) { Debug.Log(message); }

        public void StartCoroutine(string methodName)
        {
            StartCoroutine((IEnumerator)Method(methodName).Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null));
        }

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Routine r = new Engine.Routine { owner = this, routine = routine };
            if (r.Step())
                Engine.routines.Add(r);
        }

        MethodInfo Method(string methodName)
        {
            string key = GetType().FullName + "." + methodName;
            if (!methods.ContainsKey(key))
                methods[key] = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return methods[key];
        }

        /// <summary>
        /// Calls a message such as Update, private or public, if this script has it.
        /// </summary>
        internal void Send(string message)
        {
            MethodInfo m = Method(message);
            if (m != null && m.GetParameters().Length == 0)
                m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The required type is ignored and AddComponent adds nothing extra, unlike Unity, which
        /// adds the required component.
        /// </summary>
        public RequireComponent(Type requiredComponent) { }
    }

    /// <summary>
    /// The engine's part, for the host: scenes, the frame loop, templates and taps.
    /// </summary>
    public static class Engine
    {
        public static float timeStep = 1f / 30f;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Routine> routines = new List<Routine>();
        internal static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        static Dictionary<int, KeyValuePair<string, Action>> scenes = new Dictionary<int, KeyValuePair<string, Action>>();
        static int frame;
        internal static int pendingScene = -1;

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            float wakeAt;
            int yieldFrame;

            public bool Due { get { return frame > yieldFrame && Time.time >= wakeAt; } }

            /// <summary>
            /// Runs to the next yield; false when the routine has ended.
            /// </summary>
            public bool Step()
            {
                if (!routine.MoveNext())
                    return false;
                WaitForSeconds wait = routine.Current as WaitForSeconds;
                wakeAt = wait != null ? Time.time + wait.seconds : 0f;
                yieldFrame = frame;
                return true;
            }
        }

        public static void AddScene(int index, string name, Action build)
        {
            scenes[index] = new KeyValuePair<string, Action>(name, build);
        }

        internal static int SceneIndex(string name)
        {
            foreach (KeyValuePair<int, KeyValuePair<string, Action>> s in scenes)
                if (s.Value.Key == name)
                    return s.Key;
            throw new ArgumentException("No scene named " + name);
        }

        /// <summary>
        /// Empties the scene and sets the clock to 0.
        /// </summary>
        public static void Reset()
        {
            objects.Clear();
            routines.Clear();
            destroys.Clear();
            pendingScene = -1;
            frame = 0;
            Time.time = 0f;
            Input.tap = null;
        }

        /// <summary>
        /// Starts the game at scene 0.
        /// </summary>
        public static void Start()
        {
            Reset();
            LoadScene(0);
        }

        /// <summary>
        /// A template: copied by Instantiate, never updated itself.
        /// </summary>
        public static GameObject Prefab(string name) { return new GameObject(name, false); }

        /// <summary>
        /// A touch (and mouse press) at a screen point, y up, for the next frame.
        /// </summary>
        public static void Tap(Vector2 screenPoint) { Input.tap = screenPoint; }

        public static void Run(float seconds)
        {
            for (int n = (int)Math.Round(seconds / timeStep); n > 0; n--)
                Frame();
        }

        public static void Frame()
        {
            frame++;
            Time.deltaTime = timeStep;
            Time.time += timeStep;
            Time.timeSinceLevelLoad += timeStep;
            GameObject[] now = objects.ToArray();
            // Awake waits for the first frame after the object is made and runs in the same pass
            // as Start. Unity calls Awake as soon as the object is created or instantiated.
            Send(now, "Awake", b => !b.awoken, b => b.awoken = true);
            Send(now, "Start", b => !b.started, b => b.started = true);
            Send(now, "Update", b => b.started, null);
            foreach (Routine r in routines.ToArray())
            {
                if (!r.owner)
                    routines.Remove(r);
                else if (r.Due && !r.Step())
                    routines.Remove(r);
            }
            // OnGUI gets one call per frame here; Unity calls it once for each GUI event, layout
            // passes included.
            Send(now, "OnGUI", b => b.started, null);
            Input.tap = null;
            foreach (KeyValuePair<Object, float> d in destroys.ToArray())
            {
                if (d.Value <= Time.time)
                {
                    destroys.Remove(d);
                    DestroyNow(d.Key);
                }
            }
            if (pendingScene >= 0)
                LoadScene(pendingScene);
        }

        static void Send(GameObject[] now, string message, Func<MonoBehaviour, bool> when, Action<MonoBehaviour> mark)
        {
            foreach (GameObject go in now)
            {
                foreach (Component c in go.components.ToArray())
                {
                    MonoBehaviour b = c as MonoBehaviour;
                    if (b && go.activeInHierarchy && when(b))
                    {
                        if (mark != null)
                            mark(b);
                        b.Send(message);
                    }
                }
            }
        }

        static void DestroyNow(Object obj)
        {
            if (!obj)
                return;
            // Neither OnDestroy nor OnDisable is sent. A destroyed component stays in its
            // GameObject's list, so GetComponent still returns it, though it tests as null; Unity
            // removes it and calls OnDestroy.
            obj.destroyed = true;
            GameObject go = obj as GameObject;
            if ((object)go == null)
                return;
            objects.Remove(go);
            go.transform.destroyed = true;
            foreach (Component c in go.components)
                c.destroyed = true;
            foreach (Transform child in go.transform.children.ToArray())
                DestroyNow(child.gameObject);
        }

        /// <summary>
        /// Destroys what DontDestroyOnLoad did not keep, then builds the scene.
        /// </summary>
        static void LoadScene(int index)
        {
            pendingScene = -1;
            foreach (GameObject go in objects.ToArray())
            {
                bool kept = false;
                for (Transform t = go.transform; (object)t != null; t = t.parent)
                    kept |= t.gameObject.kept;
                if (!kept)
                    DestroyNow(go);
            }
            Application.loadedLevel = index;
            Time.timeSinceLevelLoad = 0f;
            scenes[index].Value();
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
    }

    public enum RuntimePlatform { OSXPlayer, WindowsPlayer, Android }

    public static class Application
    {
        /// <summary>
        /// The folder that holds the shipped Resources/.
        /// </summary>
        public static string dataPath = AppContext.BaseDirectory.TrimEnd('/', '\\');
        /// <summary>
        /// A fixed value that never changes, while Unity reports the platform the game runs on.
        /// </summary>
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static int loadedLevel { get; internal set; }

        /// <summary>
        /// Takes effect at the end of the frame.
        /// </summary>
        public static void LoadLevel(int index) { Engine.pendingScene = index; }

        public static void LoadLevel(string name) { Engine.pendingScene = Engine.SceneIndex(name); }
    }

    public static class Resources
    {
        /// <summary>
        /// Reads Resources/path.xml under Application.dataPath, or for a Sprite finds path.png; null
        /// when there is none.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            bool sprite = systemTypeInstance == typeof(Sprite);
            string file = Path.Combine(Application.dataPath, "Resources", path + (sprite ? ".png" : ".xml"));
            if (!File.Exists(file))
                return null;
            if (sprite)
                return new Sprite { name = Path.GetFileName(path) };
            return new TextAsset { name = Path.GetFileName(path), bytes = File.ReadAllBytes(file) };
        }
    }

    public class TextAsset : Object
    {
        public byte[] bytes;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
    }

    public enum ScreenOrientation { Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight }

    public struct Resolution
    {
        public int width;
        public int height;
    }

    /// <summary>
    /// Set by the host.
    /// </summary>
    public static class Screen
    {
        public static int width = 1136;
        public static int height = 640;
        public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
        public static Resolution currentResolution = new Resolution { width = 1136, height = 640 };
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>
    /// The current frame's tap, set through Engine.Tap, seen as one touch and a mouse press.
    /// </summary>
    public static class Input
    {
        internal static Vector2? tap;

        public static int touchCount { get { return tap.HasValue ? 1 : 0; } }
        public static Vector3 mousePosition { get { return tap.HasValue ? tap.Value : Vector2.zero; } }

        /// <summary>
        /// The index is ignored and the phase is always Began. With no tap, reading the empty
        /// Nullable throws InvalidOperationException; Unity throws only for an index out of range.
        /// </summary>
        public static Touch GetTouch(int index) { return new Touch { position = tap.Value, phase = TouchPhase.Began }; }

        public static bool GetMouseButton(int button) { return tap.HasValue; }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public bool Contains(Vector2 point)
        {
            return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
        }
    }

    public class GUIStyle
    {
        public static GUIStyle none = new GUIStyle();
    }

    public static class GUI
    {
        /// <summary>
        /// True when the frame's tap falls in the rect; GUI y runs down from the top.
        /// </summary>
        public static bool Button(Rect position, Texture image, GUIStyle style)
        {
            // Image and style are ignored and a tap inside counts at once; Unity's button fires
            // when the press is released inside it.
            return Input.tap.HasValue && position.Contains(new Vector2(Input.tap.Value.x, Screen.height - Input.tap.Value.y));
        }
    }

    /// <summary>
    /// An orthographic camera; the one tagged MainCamera is Camera.main.
    /// </summary>
    public class Camera : Component
    {
        public float orthographicSize = 5f;

        public static Camera main
        {
            get
            {
                GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
                return go ? go.GetComponent<Camera>() : null;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unit = 2f * orthographicSize / Screen.height;
            Vector3 c = transform.position;
            return new Vector3(c.x + (position.x - Screen.width / 2f) * unit, c.y + (position.y - Screen.height / 2f) * unit, c.z + position.z);
        }
    }

    // Art, text and sound: these hold their values and draw or play nothing.
    public class Texture : Object { }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public int sortingOrder;
    }

    public class LineRenderer : Component
    {
        Vector3[] positions = new Vector3[2];
        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
    }

    public class GUIText : Component
    {
        public string text;
    }

    public class Animator : Component
    {
        Dictionary<string, float> floats = new Dictionary<string, float>();
        public void SetFloat(string name, float value) { floats[name] = value; }
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        /// <summary>
        /// isPlaying is always false and Play does nothing; in Unity it is true while a clip plays.
        /// </summary>
        public bool isPlaying { get { return false; } }
        public void Play() { }
        public void PlayOneShot(AudioClip clip) { }
    }
}
