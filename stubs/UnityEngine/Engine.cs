// Plain stand-in for the Unity engine's runtime (not the engine): the frame loop, scene loading,
// input, screen, time and saved preferences. Engine is the stand-in's own host side, not engine
// API: the host registers the build list, sets input, hands over contacts and runs frames.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>The build list: index, scene name and the method that builds its objects.</summary>
        public static readonly List<(string name, Action build)> Scenes = new List<(string, Action)>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static bool building;
        internal static int pendingLevel = -1;
        static float fixedClock;

        /// <summary>Empties the scene and the clock, as on a new run.</summary>
        public static void Reset()
        {
            foreach (var go in objects.ToList()) DestroyNow(go);
            destroyQueue.Clear();
            pendingLevel = -1;
            fixedClock = Time.time = 0;
            Input.touches.Clear();
            Input.mouseButtons[0] = false;
        }

        /// <summary>Destroys the current scene's objects and builds scene index; Awake follows the build.</summary>
        public static void Load(int index)
        {
            foreach (var go in objects.ToList()) DestroyNow(go);
            Application.loadedLevel = index;
            Application.loadedLevelName = Scenes[index].name;
            building = true;
            try { Scenes[index].build(); }
            finally { building = false; }
            foreach (var go in objects.ToList()) go.AwakeAll();
        }

        /// <summary>One frame: Start, FixedUpdate steps, Update, LateUpdate, then destroys and a pending load.</summary>
        public static void Frame(float deltaTime = 0.02f)
        {
            Run("Start", b => !b.started, b => b.started = true);
            for (fixedClock += deltaTime; fixedClock >= Time.fixedDeltaTime - 1e-6f; fixedClock -= Time.fixedDeltaTime)
            {
                Time.deltaTime = Time.fixedDeltaTime;
                Run("FixedUpdate", b => b.started);
            }
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Run("Update", b => b.started);
            Run("LateUpdate", b => b.started);
            foreach (var a in objects.Where(o => o.active).SelectMany(o => o.components).OfType<AudioSource>().Where(a => a.isPlaying))
                a.Advance(deltaTime);
            Input.EndFrame();
            foreach (var obj in destroyQueue.ToList())
            {
                if (obj is GameObject go) DestroyNow(go);
                else if (obj is Component c) c.gameObject.components.Remove(c);
            }
            destroyQueue.Clear();
            if (pendingLevel >= 0)
            {
                int index = pendingLevel;
                pendingLevel = -1;
                Load(index);
            }
        }

        public static void Frames(int count, float deltaTime = 0.02f)
        {
            for (int i = 0; i < count; i++) Frame(deltaTime);
        }

        static void Run(string message, Func<MonoBehaviour, bool> when, Action<MonoBehaviour> before = null)
        {
            foreach (var b in objects.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>().ToList()))
            {
                if (b.gameObject.destroyed || !b.gameObject.active || !b.enabled || !b.awoken || !when(b)) continue;
                before?.Invoke(b);
                b.Call(message);
            }
        }

        static void DestroyNow(GameObject go)
        {
            if (go.destroyed) return;
            go.destroyed = true;
            foreach (var child in go.transform.children.ToList()) DestroyNow(child.gameObject);
            foreach (var b in go.components.OfType<MonoBehaviour>().Where(b => b.awoken).ToList()) b.Call("OnDestroy");
            go.transform.Attach(null);
            objects.Remove(go);
        }

        /// <summary>What the engine's physics does when two enabled colliders on active objects start or stop overlapping.</summary>
        public static void Trigger(Collider a, Collider b, bool exit = false)
        {
            if (!a.enabled || !b.enabled || !a.gameObject.active || !b.gameObject.active) return;
            string message = exit ? "OnTriggerExit" : "OnTriggerEnter";
            a.gameObject.SendMessage(message, b);
            b.gameObject.SendMessage(message, a);
        }

        /// <summary>What the engine's physics does when two enabled colliders on active objects hit.</summary>
        public static void Collide(Collider a, Collider b, Vector3 point, Vector3 impactForce)
        {
            if (!a.enabled || !b.enabled || !a.gameObject.active || !b.gameObject.active) return;
            var contacts = new[] { new ContactPoint { point = point } };
            a.gameObject.SendMessage("OnCollisionEnter", new Collision { transform = b.transform, contacts = contacts, impactForceSum = impactForce });
            b.gameObject.SendMessage("OnCollisionEnter", new Collision { transform = a.transform, contacts = contacts, impactForceSum = -impactForce });
        }
    }

    public enum RuntimePlatform { OSXEditor, IPhonePlayer }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.IPhonePlayer;
        public static int loadedLevel;
        public static string loadedLevelName = "";

        /// <summary>The current scene goes at the end of the frame and the new one is built.</summary>
        public static void LoadLevel(int index)
        {
            if (index < 0 || index >= Engine.Scenes.Count) throw new ArgumentException("Level " + index + " is not in the build list");
            Engine.pendingLevel = index;
        }

        public static void LoadLevel(string name) => LoadLevel(Engine.Scenes.FindIndex(s => s.name == name));
    }

    public static class Time
    {
        public static float deltaTime, time, fixedDeltaTime = 0.02f;
    }

    public static class Screen
    {
        public static int width = 960, height = 640;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>The host sets the pointer and touches before a frame.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        public static readonly bool[] mouseButtons = new bool[3];
        public static readonly List<Touch> touches = new List<Touch>();
        static readonly bool[] wasDown = new bool[3];

        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetMouseButton(int button) => mouseButtons[button];

        /// <summary>True only on the frame the button went down.</summary>
        public static bool GetMouseButtonDown(int button) => mouseButtons[button] && !wasDown[button];

        internal static void EndFrame() => Array.Copy(mouseButtons, wasDown, wasDown.Length);
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue) => ints.TryGetValue(key, out int v) ? v : defaultValue;
        public static int GetInt(string key) => GetInt(key, 0);
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteAll() => ints.Clear();
    }

    public static class iPhoneKeyboard
    {
        public static bool autorotateToPortrait = true, autorotateToPortraitUpsideDown = true;
    }
}
