// Stand-in for the Unity engine (UnityEngine), which is not on this machine: only the members this
// project calls, with the engine's semantics for objects, components, their messages (Awake,
// OnEnable, Start, Update), frames and coroutines. EngineLoop is the host's side: it runs a frame.
using System;
using System.Buffers.Binary;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        /// <summary>
        /// True for any non-null reference in this stub; Unity's also turns false once the object
        /// is destroyed.
        /// </summary>
        public static implicit operator bool(Object obj) { return obj != null; }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        public GameObject gameObject { get { return this; } }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (value == activeSelf)
                return;
            bool wasActive = activeInHierarchy;
            activeSelf = value;
            if (!wasActive && activeInHierarchy)
                EngineLoop.Wake(this);
            else if (wasActive && !value)
                EngineLoop.Sleep();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this, name = name };
            components.Add(component);
            if (component is Behaviour behaviour)
            {
                EngineLoop.all.Add(behaviour);
                EngineLoop.Enable(behaviour);
            }
            return component;
        }

        public T GetComponent<T>() where T : class { return transform.GetComponent<T>(); }

        public T GetComponentInChildren<T>(bool includeInactive = false) where T : class
        {
            return transform.GetComponentInChildren<T>(includeInactive);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() where T : class
        {
            foreach (Component c in gameObject.components)
                if (c is T found)
                    return found;
            return null;
        }

        public T GetComponentInChildren<T>(bool includeInactive = false) where T : class
        {
            T[] found = GetComponentsInChildren<T>(includeInactive);
            return found.Length > 0 ? found[0] : null;
        }

        /// <summary>Depth first, the object asked included; inactive objects are skipped unless asked.</summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : class
        {
            List<T> found = new List<T>();
            Collect(transform, includeInactive, found);
            return found.ToArray();
        }

        private static void Collect<T>(Transform t, bool includeInactive, List<T> found) where T : class
        {
            if (!includeInactive && !t.gameObject.activeInHierarchy)
                return;
            foreach (Component c in t.gameObject.components)
                if (c is T match)
                    found.Add(match);
            foreach (Transform child in t.children)
                Collect(child, includeInactive, found);
        }

        public T GetComponentInParent<T>() where T : class
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.GetComponent<T>();
                if (found != null)
                    return found;
            }
            return null;
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;

        public Vector3 localPosition { get; set; }

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                // Reparenting sends no Awake, OnEnable or OnDisable in this stub, unlike Unity,
                // where moving under a parent of different activity wakes or disables the object's
                // behaviours.
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;
        internal bool awoken, live, started;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                isEnabled = value;
                // Disabling only marks the behaviour not live in this stub; Unity also calls
                // OnDisable.
                if (value)
                    EngineLoop.Enable(this);
                else
                    live = false;
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs the routine to its first yield now; an inactive object starts nothing.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            // An inactive object silently starts nothing in this stub; Unity also logs an error.
            if (gameObject.activeInHierarchy)
                EngineLoop.Step(new EngineLoop.Routine { owner = this, body = routine });
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame { }

    /// <summary>The host's part of the engine: it loads a scene anew and runs frames.</summary>
    public static class EngineLoop
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float since;
            public int frame;
        }

        internal static readonly List<Behaviour> all = new List<Behaviour>();
        private static readonly List<Routine> routines = new List<Routine>();
        private static int frame;

        /// <summary>Forgets the objects of the scene before, as loading a scene does.</summary>
        public static void Clear()
        {
            all.Clear();
            routines.Clear();
        }

        public static void Frame(float deltaTime)
        {
            frame++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            foreach (Behaviour b in all.ToArray())
                if (b.live && !b.started)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            foreach (Behaviour b in all.ToArray())
                if (b.live && b.started)
                    Send(b, "Update");
            foreach (Routine r in routines.ToArray())
            {
                bool ready = r.body.Current is WaitForSeconds wait
                    ? Time.time >= r.since + wait.seconds - 0.0001f
                    : r.body.Current is WaitForEndOfFrame || frame > r.frame;
                if (ready && routines.Remove(r))
                    Step(r);
            }
        }

        internal static void Step(Routine r)
        {
            if (!r.body.MoveNext())
                return;
            r.since = Time.time;
            r.frame = frame;
            routines.Add(r);
        }

        internal static void Wake(GameObject go)
        {
            foreach (Behaviour b in go.transform.GetComponentsInChildren<Behaviour>(true))
                Enable(b);
        }

        /// <summary>
        /// Deactivation only marks behaviours not live in this stub and sends no OnDisable, unlike
        /// Unity.
        /// </summary>
        internal static void Sleep()
        {
            foreach (Behaviour b in all)
                if (!b.gameObject.activeInHierarchy)
                    b.live = false;
            routines.RemoveAll(r => !r.owner.gameObject.activeInHierarchy);
        }

        internal static void Enable(Behaviour b)
        {
            if (!b.gameObject.activeInHierarchy)
                return;
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            if (b.enabled && !b.live && b.gameObject.activeInHierarchy)
            {
                b.live = true;
                Send(b, "OnEnable");
            }
        }

        /// <summary>Calls the message by name on the most derived type that declares it, private included.</summary>
        private static void Send(Behaviour b, string message)
        {
            for (Type t = b.GetType(); t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m != null)
                {
                    m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);
                    return;
                }
            }
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        /// <summary>The upper bound is excluded.</summary>
        public static int Range(int min, int max) { return random.Next(min, max); }
    }

    public static class Mathf
    {
        public static int RoundToInt(float f) { return (int)Math.Round(f); }
        public static float Min(float a, float b) { return Math.Min(a, b); }
        /// <summary>
        /// Matches Unity for t ≥ 0, but for negative t the % remainder goes negative, so
        /// PingPong(-0.5, 1) gives -0.5 here, where Unity gives 0.5.
        /// </summary>
        public static float PingPong(float t, float length) { return length - Math.Abs(t % (2 * length) - length); }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1.0f) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color white { get { return new Color(1, 1, 1); } }
        public static Color black { get { return new Color(0, 0, 0); } }
        public static Color green { get { return new Color(0, 1, 0); } }
        public static Color red { get { return new Color(1, 0, 0); } }
        public static Color blue { get { return new Color(0, 0, 1); } }

        public static Color Lerp(Color a, Color b, float t)
        {
            t = Math.Clamp(t, 0, 1);
            return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
        }
    }

    public class Texture2D : Object
    {
        public int width { get; }
        public int height { get; }

        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            return new Sprite { texture = texture, name = texture.name };
        }
    }

    public class TextAsset : Object
    {
        public string text { get; }

        public TextAsset(string text) { this.text = text; }
    }

    /// <summary>Loads from the Resources folder beside the program: a .json as text, a .png's size.</summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (typeof(T) == typeof(TextAsset) && File.Exists(file + ".json"))
                return new TextAsset(File.ReadAllText(file + ".json")) { name = path } as T;
            if (typeof(T) == typeof(Texture2D) && File.Exists(file + ".png"))
            {
                byte[] png = File.ReadAllBytes(file + ".png");
                return new Texture2D(BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(16)), BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(20))) { name = path } as T;
            }
            return null;
        }
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
        }
    }

    public class AudioClip : Object { }

    /// <summary>The sound device: a clip played is printed by its name.</summary>
    public class AudioSource : Behaviour
    {
        /// <summary>
        /// Prints the clip's name instead of playing sound, as Unity does.
        /// </summary>
        public void PlayOneShot(AudioClip clip) { Console.WriteLine("sound: " + clip.name); }
    }
}
