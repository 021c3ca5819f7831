// Plain stand-in for the Unity engine's object model (not the engine): objects, components,
// transforms and behaviours, with the members the game's scripts call. The frame loop that runs
// them is in Engine.cs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>Deferred to the end of the frame, as the engine does.</summary>
        public static void Destroy(Object obj) => Engine.destroyQueue.Add(obj);

        /// <summary>Copies a GameObject with copies of its components and children.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Only a GameObject can be passed here, as the cast throws for anything else, unlike
            // Unity, which also clones a single component; the copy also keeps the original's
            // name, where Unity appends "(Clone)".
            var copy = GameObject.Copy((GameObject)original, null);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (var t in copy.transform.GetComponentsInChildren<Transform>()) t.gameObject.AwakeAll();
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;
        bool isActive = true;
        public string tag = "Untagged";
        public int layer;
        public readonly Transform transform;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        /// <summary>The object's own flag: a child's flag is its own. Awake runs on first activation.</summary>
        public bool active
        {
            get => isActive;
            set { isActive = value; if (value) AwakeAll(); }
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            AwakeAll();
            return c;
        }

        /// <summary>Calls the method, private too, on every behaviour of an active object, disabled ones included.</summary>
        public void SendMessage(string methodName, object value)
        {
            // A method that no behaviour has is skipped silently in this stub, unlike Unity, whose
            // default SendMessage logs a missing-receiver error.
            if (!isActive) return;
            foreach (var b in components.OfType<MonoBehaviour>().ToList()) b.Call(methodName, value);
        }

        internal void AwakeAll()
        {
            if (Engine.building) return;
            foreach (var b in components.OfType<MonoBehaviour>().ToList())
                if (isActive && !b.awoken) { b.awoken = true; b.Call("Awake"); }
        }

        internal static GameObject Copy(GameObject original, Transform parent)
        {
            var go = new GameObject(original.name) { tag = original.tag, layer = original.layer, isActive = original.isActive };
            var t = original.transform;
            go.transform.localPosition = t.localPosition;
            go.transform.localRotation = t.localRotation;
            go.transform.localScale = t.localScale;
            if (parent != null) go.transform.Attach(parent);
            foreach (var c in original.components.Where(c => !(c is Transform)))
                go.components.Add(c.CopyTo(go));
            foreach (var child in t.children) Copy(child.gameObject, go.transform);
            return go;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public Renderer renderer => GetComponent<Renderer>();
        public Camera camera => GetComponent<Camera>();
        public Collider collider => GetComponent<Collider>();
        public AudioSource audio => GetComponent<AudioSource>();
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        /// <summary>This object's and all its descendants'.</summary>
        public T[] GetComponentsInChildren<T>() where T : Component
        {
            // Inactive descendants are included here, unlike Unity, whose GetComponentsInChildren
            // leaves out inactive objects unless asked to include them.
            var found = new List<T>(gameObject.components.OfType<T>());
            foreach (var child in transform.children) found.AddRange(child.GetComponentsInChildren<T>());
            return found.ToArray();
        }

        internal virtual Component CopyTo(GameObject go)
        {
            // The copy is shallow, so fields that point at objects in the copied hierarchy still
            // point at the originals, unlike Unity, which redirects such references to the new
            // clones.
            var c = (Component)MemberwiseClone();
            c.gameObject = go;
            return c;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal bool awoken, started;
        public bool useGUILayout = true;

        internal void Call(string methodName, object value = null)
        {
            var key = (GetType(), methodName);
            if (!methods.TryGetValue(key, out var m))
                methods[key] = m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return;
            var args = m.GetParameters().Length == 0 ? null : new[] { value };
            m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        internal override Component CopyTo(GameObject go)
        {
            var c = (MonoBehaviour)base.CopyTo(go);
            c.awoken = c.started = false;
            return c;
        }
    }

    /// <summary>Position and rotation are world values composed from the parents' local ones.</summary>
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition = Vector3.zero;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        internal Vector3 lossyScale => parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * Vector3.Scale(parentTransform.lossyScale, localPosition);
            set
            {
                if (parentTransform == null) { localPosition = value; return; }
                Vector3 p = Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position), s = parentTransform.lossyScale;
                localPosition = new Vector3(s.x == 0 ? 0 : p.x / s.x, s.y == 0 ? 0 : p.y / s.y, s.z == 0 ? 0 : p.z / s.z);
            }
        }

        public Quaternion rotation
        {
            get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        public Vector3 up
        {
            get => rotation * Vector3.up;
            set => rotation = Quaternion.FromToRotation(Vector3.up, value);
        }

        public Vector3 right => rotation * Vector3.right;

        /// <summary>Setting it keeps the world position and rotation.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                // Only position and rotation are restored after reparenting; localScale is kept,
                // unlike Unity, which also adjusts local scale to keep the world scale.
                Vector3 p = position;
                Quaternion r = rotation;
                Attach(value);
                position = p;
                rotation = r;
            }
        }

        internal void Attach(Transform newParent)
        {
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        /// <summary>Turns by euler angles in local space.</summary>
        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);

        internal override Component CopyTo(GameObject go) => throw new InvalidOperationException();
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute { }
}
