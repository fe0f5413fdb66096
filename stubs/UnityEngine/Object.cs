// Stand-in for Unity: objects, game objects, components and behaviours (not the engine).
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
        [NonSerialized] internal bool destroyed;

        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool an = !a, bn = !b;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object u ? this == u : o is null && !this;
        public override int GetHashCode() => base.GetHashCode();

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject src = original as GameObject ?? (original as Component).gameObject;
            GameObject copy = Engine.Clone(src);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return original is GameObject ? copy as T : copy.GetComponent(original.GetType()) as T;
        }

        public static void Destroy(Object obj) => Destroy(obj, 0);
        public static void Destroy(Object obj, float t)
        {
            if (!obj) return;
            double at = Engine.now + t;
            if (!Engine.destroyAt.TryGetValue(obj, out double old) || at < old) Engine.destroyAt[obj] = at;
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectOfType(typeof(T)) as T;
        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject g in Engine.Live())
            {
                if (type.IsInstanceOfType(g)) return g;
                Component c = g.GetComponent(type);
                if (c) return c;
            }
            return null;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject g = target as GameObject ?? (target as Component).gameObject;
            // Unity ignores a non-root object here with a warning, whereas this stub marks the
            // root of whatever object it is given.
            g.transform.root.gameObject.keep = true;
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        [NonSerialized] internal bool active = true, keep, prefab;
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public bool isPrefab => transform.root.gameObject.prefab;
        /// <summary>
        /// Only sets the flag; Unity also calls OnEnable or OnDisable on the object's behaviours.
        /// </summary>
        public void SetActive(bool value) => active = value;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            // No Awake or OnEnable runs here, unlike Unity, which calls Awake on an added
            // MonoBehaviour at once when its object is active.
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
        public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();

        /// <summary>
        /// Matches only the whole name, whereas Unity also accepts a slash-separated path.
        /// </summary>
        public static GameObject Find(string name) => Engine.Live().FirstOrDefault(g => g.name == name);
        /// <summary>
        /// A tag that no object carries gives null in this stub, whereas Unity throws for a tag
        /// that is not defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.Live().FirstOrDefault(g => g.tag == tag);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Live().Where(g => g.tag == tag).ToArray();
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject go;
        public GameObject gameObject { get => go; internal set { go = value; name = value.name; } }
        public Transform transform => go.transform;
        public string tag { get => go.tag; set => go.tag = value; }
        public T GetComponent<T>() => go.GetComponent<T>();
        public Component GetComponent(Type type) => go.GetComponent(type);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal double resumeAt;
        internal int frame;
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine { routine = routine, owner = this, frame = Engine.frame };
            if (Engine.Advance(c)) Engine.coroutines.Add(c);
            return c;
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, at = Engine.now + time, rate = repeatRate });
        }
    }

    public class Transform : Component
    {
        [NonSerialized] internal Vector3 local;
        [NonSerialized] Transform parentT;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation = Quaternion.identity;

        public Transform parent
        {
            get => parentT;
            set
            {
                parentT?.children.Remove(this);
                // Setting parent keeps the local position in this stub, whereas Unity keeps the
                // world position.
                parentT = value;
                value?.children.Add(this);
            }
        }
        public Transform root => parentT == null ? this : parentT.root;

        public Vector3 localPosition { get => local; set => local = value; }
        public Vector3 lossyScale => parentT == null ? localScale : Vector3.Scale(localScale, parentT.lossyScale);
        public Vector3 position
        {
            // Parent rotation is ignored here, unlike in Unity.
            get => parentT == null ? local : parentT.position + Vector3.Scale(local, parentT.lossyScale);
            set
            {
                if (parentT == null) { local = value; return; }
                Vector3 s = parentT.lossyScale, d = value - parentT.position;
                local = new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
            }
        }
    }
}
