// A plain stand-in for the Unity engine: objects, components and the messages the engine sends.
// No drawing and no sound; it keeps the state the game's scripts read and write.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Object
    {
        public string name;
        internal bool destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object other && this == other;
        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(Object o)
        {
            GameObject go = o as GameObject ?? (o as Component)?.gameObject;
            // Destroying a component here destroys its whole GameObject, where Unity removes only
            // that component.
            if (go != null) { go.dying = true; EngineHost.destroyQueue.Add(go); }
        }

        public static void DontDestroyOnLoad(Object o) => (o as GameObject ?? ((Component)o).gameObject).keep = true;

        /// <summary>
        /// The rotation argument is ignored.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject clone = source.Clone(null, map);
            clone.name = source.name + "(Clone)";
            foreach (Component c in map.Values.OfType<Component>())
                foreach (FieldInfo f in EngineHost.Fields(c.GetType()))
                    if (f.GetValue(c) is Object v && map.TryGetValue(v, out Object mapped)) f.SetValue(c, mapped);
            clone.transform.position = position;
            if (clone.activeInHierarchy) clone.Notify(true);
            return original is GameObject ? (T)(Object)clone : (T)map[original];
        }

        /// <summary>
        /// Objects passed to Destroy this frame are already left out, while Unity still finds them
        /// until the frame ends.
        /// </summary>
        public static T[] FindObjectsOfType<T>(bool includeInactive = false) where T : Object =>
            EngineHost.objects.Where(g => !g.dying && (includeInactive || g.activeInHierarchy))
                .SelectMany(g => g.components).OfType<T>().ToArray();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, prefab, keep, dying;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            EngineHost.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && !prefab && !destroyed
            && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy && !EngineHost.building) Notify(value);
        }

        // OnEnable/OnDisable to the behaviours of this object and of the children that follow it.
        internal void Notify(bool enable)
        {
            foreach (var b in components.OfType<Behaviour>().ToList())
                if (b.enabled) EngineHost.Send(b, enable ? "OnEnable" : "OnDisable", null, false);
            foreach (Transform child in transform.children.ToList())
                if (child.gameObject.active) child.gameObject.Notify(enable);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T();
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindWithTag(string tag) =>
            EngineHost.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);

        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (var b in components.OfType<MonoBehaviour>().ToList())
                received |= EngineHost.Send(b, methodName, value, value != null);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.Log("SendMessage " + methodName + " has no receiver on " + name);
        }

        internal GameObject Clone(Transform parent, Dictionary<Object, Object> map)
        {
            bool was = EngineHost.building;
            EngineHost.building = true;
            var go = new GameObject(name) { tag = tag, layer = layer, active = active };
            EngineHost.building = was;
            map[this] = go;
            map[transform] = go.transform;
            go.transform.parent = parent;
            go.transform.localPosition = transform.localPosition;
            foreach (Component c in components.Where(c => !(c is Transform)))
            {
                Component copy = c.Copy();
                copy.gameObject = go;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in transform.children) child.gameObject.Clone(go.transform, map);
            return go;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        /// <summary>
        /// MemberwiseClone copies every field, private unserialized ones too, where Unity's
        /// Instantiate copies only serialized fields.
        /// </summary>
        internal virtual Component Copy() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { owner = this, routine = routine };
            if (routine.MoveNext()) EngineHost.coroutines.Add(c);
            return c;
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition;

        public Vector3 position
        {
            // Parent rotation and scale are ignored, so the world position is the plain sum of
            // local positions.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Transform parent
        {
            get => parentTransform;
            set
            {
                // Setting parent keeps localPosition, so the world position moves, unlike Unity,
                // which keeps the world position.
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// Only direct children are searched, by exact name, while Unity also takes a path through
        /// descendants.
        /// </summary>
        public Transform Find(string n) => children.FirstOrDefault(c => c.gameObject.name == n);
    }
}
