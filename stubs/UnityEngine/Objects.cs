// A plain stand-in for the Unity engine: objects, components, transforms and the frame loop.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
#pragma warning disable 660, 661
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);

        /// <summary>Done at the end of the frame.</summary>
        public static void Destroy(Object obj) => Engine.ToDestroy.Add(obj);

        public static GameObject Instantiate(GameObject original)
        {
            // The copy keeps the original's name; Unity appends "(Clone)" to it.
            GameObject copy = original.Copy();
            copy.WakeAll();
            return copy;
        }
    }
#pragma warning restore 660, 661

    public class GameObject : Object
    {
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.Objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// No OnEnable or OnDisable is called here, unlike Unity.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            WakeAll();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            if (component is ParticleSystem) AddComponent<ParticleSystemRenderer>();
            Engine.Wake(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        /// <summary>The object itself first, then its children depth-first, active ones only.</summary>
        public T[] GetComponentsInChildren<T>() => Hierarchy().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();

        internal IEnumerable<GameObject> Hierarchy() => new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Hierarchy()));

        internal void WakeAll()
        {
            foreach (GameObject o in Hierarchy().ToList())
                foreach (Component c in o.components.ToList()) Engine.Wake(c);
        }

        internal GameObject Copy()
        {
            GameObject copy = new GameObject(name) { activeSelf = activeSelf };
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localScale = transform.localScale;
            copy.transform.eulerAngles = transform.eulerAngles;
            foreach (Component c in components.Skip(1)) copy.components.Add(c.Clone(copy));
            foreach (Transform child in transform.children) child.gameObject.Copy().transform.SetParent(copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();

        internal virtual Component Clone(GameObject owner)
        {
            // Copies every field shallowly, so references still point at the originals. Unity
            // copies only serialized fields and repoints references inside the copied hierarchy at
            // the copies.
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    /// <summary>
    /// Has no enabled flag, unlike Unity's Behaviour; only the object's active state gates the
    /// calls.
    /// </summary>
    public class Behaviour : Component
    {
        internal bool awake, started;

        internal override Component Clone(GameObject owner)
        {
            Behaviour copy = (Behaviour)base.Clone(owner);
            copy.awake = copy.started = false;
            return copy;
        }
    }

    public class MonoBehaviour : Behaviour { }

    public class Transform : Component
    {
        public Transform parent { get; private set; }
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition = Vector3.zero;
        public Vector3 localScale = Vector3.one;
        /// <summary>Kept for display only: positions ignore rotation.</summary>
        public Vector3 eulerAngles = Vector3.zero;

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        /// <summary>Appended as the last child.</summary>
        public void SetParent(Transform newParent)
        {
            // Keeps localPosition, so the world position follows the new parent; Unity's
            // one-argument SetParent keeps the world position instead.
            parent?.children.Remove(this);
            parent = newParent;
            parent?.children.Add(this);
        }

        /// <summary>
        /// Adds angles without wrapping them, so eulerAngles can grow past 360; Unity reports them
        /// within 0 to 360.
        /// </summary>
        public void Rotate(Vector3 axis, float angle) => eulerAngles = eulerAngles + axis * angle;

        public Vector3 lossyScale => parent is null ? localScale : Scale(parent.lossyScale, localScale);
        public Vector3 position => parent is null ? localPosition : parent.position + Scale(parent.lossyScale, localPosition);
        private static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenuAttribute : Attribute
    {
        public string menuName { get; set; }
    }

    public class Texture2D : Object { }
    public class Material : Object { }

    /// <summary>
    /// The frame loop, called by the host: Awake when a script's object is active, Start once before
    /// its first Update, then Update, LateUpdate, particle systems advanced and the frame's destroys.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<Object> ToDestroy = new List<Object>();

        public static IEnumerable<GameObject> Roots => Objects.Where(o => o.transform.parent is null).ToList();

        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            foreach (Behaviour b in Active<Behaviour>()) Wake(b);
            foreach (Behaviour b in Active<Behaviour>())
            {
                if (b.started || !IsActive(b)) continue;
                b.started = true;
                Call(b, "Start");
            }
            foreach (Behaviour b in Active<Behaviour>()) if (b.started && IsActive(b)) Call(b, "Update");
            foreach (Behaviour b in Active<Behaviour>()) if (b.started && IsActive(b)) Call(b, "LateUpdate");
            foreach (ParticleSystem ps in Active<ParticleSystem>()) ps.Advance(deltaTime);
            foreach (Object o in ToDestroy.ToList()) DestroyNow(o);
            ToDestroy.Clear();
            Input.EndFrame();
        }

        /// <summary>Destroys every object, as loading another scene does.</summary>
        public static void UnloadScene()
        {
            foreach (GameObject o in Roots) DestroyNow(o);
            ToDestroy.Clear();
            Input.EndFrame();
        }

        internal static void Wake(Component c)
        {
            if (c is Behaviour b && !b.awake && !b.destroyed && b.gameObject.activeInHierarchy)
            {
                b.awake = true;
                Call(b, "Awake");
            }
        }

        private static bool IsActive(Component c) => !c.destroyed && c.gameObject.activeInHierarchy;

        private static List<T> Active<T>() where T : Component =>
            Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();

        private static void Call(Behaviour b, string method)
        {
            MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            try { m?.Invoke(b, null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        private static void DestroyNow(Object obj)
        {
            if (obj is GameObject go)
            {
                go.transform.SetParent(null);
                foreach (GameObject o in go.Hierarchy().ToList())
                {
                    o.destroyed = true;
                    o.components.ForEach(c => c.destroyed = true);
                    Objects.Remove(o);
                }
            }
            else if (obj is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }
    }
}
