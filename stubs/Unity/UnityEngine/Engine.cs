// Stand-in for the Unity player loop (UnityEngine): lifecycle by reflection, frames, invokes, coroutines, scenes and the small static services.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Timer { public MonoBehaviour owner; public string method; public float at, every; }
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Timer> invokes = new List<Timer>();
        static List<KeyValuePair<MonoBehaviour, Coroutine>> routines = new List<KeyValuePair<MonoBehaviour, Coroutine>>();
        static List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
        static Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]>();
        static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();
        internal static bool loading;
        internal static string pending;
        static int frame;
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static List<GameObject> scene { get { return objects.Where(g => g.inScene).ToList(); } }
        public static bool starting { get { return behaviours().Any(b => !b.started); } }

        public static void Build(Action builder)
        {
            int n = objects.Count;
            loading = true;
            try { builder(); }
            finally { loading = false; }
            foreach (GameObject g in objects.Skip(n).ToList())
                if (g.inScene && g.activeInHierarchy) g.components.ToList().ForEach(wake);
        }

        public static GameObject Prefab(string name, params Type[] types)
        {
            GameObject g = new GameObject(name, types.Where(t => t == typeof(RectTransform)).ToArray());
            g.prefab = true;
            foreach (Type t in types.Where(t => t != typeof(RectTransform))) g.AddComponent(t);
            return g;
        }

        public static void Run(float seconds)
        {
            for (float end = Time.time + seconds - 1e-4f; Time.time < end;) Frame();
        }

        /// <summary>
        /// Unlike Unity, time moves only when Frame is called, by a fixed 1/targetFrameRate, or
        /// 1/60 when that is unset, rather than by the real clock.
        /// </summary>
        public static void Frame()
        {
            Time.deltaTime = 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60);
            Time.time += Time.deltaTime;
            Time.timeSinceLevelLoad += Time.deltaTime;
            frame++;
            List<MonoBehaviour> all = behaviours();
            foreach (MonoBehaviour b in all.Where(b => !b.started).ToList())
            {
                b.started = true;
                start(b, call(b, "Start") as IEnumerator);
            }
            // FixedUpdate runs once per frame with that same step, whereas Unity calls it on its
            // own fixed timestep, zero or more times per frame.
            each(all, "FixedUpdate");
            triggers();
            each(all, "Update");
            foreach (Timer t in invokes.Where(t => t.at <= Time.time).ToList())
            {
                if (t.every < 0 || t.owner == null) invokes.Remove(t);
                else t.at += t.every;
                if (t.owner != null) invoke(t.owner, t.method, null, false);
            }
            foreach (var r in routines.ToList())
                if (r.Key == null) routines.Remove(r);
                else if (ready(r.Value)) step(r.Key, r.Value);
            each(all, "LateUpdate");
            foreach (var d in doomed.Where(d => d.Value <= Time.time).ToList())
            {
                doomed.Remove(d);
                kill(d.Key);
            }
            if (pending != null) load();
        }

        static List<MonoBehaviour> behaviours()
        {
            return scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled && b.awoken).ToList();
        }

        static void each(List<MonoBehaviour> all, string method)
        {
            foreach (MonoBehaviour b in all)
                if (b.enabled && b.gameObject.activeInHierarchy && b.gameObject.inScene) call(b, method);
        }

        static void load()
        {
            string name = pending;
            pending = null;
            if (!scenes.ContainsKey(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded");
                return;
            }
            foreach (GameObject g in scene.Where(g => g.transform.parent == null && !g.keep)) kill(g);
            Time.timeSinceLevelLoad = 0;
            Application.loadedLevelName = name;
            Build(scenes[name]);
        }

        internal static void wake(Component c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b == null || b.awoken) return;
            b.awoken = true;
            call(b, "Awake");
            if (b.enabled && !b.destroyed) call(b, "OnEnable");
        }

        static IEnumerable<GameObject> tree(GameObject g)
        {
            return new[] { g }.Concat(g.transform.children.ToList().SelectMany(c => tree(c.gameObject)));
        }

        internal static void activate(GameObject g)
        {
            if (!g.inScene || loading) return;
            foreach (GameObject o in tree(g).Where(o => o.activeInHierarchy).ToList())
                foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToList())
                    if (!b.awoken) wake(b);
                    else if (b.enabled) call(b, "OnEnable");
        }

        internal static void deactivate(GameObject g)
        {
            if (!g.inScene) return;
            foreach (GameObject o in tree(g).Where(o => o.activeInHierarchy).ToList())
                foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().Where(b => b.awoken).ToList())
                {
                    routines.RemoveAll(r => r.Key == b);
                    if (b.enabled) call(b, "OnDisable");
                }
        }

        internal static void destroy(Object obj, float t)
        {
            if (obj != null) doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        static void kill(Object obj)
        {
            if (obj == null) return;
            GameObject g = obj as GameObject;
            if (g == null)
            {
                end((Component)obj);
                return;
            }
            foreach (GameObject o in tree(g).Reverse().ToList())
            {
                o.components.ToList().ForEach(end);
                o.destroyed = true;
                objects.Remove(o);
            }
            g.transform.parent?.children.Remove(g.transform);
        }

        static void end(Component c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null && b.awoken && !b.destroyed)
            {
                if (b.enabled && b.gameObject.activeInHierarchy && !b.gameObject.destroyed) call(b, "OnDisable");
                call(b, "OnDestroy");
            }
            c.destroyed = true;
            c.gameObject.components.Remove(c);
            routines.RemoveAll(r => r.Key == c);
        }

        internal static Coroutine start(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            Coroutine co = new Coroutine();
            co.stack.Push(routine);
            routines.Add(new KeyValuePair<MonoBehaviour, Coroutine>(owner, co));
            step(owner, co);
            return co;
        }

        static bool ready(Coroutine co)
        {
            if (co.frame >= frame) return false;
            if (co.wait is WaitForSeconds) return Time.time >= ((WaitForSeconds)co.wait).at - 1e-4f;
            if (co.wait is WWW) ((WWW)co.wait).wait();
            if (co.wait is Coroutine) return !routines.Any(r => r.Value == co.wait);
            return true;
        }

        static void step(MonoBehaviour owner, Coroutine co)
        {
            while (true)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { more = false; co.stack.Clear(); Debug.LogError(e); }
                if (!more)
                {
                    if (co.stack.Count > 0) co.stack.Pop();
                    if (co.stack.Count > 0) continue;
                    routines.RemoveAll(r => r.Value == co);
                    return;
                }
                if (top.Current is IEnumerator)
                {
                    co.stack.Push((IEnumerator)top.Current);
                    continue;
                }
                co.wait = top.Current;
                co.frame = frame;
                if (co.wait is WaitForSeconds) ((WaitForSeconds)co.wait).at = Time.time + ((WaitForSeconds)co.wait).seconds;
                return;
            }
        }

        static void triggers()
        {
            List<Collider> cols = scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).ToList();
            HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider a = cols[i], b = cols[j];
                    // Contacts come from overlapping bounding boxes tested once per frame, whereas
                    // Unity's physics tests the colliders' actual shapes.
                    if ((a.isTrigger || b.isTrigger) && (a.body || b.body) && a.transform.root != b.transform.root && Physics.overlap(a.bounds, b.bounds))
                        now.Add(Tuple.Create(a, b));
                }
            foreach (var p in now) trigger(p, touching.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter");
            foreach (var p in touching.Where(p => !now.Contains(p) && p.Item1 && p.Item2 && p.Item1.gameObject.activeInHierarchy && p.Item2.gameObject.activeInHierarchy)) trigger(p, "OnTriggerExit");
            touching = now;
        }

        static void trigger(Tuple<Collider, Collider> p, string method)
        {
            foreach (MonoBehaviour b in p.Item1.gameObject.components.OfType<MonoBehaviour>().ToList()) invoke(b, method, p.Item2, true);
            foreach (MonoBehaviour b in p.Item2.gameObject.components.OfType<MonoBehaviour>().ToList()) invoke(b, method, p.Item1, true);
        }

        static MethodInfo[] find(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            if (!methods.ContainsKey(key))
            {
                List<MethodInfo> found = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(Component); t = t.BaseType)
                    found.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(m => m.Name == name && m.GetParameters().Length <= 1));
                methods[key] = found.ToArray();
            }
            return methods[key];
        }

        internal static object call(Component c, string method) { return invoke(c, method, null, false); }

        internal static bool has(Component c, string method, object value, bool hasValue) { return pick(c, method, value, hasValue) != null; }

        static MethodInfo pick(Component c, string method, object value, bool hasValue)
        {
            MethodInfo[] ms = find(c.GetType(), method);
            MethodInfo one = ms.FirstOrDefault(m => m.GetParameters().Length == 1 && (value == null ? !m.GetParameters()[0].ParameterType.IsValueType : m.GetParameters()[0].ParameterType.IsInstanceOfType(value)));
            return hasValue && one != null ? one : ms.FirstOrDefault(m => m.GetParameters().Length == 0);
        }

        internal static object invoke(Component c, string method, object value, bool hasValue)
        {
            MethodInfo m = pick(c, method, value, hasValue);
            if (m == null) return null;
            try { return m.Invoke(c, m.GetParameters().Length == 1 ? new[] { value } : null); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
            return null;
        }

        internal static void send(GameObject g, string method, object value, bool hasValue, SendMessageOptions o, bool broadcast)
        {
            if (!g.activeInHierarchy) return;
            bool found = false;
            foreach (GameObject t in broadcast ? tree(g).Where(x => x.activeInHierarchy).ToList() : new List<GameObject> { g })
                foreach (MonoBehaviour b in t.components.OfType<MonoBehaviour>().ToList())
                    if (has(b, method, value, hasValue))
                    {
                        found = true;
                        invoke(b, method, value, hasValue);
                    }
            if (!found && o == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + method + " has no receiver!");
        }

        internal static GameObject clone(GameObject original, Vector3? position, Quaternion? rotation)
        {
            Dictionary<object, object> map = new Dictionary<object, object>();
            GameObject copy = tree(original, null, map);
            foreach (var p in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToList())
                copyFields(p.Key, p.Value, map, p.Key.GetType(), typeof(Component));
            copy.name = original.name + "(Clone)";
            if (position != null)
            {
                copy.transform.position = position.Value;
                copy.transform.rotation = rotation.Value;
            }
            if (!loading && copy.activeInHierarchy) tree(copy).Where(o => o.activeInHierarchy).SelectMany(o => o.components.ToList()).ToList().ForEach(wake);
            return copy;
        }

        static GameObject tree(GameObject src, Transform parent, Dictionary<object, object> map)
        {
            GameObject g = new GameObject(src.name, src.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            g.tag = src.tag;
            g.layer = src.layer;
            g.setActive(src.activeSelf);
            map[src] = g;
            map[src.transform] = g.transform;
            g.transform.SetParent(parent);
            g.transform.localPosition = src.transform.localPosition;
            g.transform.localRotation = src.transform.localRotation;
            g.transform.localScale = src.transform.localScale;
            foreach (Component c in src.components.Where(c => !(c is Transform)))
            {
                Component d = (Component)Activator.CreateInstance(c.GetType());
                d.gameObject = g;
                g.components.Add(d);
                map[c] = d;
            }
            foreach (Transform ch in src.transform.children) tree(ch.gameObject, g.transform, map);
            return g;
        }

        static IEnumerable<FieldInfo> fields(Type type, Type stop)
        {
            for (Type t = type; t != null && t != stop && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && serializable(f.FieldType)) yield return f;
        }

        static bool serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return serializable(t.GetGenericArguments()[0]);
            if (t.Namespace != null && t.Namespace.StartsWith("System")) return false;
            return t.IsValueType || (t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t));
        }

        static void copyFields(object src, object dst, Dictionary<object, object> map, Type type, Type stop)
        {
            foreach (FieldInfo f in fields(type, stop)) f.SetValue(dst, copy(f.GetValue(src), map));
            if (src is Behaviour) ((Behaviour)dst).enabled = ((Behaviour)src).enabled;
        }

        static object copy(object v, Dictionary<object, object> map)
        {
            if (v == null || v is string || v.GetType().IsValueType) return v;
            if (v is Object) return map.ContainsKey(v) ? map[v] : v;
            if (v is Array)
            {
                Array a = (Array)((Array)v).Clone();
                for (int i = 0; i < a.Length; i++) a.SetValue(copy(a.GetValue(i), map), i);
                return a;
            }
            if (v is IList)
            {
                IList l = (IList)Activator.CreateInstance(v.GetType());
                foreach (object o in (IList)v) l.Add(copy(o, map));
                return l;
            }
            object n = Activator.CreateInstance(v.GetType(), true);
            copyFields(v, n, map, v.GetType(), typeof(object));
            return n;
        }

        internal static void defaults(object o, int depth)
        {
            foreach (FieldInfo f in fields(o.GetType(), typeof(Component)))
            {
                if (f.GetValue(o) != null || typeof(Object).IsAssignableFrom(f.FieldType) || f.FieldType.IsValueType) continue;
                if (f.FieldType == typeof(string)) f.SetValue(o, "");
                else if (f.FieldType.IsArray) f.SetValue(o, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                else if (depth < 7 && f.FieldType.GetConstructor(Type.EmptyTypes) != null)
                {
                    object n = Activator.CreateInstance(f.FieldType);
                    if (!(n is IList)) defaults(n, depth + 1);
                    f.SetValue(o, n);
                }
            }
        }
    }

    public class WaitForSeconds
    {
        internal float seconds, at;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
        public static string loadedLevelName { get; internal set; }
        public static void LoadLevel(string name) { Engine.pending = name; }
        /// <summary>
        /// Prints the address instead of opening it in a browser as Unity does.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
    }

    public static class Debug
    {
        /// <summary>
        /// Writes to standard error rather than to Unity's console and log file.
        /// </summary>
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
        /// <summary>
        /// Draws nothing, whereas Unity shows the line in the Scene view for the given duration.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 800 by 600, whereas Unity reports the actual window or screen size.
        /// </summary>
        public const int width = 800, height = 600;
    }

    public static class Input
    {
        static Dictionary<string, float> axes = new Dictionary<string, float>();
        static bool mouse;
        public static Vector3 mousePosition { get; private set; }
        public static float GetAxis(string name) { return axes.ContainsKey(name) ? axes[name] : 0; }
        /// <summary>
        /// Same as GetAxis here; in Unity, GetAxis smooths keyboard axes over time and only
        /// GetAxisRaw returns the unsmoothed value.
        /// </summary>
        public static float GetAxisRaw(string name) { return GetAxis(name); }
        /// <summary>
        /// True while the axis set by SetAxis is non-zero, whereas Unity reads the button as mapped
        /// in its input settings.
        /// </summary>
        public static bool GetButton(string name) { return GetAxis(name) != 0; }
        /// <summary>
        /// Only the left button can be down; buttons 1 and 2 always read false, unlike Unity.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && mouse; }
        public static void SetAxis(string name, float value) { axes[name] = value; }
        public static void SetMouse(Vector3 position, bool down)
        {
            mousePosition = position;
            mouse = down;
        }
    }

    public static class Resources
    {
        static Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        public static Object Load(string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            // A png yields a texture carrying only its name, and a prefab file yields an empty
            // object named by the path, whereas Unity loads the asset's contents.
            if (!loaded.ContainsKey(path) && File.Exists(file + ".png")) loaded[path] = new Texture2D { name = path };
            if (!loaded.ContainsKey(path) && File.Exists(file + ".prefab")) loaded[path] = Engine.Prefab(path);
            return loaded.ContainsKey(path) ? loaded[path] : null;
        }
    }

    public static class PlayerPrefs
    {
        static string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        /// <summary>
        /// Keeps ints only, as key=value lines in PlayerPrefs.txt beside the program. Nothing
        /// reaches the file until Save is called, whereas Unity also writes preferences when the
        /// application quits.
        /// </summary>
        static Dictionary<string, int> prefs = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
        public static int GetInt(string key, int value = 0) { return prefs.ContainsKey(key) ? prefs[key] : value; }
        public static void SetInt(string key, int value) { prefs[key] = value; }
        public static void Save() { File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value)); }
    }
}
