// Stand-in for Unity's object model (UnityEngine): objects, components, behaviours and the transform hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    [AttributeUsage(AttributeTargets.All)]
    public class SerializeField : Attribute
    {
    }

    public class HeaderAttribute : Attribute
    {
        /// <summary>
        /// The header text is dropped; Unity's attribute keeps it in a public header field.
        /// </summary>
        public HeaderAttribute(string header) { }
    }

    public class Object
    {
        string _name = "";
        internal bool destroyed;
        public virtual string name { get { return _name; } set { _name = value; } }
        public static bool operator ==(Object a, Object b)
        {
            bool an = ReferenceEquals(a, null) || a.destroyed, bn = ReferenceEquals(b, null) || b.destroyed;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return base.GetHashCode(); }
        /// <summary>
        /// Only GameObjects can be cloned here, and any other Object throws InvalidCastException.
        /// Unity's Instantiate also copies components and assets.
        /// </summary>
        public static Object Instantiate(Object original) { return Engine.clone((GameObject)original, null, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.clone((GameObject)original, position, rotation); }
        public static void Destroy(Object obj, float t = 0) { Engine.destroy(obj, t); }
        public static void DontDestroyOnLoad(Object obj) { ((obj as Component)?.gameObject ?? (GameObject)obj).transform.root.gameObject.keep = true; }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool prefab, keep;
        bool active = true;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; private set; }
        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            transform = (Transform)Activator.CreateInstance(types.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
            transform.gameObject = this;
            components.Add(transform);
            Engine.objects.Add(this);
            foreach (Type t in types.Where(t => t != typeof(RectTransform))) AddComponent(t);
        }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        internal bool inScene { get { return !destroyed && !transform.root.gameObject.prefab; } }
        internal void setActive(bool value) { active = value; }
        public void SetActive(bool value)
        {
            if (value == active) return;
            bool was = activeInHierarchy;
            if (was) Engine.deactivate(this);
            active = value;
            if (!was && activeInHierarchy) Engine.activate(this);
        }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type t)
        {
            Component c = (Component)Activator.CreateInstance(t);
            c.gameObject = this;
            Engine.defaults(c, 0);
            components.Add(c);
            if (inScene && activeInHierarchy && !Engine.loading) Engine.wake(c);
            return c;
        }
        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default(T);
            T c = GetComponent<T>();
            if (c != null) return c;
            foreach (Transform ch in transform.children)
            {
                c = ch.gameObject.GetComponentInChildren<T>();
                if (c != null) return c;
            }
            return default(T);
        }
        public void SendMessage(string method, SendMessageOptions o = SendMessageOptions.RequireReceiver) { Engine.send(this, method, null, false, o, false); }
        public void SendMessage(string method, object value, SendMessageOptions o = SendMessageOptions.RequireReceiver) { Engine.send(this, method, value, true, o, false); }
        public void BroadcastMessage(string method, SendMessageOptions o) { Engine.send(this, method, null, false, o, true); }
        public void BroadcastMessage(string method, object value, SendMessageOptions o = SendMessageOptions.RequireReceiver) { Engine.send(this, method, value, true, o, true); }
        /// <summary>
        /// A tag that is not defined gives an empty array here, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.scene.Where(g => g.tag == tag && g.activeInHierarchy).ToArray(); }
        public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public void BroadcastMessage(string method, SendMessageOptions o) { gameObject.BroadcastMessage(method, o); }
        public void BroadcastMessage(string method, object value, SendMessageOptions o) { gameObject.BroadcastMessage(method, value, o); }
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (value == _enabled) return;
                _enabled = value;
                if ((this as MonoBehaviour)?.awoken == true && gameObject.inScene && gameObject.activeInHierarchy) Engine.call(this, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class Coroutine
    {
        internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal int frame;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        public void Invoke(string method, float time) { Engine.invokes.Add(new Engine.Timer { owner = this, method = method, at = Time.time + time, every = -1 }); }
        public void InvokeRepeating(string method, float time, float rate) { Engine.invokes.Add(new Engine.Timer { owner = this, method = method, at = Time.time + time, every = rate }); }
        public void CancelInvoke(string method) { Engine.invokes.RemoveAll(i => i.owner == this && i.method == method); }
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.start(this, routine); }
        public Coroutine StartCoroutine(string method, object value = null) { return Engine.start(this, Engine.invoke(this, method, value, value != null) as IEnumerator); }
    }

    public class Transform : Component
    {
        Transform _parent;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        public Transform parent { get { return _parent; } set { SetParent(value); } }
        public Transform root { get { return _parent == null ? this : _parent.root; } }
        internal Vector3 lossyScale { get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); } }
        public Vector3 position
        {
            get { return _parent == null ? localPosition : _parent.position + _parent.rotation * Vector3.Scale(_parent.lossyScale, localPosition); }
            set { localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
            set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 up { get { return rotation * Vector3.up; } }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale, v = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(v.x / s.x, v.y / s.y, v.z / s.z);
        }
        public void SetParent(Transform p)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            _parent?.children.Remove(this);
            _parent = p;
            p?.children.Add(this);
            position = pos;
            rotation = rot;
        }
    }

    public class RectTransform : Transform
    {
    }
}
