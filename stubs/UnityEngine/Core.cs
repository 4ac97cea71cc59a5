// Stand-in for the Unity engine API: objects, components, transforms, the player loop, coroutines, time and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
    public enum Space { World, Self }

    public class Object
    {
        internal bool destroyed;
        internal bool keepOnLoad;
        string _name = "";
        public virtual string name { get { return _name; } set { _name = value; } }
        internal virtual bool Alive { get { return !destroyed; } }

        public override string ToString() { return name + " (" + GetType().Name + ")"; }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && !Alive; }
        public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }

        public static bool operator ==(Object a, Object b)
        {
            if (a is null && b is null) return true;
            if (b is null) return !a.Alive;
            if (a is null) return !b.Alive;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !(o is null) && o.Alive; }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (obj is null) return;
            Engine.pendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }
        public static void DestroyImmediate(Object obj) { if (!(obj is null)) obj.DestroyNow(); }
        internal virtual void DestroyNow() { destroyed = true; }
        public static void DontDestroyOnLoad(Object target)
        {
            if (target is Component c) target = c.gameObject;
            if (target is GameObject g) g.transform.root.gameObject.keepOnLoad = true; else if (!(target is null)) target.keepOnLoad = true;
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original, null, null, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Engine.Clone(original, null, null, parent); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Engine.Clone(original, position, rotation, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Engine.Clone(original, position, rotation, parent); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Clone(original, position, rotation, null); }

        public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }
        public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
        public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
        public static Object[] FindObjectsOfType(Type type)
        {
            if (typeof(GameObject).IsAssignableFrom(type)) return Engine.SceneObjects().Where(g => g.activeInHierarchy).ToArray();
            return Engine.All<Component>().Where(type.IsInstanceOfType).ToArray();
        }
    }

    public class TextAsset : Object
    {
        public TextAsset() { }
        public TextAsset(string text) { this.text = text; }
        public string text { get; private set; }
        public byte[] bytes { get { return System.Text.Encoding.UTF8.GetBytes(text ?? ""); } }
        public override string ToString() { return text; }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isPrefab;
        bool _active = true;
        Transform _transform;
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, new Type[0]) { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            isPrefab = Engine.makingPrefabs;
            Type tt = components.FirstOrDefault(t => typeof(Transform).IsAssignableFrom(t)) ?? typeof(Transform);
            _transform = (Transform)Engine.Attach(this, tt);
            Engine.objects.Add(this);
            foreach (Type t in components) if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }

        internal override bool Alive { get { return !destroyed; } }
        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return _transform; } }
        public bool activeSelf { get { return _active; } }
        public bool activeInHierarchy { get { return _active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            if (_active == value) return;
            _active = value;
            Engine.Sync(this);
        }
        [Obsolete] public bool active { get { return activeSelf; } set { SetActive(value); } }

        public bool CompareTag(string t) { return tag == t; }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type.IsInstanceOfType(_transform)) return _transform;
                Transform old = _transform;
                _transform = (Transform)Engine.Attach(this, type);
                components.Remove(_transform); components[components.IndexOf(old)] = _transform;
                _transform.CopyFrom(old);
                return _transform;
            }
            Component c = Engine.Attach(this, type);
            Engine.Sync(this);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c) && c.Alive); }
        public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type && c.Alive); }
        public T[] GetComponents<T>() { return components.Where(c => c is T && c.Alive).Cast<T>().ToArray(); }
        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }
        static void Collect<T>(GameObject g, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !g.activeInHierarchy) return;
            list.AddRange(g.GetComponents<T>());
            foreach (Transform c in g.transform.children.ToArray()) Collect(c.gameObject, includeInactive, list);
        }
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
                if (t.gameObject.activeInHierarchy) { T c = t.gameObject.GetComponent<T>(); if (c != null) return c; }
            return default(T);
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool any = false;
            // Receivers run here even while the object is inactive, whereas Unity sends no
            // messages to inactive objects, though disabled behaviours on active objects still
            // receive them in both.
            foreach (MonoBehaviour m in components.OfType<MonoBehaviour>().ToArray())
                if (m.Alive && Engine.Call(m, methodName, value)) any = true;
            if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        internal override void DestroyNow()
        {
            if (destroyed) return;
            foreach (Transform c in transform.children.ToArray()) c.gameObject.DestroyNow();
            foreach (Component c in components.ToArray()) if (!(c is Transform)) c.DestroyNow();
            destroyed = true;
            if (transform.parent != null) transform.parent.children.Remove(transform);
            Engine.objects.Remove(this);
        }

        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
                foreach (GameObject r in Engine.SceneObjects().Where(g => (!name.StartsWith("/") || g.transform.parent == null) && g.activeInHierarchy && g.name == parts[0]))
                {
                    Transform t = r.transform.Find(parts[1]);
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            return Engine.SceneObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }
        public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.SceneObjects().Where(g => g.tag == tag && g.activeInHierarchy).ToArray(); }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public override string name { get { return go.name; } set { go.name = value; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }
        internal override bool Alive { get { return !destroyed && !(go is null) && !go.destroyed; } }

        internal virtual void OnEngineFrame() { }
        internal virtual void OnEngineAdded() { }

        public bool CompareTag(string t) { return go.tag == t; }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public Component GetComponent(Type type) { return go.GetComponent(type); }
        public Component GetComponent(string type) { return go.GetComponent(type); }
        public T[] GetComponents<T>() { return go.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return go.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
        public void SendMessage(string methodName) { go.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { go.SendMessage(methodName, value, options); }

        internal override void DestroyNow()
        {
            // Destroying a Transform is silently ignored in this stub, while Unity refuses it with
            // a logged error that asks for the GameObject to be destroyed instead.
            if (destroyed || this is Transform) return;
            if (this is MonoBehaviour m) Engine.Shutdown(m);
            destroyed = true;
            go.components.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        public bool enabled
        {
            get { return _enabled; }
            set { if (_enabled == value) return; _enabled = value; if (this is MonoBehaviour m && !(go is null)) Engine.Sync(m); }
        }
        public bool isActiveAndEnabled { get { return _enabled && go.activeInHierarchy; } }
    }

    public class Coroutine : YieldInstruction
    {
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal MonoBehaviour owner;
        internal string method;
        internal object wait;
        internal float until;
        internal bool done;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, isOn;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo mi = Engine.Find(GetType(), methodName);
            // A name with no matching method leaves mi null and throws a NullReferenceException in
            // this stub, whereas Unity logs an error that the coroutine couldn't be started.
            var e = (IEnumerator)mi.Invoke(this, mi.GetParameters().Length == 0 ? null : new[] { value });
            return Engine.StartCoroutine(this, e, methodName);
        }

        public void Invoke(string methodName, float time) { Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, at = Time.time + time, repeat = -1 }); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, at = Time.time + time, repeat = repeatRate }); }
        public static void print(object message) { Debug.Log(message); }
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform _parent;
        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        internal void CopyFrom(Transform old)
        {
            localPosition = old.localPosition; localRotation = old.localRotation; localScale = old.localScale;
            _parent = old._parent;
            if (_parent != null) _parent.children[_parent.children.IndexOf(old)] = this;
            children.AddRange(old.children);
            foreach (Transform c in children) c._parent = this;
        }

        public Transform parent { get { return _parent; } set { SetParent(value, true); } }
        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position; Quaternion rot = rotation; Vector3 scale = lossyScale;
            bool wasActive = go.activeInHierarchy;
            if (_parent != null) _parent.children.Remove(this);
            _parent = p;
            if (p != null) p.children.Add(this);
            if (worldPositionStays)
            {
                position = pos; rotation = rot;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                localScale = new Vector3(scale.x / ps.x, scale.y / ps.y, scale.z / ps.z);
            }
            if (wasActive != go.activeInHierarchy) Engine.Sync(go);
        }
        public Transform root { get { Transform t = this; while (t._parent != null) t = t._parent; return t; } }
        public int childCount { get { return children.Count; } }
        /// <summary>
        /// An index out of range throws ArgumentOutOfRangeException from the list here, where Unity
        /// throws a UnityException saying the child is out of bounds.
        /// </summary>
        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
        public Transform Find(string n)
        {
            string[] parts = n.Split(new[] { '/' }, 2);
            Transform c = children.FirstOrDefault(t => t.go.name == parts[0]);
            return c == null || parts.Length == 1 ? c : c.Find(parts[1]);
        }

        public Vector3 position
        {
            get { return _parent == null ? localPosition : _parent.TransformPoint(localPosition); }
            set { localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
            set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
        public Vector3 lossyScale { get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
        public Vector3 up { get { return rotation * Vector3.up; } set { rotation = Quaternion.FromToRotation(Vector3.up, value); } }
        public Vector3 right { get { return rotation * Vector3.right; } set { rotation = Quaternion.FromToRotation(Vector3.right, value); } }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 local = localPosition + localRotation * Vector3.Scale(localScale, p);
            return _parent == null ? local : _parent.TransformPoint(local);
        }
        public Vector3 TransformPoint(float x, float y, float z) { return TransformPoint(new Vector3(x, y, z)); }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 local = (_parent == null ? p : _parent.InverseTransformPoint(p)) - localPosition;
            local = Quaternion.Inverse(localRotation) * local;
            return new Vector3(local.x / localScale.x, local.y / localScale.y, local.z / localScale.z);
        }
        public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

        public void Translate(Vector3 t) { Translate(t, Space.Self); }
        public void Translate(Vector3 t, Space relativeTo) { position += relativeTo == Space.Self ? TransformDirection(t) : t; }
        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
        public void Translate(float x, float y, float z, Space relativeTo) { Translate(new Vector3(x, y, z), relativeTo); }
        public void Rotate(Vector3 euler) { Rotate(euler, Space.Self); }
        public void Rotate(Vector3 euler, Space relativeTo)
        {
            Quaternion q = Quaternion.Euler(euler);
            if (relativeTo == Space.Self) localRotation = localRotation * q;
            else rotation = q * rotation;
        }
        public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
        public void Rotate(float x, float y, float z, Space relativeTo) { Rotate(new Vector3(x, y, z), relativeTo); }
        public void Rotate(Vector3 axis, float angle) { Rotate(axis, angle, Space.Self); }
        public void Rotate(Vector3 axis, float angle, Space relativeTo)
        {
            if (relativeTo == Space.Self) localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
            else rotation = Quaternion.AngleAxis(angle, axis) * rotation;
        }
        public void LookAt(Transform target) { LookAt(target.position, Vector3.up); }
        public void LookAt(Transform target, Vector3 worldUp) { LookAt(target.position, worldUp); }
        public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }
        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            Vector3 d = worldPosition - position;
            if (d.sqrMagnitude > 1e-12f) rotation = Quaternion.LookRotation(d, worldUp);
        }
    }

    /// <summary>The host's side of the stand-in: scenes, prefabs, resources and the player loop.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static bool makingPrefabs;
        static bool building;
        static readonly Dictionary<string, List<Object>> resources = new Dictionary<string, List<Object>>(StringComparer.OrdinalIgnoreCase);
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>(StringComparer.OrdinalIgnoreCase);
        internal static string pendingScene;
        internal static string sceneName = "";
        static float fixedAccumulator;

        internal class Invocation { public MonoBehaviour owner; public string method; public float at, repeat; }

        /// <summary>Exceptions thrown by the game's messages and coroutines (logged, as Unity does).</summary>
        public static readonly List<string> Errors = new List<string>();

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }
        public static void RegisterResource(string path, Object asset)
        {
            if (!resources.TryGetValue(path, out List<Object> list)) resources[path] = list = new List<Object>();
            list.Add(asset);
        }
        internal static Object[] Resource(string path)
        {
            return resources.TryGetValue(path, out List<Object> list) ? list.ToArray() : new Object[0];
        }
        internal static IEnumerable<Object> ResourcesUnder(string folder)
        {
            string prefix = folder.TrimEnd('/') + "/";
            return resources.Where(kv => kv.Key.StartsWith(prefix, StringComparison.OrdinalIgnoreCase) || folder == "").SelectMany(kv => kv.Value);
        }

        /// <summary>Creates objects outside any scene (prefabs): they are not found, run no messages and survive scene loads.</summary>
        public static T Prefab<T>(Func<T> make)
        {
            bool was = makingPrefabs;
            makingPrefabs = true;
            try { return make(); } finally { makingPrefabs = was; }
        }

        /// <summary>Clears the whole world: every object, resource, scene, timer and the clock.</summary>
        public static void Reset()
        {
            foreach (GameObject g in objects) { g.destroyed = true; foreach (Component c in g.components) c.destroyed = true; }
            objects.Clear(); behaviours.Clear(); pendingDestroys.Clear(); invokes.Clear(); coroutines.Clear();
            resources.Clear(); scenes.Clear(); Errors.Clear();
            pendingScene = null; sceneName = ""; fixedAccumulator = 0;
            Time.Reset(); Input.Reset(); PlayerPrefs.Reload();
        }

        /// <summary>Builds the named scene at once, in place of the current one.</summary>
        public static void LoadScene(string name)
        {
            if (!scenes.TryGetValue(name, out Action build)) { Debug.LogError("Scene '" + name + "' couldn't be loaded"); return; }
            foreach (GameObject g in objects.ToArray()) if (!g.isPrefab && !g.keepOnLoad && g.transform.parent == null) g.DestroyNow();
            invokes.RemoveAll(i => !i.owner.Alive);
            sceneName = scenes.Keys.First(k => k.Equals(name, StringComparison.OrdinalIgnoreCase));
            building = true;
            try { build(); } finally { building = false; }
            foreach (GameObject g in objects.ToArray()) if (!g.isPrefab && g.transform.parent == null) Sync(g);
        }

        internal static IEnumerable<GameObject> SceneObjects() { return objects.Where(g => !g.isPrefab && !g.destroyed).ToArray(); }
        /// <summary>Every object of the scene, inactive ones too (for the host).</summary>
        public static GameObject[] SceneObjectsWithInactive() { return SceneObjects().ToArray(); }

        internal static IEnumerable<T> All<T>()
        {
            return objects.Where(g => !g.isPrefab && !g.destroyed && g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
        }

        internal static Component Attach(GameObject g, Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.go = g;
            g.components.Add(c);
            Serializer.FillDefaults(c);
            if (c is MonoBehaviour m) behaviours.Add(m);
            c.OnEngineAdded();
            foreach (RequireComponent rc in type.GetCustomAttributes<RequireComponent>(true))
                foreach (Type t in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                    if (t != null && g.GetComponent(t) == null) g.AddComponent(t);
            return c;
        }

        /// <summary>Runs Awake, OnEnable and OnDisable for what changed in the object's hierarchy.</summary>
        internal static void Sync(GameObject g)
        {
            if (building || g.isPrefab || g.destroyed) return;
            foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().ToArray()) Sync(m);
            foreach (Transform c in g.transform.children.ToArray()) Sync(c.gameObject);
        }

        internal static void Sync(MonoBehaviour m)
        {
            if (building || m.go.isPrefab || !m.Alive) return;
            bool active = m.go.activeInHierarchy;
            if (active && !m.awoken) { m.awoken = true; Call(m, "Awake", null); }
            if (!m.Alive) return;
            bool on = active && m.enabled;
            if (on && !m.isOn) { m.isOn = true; Call(m, "OnEnable", null); }
            else if (!on && m.isOn) { m.isOn = false; Call(m, "OnDisable", null); }
            if (!active) foreach (Coroutine c in m.coroutines) c.done = true;
        }

        internal static void Shutdown(MonoBehaviour m)
        {
            if (m.isOn) { m.isOn = false; Call(m, "OnDisable", null); }
            if (m.awoken) Call(m, "OnDestroy", null);
            foreach (Coroutine c in m.coroutines) c.done = true;
            invokes.RemoveAll(i => i.owner == (object)m);
            behaviours.Remove(m);
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo mi)) return mi;
            for (Type t = type; t != null && mi == null; t = t.BaseType)
                mi = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                      .Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            return methods[(type, name)] = mi;
        }

        /// <summary>Calls a message on a behaviour as Unity does; an exception is logged, not thrown.</summary>
        internal static bool Call(MonoBehaviour m, string name, object arg)
        {
            MethodInfo mi = Find(m.GetType(), name);
            if (mi == null) return false;
            try
            {
                object r = mi.Invoke(m, mi.GetParameters().Length == 0 ? null : new[] { arg });
                if (r is IEnumerator e) StartCoroutine(m, e, name);
            }
            catch (TargetInvocationException ex) { LogException(ex.InnerException); }
            return true;
        }

        public static void LogException(Exception ex)
        {
            string line = ex.GetType().Name + ": " + ex.Message + " " + ex.StackTrace?.Split('\n').FirstOrDefault()?.Trim();
            Errors.Add(line);
            Console.WriteLine(line);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
        {
            var co = new Coroutine { owner = owner, method = method };
            if (routine == null) { co.done = true; return co; }
            co.stack.Push(routine);
            owner.coroutines.Add(co);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        static bool Waiting(Coroutine co, bool endOfFrame)
        {
            object w = co.wait;
            if (w is WaitForEndOfFrame) return !endOfFrame;
            if (endOfFrame) return true;
            if (w is WaitForSeconds) return Time.time < co.until;
            if (w is WaitForSecondsRealtime) return Time.realtimeSinceStartup < co.until;
            if (w is Coroutine c) return !c.done;
            if (w is CustomYieldInstruction y) return y.keepWaiting;
            return false;
        }

        static void Step(Coroutine co)
        {
            while (!co.done)
            {
                // A coroutine on an inactive or destroyed owner just ends here without a message,
                // while Unity logs an error when StartCoroutine is called on an inactive object.
                if (!co.owner.Alive || !co.owner.go.activeInHierarchy) { co.done = true; break; }
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception ex) { LogException(ex); co.done = true; break; }
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) co.done = true;
                    continue;
                }
                object cur = top.Current;
                if (cur is IEnumerator nested && !(cur is CustomYieldInstruction)) { co.stack.Push(nested); continue; }
                co.wait = cur;
                if (cur is WaitForSeconds ws) co.until = Time.time + ws.seconds;
                if (cur is WaitForSecondsRealtime wr) co.until = Time.realtimeSinceStartup + wr.waitTime;
                break;
            }
            if (co.done) { co.owner.coroutines.Remove(co); coroutines.Remove(co); }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done) { co.owner.coroutines.Remove(co); coroutines.Remove(co); continue; }
                if (!Waiting(co, endOfFrame)) Step(co);
            }
        }

        static IEnumerable<MonoBehaviour> Running()
        {
            return behaviours.Where(m => m.isOn && m.started && m.Alive && m.enabled && m.go.activeInHierarchy).ToArray();
        }

        /// <summary>Runs one frame of the player loop (0.02 s of unscaled time).</summary>
        public static void Frame()
        {
            Time.BeginFrame();
            foreach (MonoBehaviour m in behaviours.Where(b => b.isOn && !b.started).ToArray())
                if (m.isOn && !m.started && m.Alive) { m.started = true; Call(m, "Start", null); }
            fixedAccumulator += Time.deltaTime;
            while (fixedAccumulator >= Time.fixedDeltaTime - 1e-6f && Time.timeScale > 0)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Time.inFixed = true;
                foreach (MonoBehaviour m in Running()) if (m.isOn && m.Alive) Call(m, "FixedUpdate", null);
                Physics.EngineStep();
                Time.inFixed = false;
            }
            foreach (MonoBehaviour m in Running()) if (m.isOn && m.Alive) Call(m, "Update", null);
            RunCoroutines(false);
            foreach (Invocation i in invokes.ToArray())
            {
                if (Time.time + 1e-5f < i.at || !invokes.Contains(i)) continue;
                if (i.repeat >= 0) i.at += Mathf.Max(i.repeat, 0.0001f); else invokes.Remove(i);
                // A method name with no match makes Call return false and nothing is logged,
                // unlike Unity, which logs that the invoked method couldn't be called.
                if (i.owner.Alive) Call(i.owner, i.method, null);
            }
            foreach (Component c in All<Component>())
                if (c.Alive && (!(c is Behaviour b) || b.enabled)) c.OnEngineFrame();
            foreach (MonoBehaviour m in Running()) if (m.isOn && m.Alive) Call(m, "LateUpdate", null);
            RunCoroutines(true);
            foreach (var d in pendingDestroys.ToArray())
                if (d.Value <= Time.time + 1e-5f) { pendingDestroys.Remove(d); d.Key.DestroyNow(); }
            Input.EndFrame();
            if (pendingScene != null) { string s = pendingScene; pendingScene = null; LoadScene(s); }
        }

        /// <summary>Runs frames for that many seconds of unscaled time.</summary>
        public static void Run(float seconds)
        {
            int n = Mathf.Max(1, Mathf.RoundToInt(seconds / Time.fixedDeltaTime));
            for (int i = 0; i < n; i++) Frame();
        }

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation, Transform parent)
        {
            if (original is null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original is Component oc ? oc.gameObject : original as GameObject;
            if (src == null) { var copy = (Object)Activator.CreateInstance(original.GetType()); Serializer.Copy(original, copy, null); copy.name = original.name + "(Clone)"; return copy; }
            var map = new Dictionary<Object, Object>();
            bool was = makingPrefabs;
            makingPrefabs = true;
            GameObject clone;
            try { clone = CloneTree(src, map); } finally { makingPrefabs = was; }
            foreach (var kv in map) if (kv.Key is Component c && !(kv.Key is Transform)) Serializer.Copy(c, (Component)kv.Value, map);
            foreach (GameObject g in map.Values.OfType<GameObject>()) g.isPrefab = false;
            clone.name = src.name + "(Clone)";
            if (parent != null) clone.transform.SetParent(parent, position.HasValue);
            if (position.HasValue) { clone.transform.position = position.Value; clone.transform.rotation = rotation.Value; }
            Sync(clone);
            return original is Component ? map[original] : clone;
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var g = new GameObject(src.name, src.transform.GetType());
            map[src] = g;
            map[src.transform] = g.transform;
            g.tag = src.tag; g.layer = src.layer; g.SetActive(src.activeSelf);
            g.transform.localPosition = src.transform.localPosition;
            g.transform.localRotation = src.transform.localRotation;
            g.transform.localScale = src.transform.localScale;
            foreach (Component c in src.components.Where(c => !(c is Transform) && c.Alive).ToArray())
            {
                var nc = (Component)Activator.CreateInstance(c.GetType());
                nc.go = g; g.components.Add(nc);
                if (nc is MonoBehaviour m) behaviours.Add(m);
                map[c] = nc;
            }
            foreach (Transform child in src.transform.children.ToArray())
                CloneTree(child.gameObject, map).transform.SetParent(g.transform, false);
            return g;
        }
    }

    /// <summary>What Unity's serializer does: empty values for serialized fields, and copies for Instantiate.</summary>
    static class Serializer
    {
        static bool Serialized(FieldInfo f)
        {
            return !f.IsStatic && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || f.IsDefined(typeof(SerializeField)));
        }
        static IEnumerable<FieldInfo> Fields(Type t, bool all)
        {
            for (; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (all ? !f.IsStatic && !f.IsInitOnly : Serialized(f)) yield return f;
        }
        static bool IsEngineType(Type t) { return t.Assembly == typeof(Object).Assembly; }
        static bool IsSerializableClass(Type t)
        {
            return t.IsClass && !typeof(Object).IsAssignableFrom(t) && t != typeof(string) && t.IsDefined(typeof(SerializableAttribute), false) && !t.IsArray && !IsEngineType(t) && t.GetConstructor(Type.EmptyTypes) != null;
        }

        internal static void FillDefaults(object o, int depth = 0)
        {
            if (depth > 7 || IsEngineType(o.GetType())) return;
            foreach (FieldInfo f in Fields(o.GetType(), false))
            {
                object v = f.GetValue(o);
                Type t = f.FieldType;
                if (v == null)
                {
                    if (t == typeof(string)) f.SetValue(o, "");
                    else if (t.IsArray) f.SetValue(o, Array.CreateInstance(t.GetElementType(), 0));
                    else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(o, Activator.CreateInstance(t));
                    else if (IsSerializableClass(t)) { object n = Activator.CreateInstance(t); FillDefaults(n, depth + 1); f.SetValue(o, n); }
                }
                else if (t.IsArray && IsSerializableClass(t.GetElementType()))
                {
                    var a = (Array)v;
                    for (int i = 0; i < a.Length; i++)
                        if (a.GetValue(i) == null) { object n = Activator.CreateInstance(t.GetElementType()); FillDefaults(n, depth + 1); a.SetValue(n, i); }
                }
            }
        }

        internal static void Copy(object from, object to, Dictionary<Object, Object> map)
        {
            bool all = IsEngineType(from.GetType());
            foreach (FieldInfo f in Fields(from.GetType(), all))
                f.SetValue(to, Value(f.GetValue(from), map, all, 0));
            if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
        }

        static object Value(object v, Dictionary<Object, Object> map, bool shallow, int depth)
        {
            if (v == null) return null;
            if (v is Object o) return map != null && map.TryGetValue(o, out Object n) ? n : o;
            if (shallow || depth > 7) return v;
            Type t = v.GetType();
            if (v is Array a)
            {
                Array c = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) c.SetValue(Value(a.GetValue(i), map, false, depth + 1), i);
                return c;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var l = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)v) l.Add(Value(e, map, false, depth + 1));
                return l;
            }
            if (IsSerializableClass(t))
            {
                object c = Activator.CreateInstance(t);
                foreach (FieldInfo f in Fields(t, false)) f.SetValue(c, Value(f.GetValue(v), map, false, depth + 1));
                return c;
            }
            // Any other value is passed through as is, so a Dictionary or a class without
            // [Serializable] in a serialized field ends up shared by original and clone; Unity
            // does not serialize such types, and the clone keeps its own initial value.
            return v;
        }
    }
}
