// Stand-in for the Unity engine: objects, components and transforms, in plain code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;
        internal virtual bool dead => destroyed;

        // As in Unity, a destroyed object equals null.
        public static bool operator ==(Object a, Object b) => a is null || a.dead ? b is null || b.dead : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static void Destroy(Object o)
        {
            var g = o as GameObject;
            // Only a whole game object is destroyed here, and at once. Unity's Destroy also
            // removes a single component, and it waits until the end of the current frame.
            if (g == null) return;
            g.destroyed = true;
            Engine.Prefab(g);
        }

        public static T[] FindObjectsOfType<T>() =>
            Engine.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();

        // Copies the object with its children; references inside the copy point at the copies.
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            var copy = Clone(original as GameObject, null, map);
            foreach (var (from, to) in map.Where(p => p.Key is Component).Select(p => (p.Key, p.Value)))
                for (var t = from.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(to, Remap(f.GetValue(from), map));
            copy.transform.position = position;
            // The rotation argument is ignored and the copy's angles are set to zero, whereas
            // Unity applies the given rotation.
            copy.transform.eulerAngles = Vector3.zero;
            return (T)map[original];
        }

        static GameObject Clone(GameObject g, Transform parent, Dictionary<Object, Object> map)
        {
            var c = new GameObject(map.Count == 0 ? g.name + "(Clone)" : g.name);
            c.transform.parent = parent;
            c.SetActive(g.activeSelf);
            map[g] = c;
            map[g.transform] = c.transform;
            foreach (var k in g.components.Skip(1)) map[k] = c.AddComponent(k.GetType());
            foreach (Transform k in g.transform) Clone(k.gameObject, c.transform, map);
            return c;
        }

        static object Remap(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o && map.TryGetValue(o, out var m)) return m;
            if (v is Object[] a) return Array.ConvertAll(a, e => (Object)Remap(e, map));
            return v;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal readonly List<GameObject> children = new List<GameObject>();
        internal GameObject parent;
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent(typeof(Transform));
            Engine.Objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (parent == null || parent.activeInHierarchy);
        /// <summary>
        /// Only the flag changes here; Unity would also call OnEnable or OnDisable.
        /// </summary>
        public void SetActive(bool value) => active = value;

        public Component AddComponent(Type type)
        {
            // Awake is left to the next Engine.Wake, whereas Unity runs it inside AddComponent
            // when the object is active.
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        internal override bool dead => gameObject.destroyed;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        internal virtual void Tick() { }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine) => Engine.Start(this, routine);

        internal override void Tick()
        {
            // Both run once per frame here, FixedUpdate first. Unity calls FixedUpdate on its own
            // fixed timestep, so zero or several times in a frame.
            Engine.Call(this, "FixedUpdate");
            Engine.Call(this, "Update");
        }
    }

    // Positions add up along the parents; rotation is kept as Euler angles and does not carry to children.
    public class Transform : Component, IEnumerable
    {
        public Vector3 localPosition, eulerAngles, localScale = Vector3.one;

        public Transform parent
        {
            get => gameObject.parent?.transform;
            set
            {
                gameObject.parent = value?.gameObject;
                value?.gameObject.children.Add(gameObject);
            }
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public void LookAt(Transform target)
        {
            var d = target.position - position;
            float deg = 180 / MathF.PI;
            eulerAngles = new Vector3(-MathF.Atan2(d.y, MathF.Sqrt(d.x * d.x + d.z * d.z)) * deg, MathF.Atan2(d.x, d.z) * deg, 0);
        }

        public IEnumerator GetEnumerator() => gameObject.children.Select(g => g.transform).GetEnumerator();
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistance)
        {
            var d = target - current;
            return d.magnitude <= maxDistance ? target : current + d * (maxDistance / d.magnitude);
        }

        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    // Only the identity rotation is used.
    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Any enabled camera qualifies here, while Unity's Camera.main needs the MainCamera tag.
        /// </summary>
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled);
    }

    public class Collider : Behaviour
    {
    }

    public class ParticleSystem : Component
    {
    }
}
