// Plain stand-in for the Unity engine's built-in components (not the engine): camera, physics
// queries and bodies, rendering data, sound, animation and particles, with the members the game's
// scripts call. Nothing is drawn or played, and bodies do not move by themselves.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>Orthographic: orthographicSize is half the screen's height in world units.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float unit = orthographicSize * 2 / Screen.height;
            return transform.position + transform.right * ((p.x - Screen.width * 0.5f) * unit)
                + transform.up * ((p.y - Screen.height * 0.5f) * unit) + transform.rotation * Vector3.forward * p.z;
        }

        public Ray ScreenPointToRay(Vector3 p) => new Ray { origin = ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), direction = transform.rotation * Vector3.forward };
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Vector3 GetPoint(float distance) => origin + direction * distance;
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public struct RaycastHit
    {
        public Transform transform;
    }

    public static class Physics
    {
        /// <summary>Stored only: nothing here falls.</summary>
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        /// <summary>The nearest enabled collider on an active object whose layer is in the mask.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
        {
            hitInfo = default;
            float nearest = float.MaxValue;
            foreach (var c in Engine.objects.Where(o => o.active && (layerMask & (1 << o.layer)) != 0).SelectMany(o => o.components).OfType<Collider>())
            {
                // A ray that starts inside a box or sphere hits it at distance 0 here, because
                // near begins at 0 and the sphere returns Math.Max(0, ...). Unity's Raycast does
                // not detect a collider the ray starts inside.
                float t = c.enabled ? c.Cast(origin, direction.normalized) : -1;
                if (t >= 0 && t <= distance && t < nearest)
                {
                    nearest = t;
                    hitInfo.transform = c.transform;
                }
            }
            return hitInfo.transform != null;
        }
    }

    public enum ForceMode { Force, Impulse }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public Vector3 velocity, angularVelocity, centerOfMass;
        public float angularDrag = 0.05f;

        /// <summary>Changes the velocity at once (mass 1): a force over one physics step, an impulse whole.</summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (!isKinematic) velocity += mode == ForceMode.Impulse ? force : force * Time.fixedDeltaTime;
        }
    }

    public class PhysicMaterial : Object
    {
        public float dynamicFriction = 0.6f, staticFriction = 0.6f;
    }

    /// <summary>A box of its transform's scale.</summary>
    public class Collider : Component
    {
        public bool enabled = true, isTrigger;
        public PhysicMaterial material;

        /// <summary>Distance along the ray to the box, or -1 when it misses.</summary>
        internal virtual float Cast(Vector3 origin, Vector3 dir)
        {
            Vector3 c = transform.position, s = transform.lossyScale;
            float near = 0, far = float.MaxValue;
            float[] o = { origin.x, origin.y, origin.z }, d = { dir.x, dir.y, dir.z }, lo = { c.x - Math.Abs(s.x) / 2, c.y - Math.Abs(s.y) / 2, c.z - Math.Abs(s.z) / 2 }, hi = { c.x + Math.Abs(s.x) / 2, c.y + Math.Abs(s.y) / 2, c.z + Math.Abs(s.z) / 2 };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-8f) { if (o[i] < lo[i] || o[i] > hi[i]) return -1; continue; }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near <= far ? near : -1;
        }
    }

    /// <summary>A sphere of its radius, scaled by its transform's largest scale.</summary>
    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        internal override float Cast(Vector3 origin, Vector3 dir)
        {
            Vector3 s = transform.lossyScale, m = origin - transform.position;
            float r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
            float b = Vector3.Dot(m, dir), c = m.sqrMagnitude - r * r, disc = b * b - c;
            if (disc < 0 || (c > 0 && b > 0)) return -1;
            return Math.Max(0, -b - (float)Math.Sqrt(disc));
        }
    }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    public class Collision
    {
        public Transform transform;
        public ContactPoint[] contacts;
        public Vector3 impactForceSum;
    }

    public class Texture : Object { }

    public class Material : Object
    {
        readonly Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>(), offsets = new Dictionary<string, Vector2>();
        public Color color = new Color(1, 1, 1);
        public Texture mainTexture;

        public Material() { }

        public Material(Material source)
        {
            name = source.name;
            color = source.color;
            mainTexture = source.mainTexture;
            scales = new Dictionary<string, Vector2>(source.scales);
            offsets = new Dictionary<string, Vector2>(source.offsets);
        }

        public void SetTextureScale(string propertyName, Vector2 scale) => scales[propertyName] = scale;
        public void SetTextureOffset(string propertyName, Vector2 offset) => offsets[propertyName] = offset;
        public Vector2 GetTextureOffset(string propertyName) => offsets.TryGetValue(propertyName, out var v) ? v : new Vector2(0, 0);
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material[] sharedMaterials = { new Material() };
        bool ownMaterial;

        /// <summary>A per-renderer copy of the shared material, made on first access.</summary>
        public Material material
        {
            get
            {
                if (!ownMaterial) { sharedMaterials[0] = new Material(sharedMaterials[0]); ownMaterial = true; }
                return sharedMaterials[0];
            }
            set { sharedMaterials[0] = value; ownMaterial = true; }
        }

        internal override Component CopyTo(GameObject go)
        {
            var r = (Renderer)base.CopyTo(go);
            r.sharedMaterials = (Material[])sharedMaterials.Clone();
            return r;
        }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public Vector2[] uv = new Vector2[0];
        public Color[] colors = new Color[0];
        public int vertexCount => vertices.Length;
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
        bool ownMesh;

        /// <summary>A per-filter copy of the shared mesh, made on first access.</summary>
        public Mesh mesh
        {
            get
            {
                if (!ownMesh)
                {
                    var m = sharedMesh ?? new Mesh();
                    sharedMesh = new Mesh { name = m.name, vertices = (Vector3[])m.vertices.Clone(), uv = (Vector2[])m.uv.Clone(), colors = (Color[])m.colors.Clone() };
                    ownMesh = true;
                }
                return sharedMesh;
            }
            set { sharedMesh = value; ownMesh = true; }
        }
    }

    public enum TextAlignment { Left, Center, Right }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    /// <summary>Play starts it; a clip stops at its length, a source without one plays on.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1, time;
        public bool mute;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            time = 0;
        }

        internal void Advance(float deltaTime)
        {
            time += deltaTime * pitch;
            if (clip != null && time >= clip.length) { isPlaying = false; time = 0; }
        }
    }

    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Play ignores the name and always returns true. Unity returns false when the animation
        /// cannot be played, such as when no clip of that name exists.
        /// </summary>
        public bool Play(string animationName) => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public struct Keyframe
    {
        public float time, value;
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    /// <summary>Straight lines between its keys, holding the end values outside them.</summary>
    public class AnimationCurve
    {
        public Keyframe[] keys;
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

        public float Evaluate(float time)
        {
            if (keys.Length == 0) return 0;
            if (time <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
                if (time <= keys[i].time)
                    return Mathf.Lerp(keys[i - 1].value, keys[i].value, (time - keys[i - 1].time) / (keys[i].time - keys[i - 1].time));
            return keys[keys.Length - 1].value;
        }
    }

    /// <summary>Counts what it emits; nothing is drawn.</summary>
    public class ParticleEmitter : Component
    {
        public bool emit;
        public int particleCount;
        public void Emit() => particleCount++;
    }
}
