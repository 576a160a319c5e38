// Stand-in for the Unity engine (UnityEngine): objects, GameObjects and components, the transform
// hierarchy, messages sent by name, and Engine, the host hook that ticks frames in place of the player.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Imitates the engine's object model in managed code. Each new GameObject joins Engine's
    /// static object list, and its components receive messages such as Awake, Start and Update
    /// through a reflection lookup cached by type, name and argument count. Engine.Step plays one
    /// frame in a fixed order: Start, Update, async operations, due coroutines, FixedUpdate and
    /// Physics2D, then the objects queued by Destroy. Destroyed objects stay reachable but compare
    /// equal to null. Reset marks everything destroyed and empties every shared list.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }
    /// <summary>
    /// The type argument is dropped, so AddComponent here never adds the required components,
    /// whereas Unity adds them automatically.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute { public RequireComponent(Type t) { } }

    public class Object
    {
        string m_name = "";
        internal bool destroyed;
        public virtual string name { get { return m_name; } set { m_name = value; } }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        /// <summary>Destroyed at the end of the frame, as in Unity.</summary>
        public static void Destroy(Object obj) { if (!IsNull(obj)) Engine.pendingDestroy.Add(obj); }
        public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) obj.DestroyNow(); }
        /// <summary>
        /// The body is empty: Unity moves the object to a scene that survives scene loads, but
        /// Engine.Reset destroys it like any other.
        /// </summary>
        public static void DontDestroyOnLoad(Object obj) { }
        internal virtual void DestroyNow() { destroyed = true; }

        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
        public static Object Instantiate(Object original)
        {
            GameObject go = original as GameObject;
            Component c = original as Component;
            // A null original fails here with a NullReferenceException at GetType, where Unity
            // throws an ArgumentException.
            if (go == null && c == null)
            {
                // Only the name carries over to the new instance, whereas Unity also copies the
                // serialized fields of such an object.
                Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
                copy.name = original.name;
                return copy;
            }
            GameObject clone = Clone(go ?? c.gameObject, null);
            clone.name += "(Clone)";
            if (go != null) return clone;
            return clone.GetComponent(c.GetType());
        }

        static GameObject Clone(GameObject src, Transform parent)
        {
            GameObject go = new GameObject(src.name);
            go.activeSelf = false;
            go.layer = src.layer;
            go.tag = src.tag;
            RectTransform rt = src.transform as RectTransform;
            if (rt != null) go.AddComponent<RectTransform>().sizeDelta = rt.sizeDelta;
            go.transform.SetParent(parent, false);
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                Component n = go.AddComponent(c.GetType());
                for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        // a copy's click event starts empty: there are no listeners set up in an editor to copy
                        if (f.FieldType == typeof(UI.Button.ButtonClickedEvent)) continue;
                        // Values are copied by reference, so a list stays shared with the
                        // original, and a reference into the copied hierarchy still points at the
                        // original; Unity deep-copies serialized data and remaps such references
                        // to the clone.
                        if (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) f.SetValue(n, f.GetValue(c));
                    }
                }
            }
            foreach (Transform child in src.transform.children) Clone(child.gameObject, go.transform);
            go.SetActive(src.activeSelf);
            return go;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        Transform m_transform;
        public bool activeSelf { get; internal set; }
        public int layer;
        /// <summary>
        /// Any string is accepted as a tag here, while Unity throws for a tag that is not defined.
        /// </summary>
        public string tag = "Untagged";

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            activeSelf = true;
            m_transform = new Transform();
            Attach(m_transform);
            Engine.objects.Add(this);
            foreach (Type t in components) AddComponent(t);
        }

        public Transform transform { get { return m_transform; } }
        public bool activeInHierarchy { get { return activeSelf && (m_transform.parent == null || m_transform.parent.gameObject.activeInHierarchy); } }

        void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform) || type == typeof(Transform))
            {
                if (type == typeof(RectTransform) && !(m_transform is RectTransform))
                {
                    RectTransform rt = new RectTransform();
                    m_transform.MoveTo(rt);
                    components[components.IndexOf(m_transform)] = rt;
                    rt.gameObject = this;
                    m_transform = rt;
                }
                return m_transform;
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            // Only Awake is sent. OnEnable is never sent anywhere here, while Unity calls it right
            // after Awake and whenever an object becomes enabled.
            if (activeInHierarchy) Engine.Awake(c);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }
        public T[] GetComponents<T>() { return components.FindAll(c => c is T && !c.destroyed).ConvertAll(c => (T)(object)c).ToArray(); }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> list = new List<T>();
            Collect(list, includeInactive);
            return list.ToArray();
        }
        void Collect<T>(List<T> list, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return;
            list.AddRange(GetComponents<T>());
            foreach (Transform child in m_transform.children) child.gameObject.Collect(list, includeInactive);
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (activeInHierarchy) Engine.AwakeTree(this);
            else if (was) Engine.DisableTree(this);
        }

        /// <summary>
        /// A name that no behaviour implements is silently ignored here, while Unity's default
        /// options log an error when there is no receiver.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component c in components.ToArray())
            {
                if (c is MonoBehaviour) Engine.Send(c, methodName, value == null ? new object[0] : new object[] { value });
            }
        }

        /// <summary>
        /// The name is compared whole, so a path with "/" finds nothing here, while Unity walks the
        /// hierarchy along such a path.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Engine.objects.Find(o => o.name == name && o.activeInHierarchy);
        }
        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.objects.Find(o => o.tag == tag && o.activeInHierarchy);
        }

        internal override void DestroyNow()
        {
            foreach (Transform child in m_transform.children.ToArray()) child.gameObject.DestroyNow();
            foreach (Component c in components.ToArray()) c.DestroyNow();
            m_transform.SetParent(null);
            Engine.objects.Remove(this);
            destroyed = true;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }

        internal override void DestroyNow()
        {
            if (destroyed) return;
            if (this is MonoBehaviour && Engine.awoken.Contains(this))
            {
                if (((MonoBehaviour)this).isActiveAndEnabled) Engine.Send(this, "OnDisable", new object[0]);
                Engine.Send(this, "OnDestroy", new object[0]);
            }
            destroyed = true;
            gameObject.components.Remove(this);
            Engine.awoken.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain field, so setting it sends no OnEnable or OnDisable, unlike Unity's
        /// enabled property.
        /// </summary>
        public bool enabled = true;
        public bool isActiveAndEnabled { get { return enabled && gameObject.activeInHierarchy; } }
    }

    public class Coroutine
    {
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal MonoBehaviour owner;
        internal object waitFor;
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs the routine at once up to its first yield, then once a frame from Engine.Step.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // The routine runs even on an inactive object, while Unity refuses to start a
            // coroutine there and logs an error.
            Coroutine co = new Coroutine { owner = this };
            co.stack.Push(routine);
            Engine.coroutines.Add(co);
            Engine.Resume(co);
            return co;
        }
        public void StopCoroutine(Coroutine co) { Engine.coroutines.Remove(co); }
        public void StopAllCoroutines() { Engine.coroutines.RemoveAll(co => co.owner == this); }
    }

    public class Transform : Component
    {
        Transform m_parent;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        internal void MoveTo(Transform other)
        {
            other.localPosition = localPosition;
            other.localRotation = localRotation;
            other.localScale = localScale;
            other.children = children;
            foreach (Transform c in children) c.m_parent = other;
            if (m_parent != null) m_parent.children[m_parent.children.IndexOf(this)] = other;
            other.m_parent = m_parent;
        }

        public Transform parent { get { return m_parent; } set { SetParent(value); } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public int GetSiblingIndex() { return m_parent == null ? 0 : m_parent.children.IndexOf(this); }

        public void SetParent(Transform parent) { SetParent(parent, true); }
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            if (m_parent != null) m_parent.children.Remove(this);
            m_parent = parent;
            if (parent != null) parent.children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
            }
        }

        public Vector3 lossyScale { get { return m_parent == null ? localScale : Vector3.Scale(m_parent.lossyScale, localScale); } }
        public Quaternion rotation
        {
            get { return m_parent == null ? localRotation : m_parent.rotation * localRotation; }
            set { localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
        }
        public Vector3 position
        {
            get { return m_parent == null ? localPosition : m_parent.TransformPoint(localPosition); }
            set { localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
        }

        public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale;
            Vector3 l = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(s.x == 0 ? 0 : l.x / s.x, s.y == 0 ? 0 : l.y / s.y, s.z == 0 ? 0 : l.z / s.z);
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }

        /// <summary>Finds a descendant by a path of child names, "a/b".</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.Find(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    /// <summary>
    /// The stand-in's host hook (not a Unity API): Step plays one frame, Reset drops the whole scene.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly HashSet<Component> awoken = new HashSet<Component>();
        internal static readonly HashSet<Component> started = new HashSet<Component>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<AsyncOperation> operations = new List<AsyncOperation>();
        internal static event Action reset;
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            // Coroutines started during this frame first resume on the next one.
            Coroutine[] running = coroutines.ToArray();
            foreach (MonoBehaviour mb in Behaviours())
            {
                if (started.Add(mb)) Send(mb, "Start", new object[0]);
            }
            foreach (MonoBehaviour mb in Behaviours())
            {
                if (started.Contains(mb) && mb.isActiveAndEnabled && !mb.destroyed) Send(mb, "Update", new object[0]);
            }
            foreach (AsyncOperation op in operations.ToArray()) op.Advance();
            foreach (Coroutine co in running)
            {
                // A coroutine of an inactive object is only skipped here and resumes once the
                // object is active again, while Unity stops all of its coroutines on deactivation.
                if (coroutines.Contains(co) && !co.owner.destroyed && co.owner.gameObject.activeInHierarchy && Ready(co)) Resume(co);
            }
            // FixedUpdate runs exactly once per Step, after Update, while Unity runs it zero or
            // more times per frame at a fixed timestep, before Update.
            foreach (MonoBehaviour mb in Behaviours())
            {
                if (started.Contains(mb) && !mb.destroyed) Send(mb, "FixedUpdate", new object[0]);
            }
            Physics2D.Step(deltaTime);
            // objects destroyed from OnDisable or OnDestroy here go at the same frame's end
            while (pendingDestroy.Count > 0)
            {
                Object[] batch = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (Object o in batch) DestroyImmediateQuiet(o);
            }
        }

        static void DestroyImmediateQuiet(Object o) { if (o) o.DestroyNow(); }

        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            objects.Clear();
            awoken.Clear();
            started.Clear();
            coroutines.Clear();
            pendingDestroy.Clear();
            operations.Clear();
            Time.deltaTime = 0;
            Time.time = 0;
            if (reset != null) reset();
        }

        static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components) if (c is MonoBehaviour && ((MonoBehaviour)c).enabled) list.Add((MonoBehaviour)c);
            }
            return list;
        }

        internal static void Awake(Component c)
        {
            if (c is MonoBehaviour && awoken.Add(c)) Send(c, "Awake", new object[0]);
        }

        internal static void AwakeTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray()) Awake(c);
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf) AwakeTree(child.gameObject);
            }
        }

        /// <summary>OnDisable for the enabled behaviours of a tree that has just gone inactive.</summary>
        internal static void DisableTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour && ((MonoBehaviour)c).enabled && awoken.Contains(c)) Send(c, "OnDisable", new object[0]);
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf) DisableTree(child.gameObject);
            }
        }

        /// <summary>Calls a message method by name, public or private, looking up the class chain.</summary>
        internal static void Send(Component c, string name, object[] args)
        {
            MethodInfo m = Find(c.GetType(), name, args.Length);
            if (m != null)
            {
                try { m.Invoke(c, args); }
                catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            }
        }

        static MethodInfo Find(Type type, string name, int count)
        {
            string key = type.FullName + ":" + name + ":" + count;
            MethodInfo found;
            if (methods.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length == count) { found = m; break; }
                }
            }
            methods[key] = found;
            return found;
        }

        static bool Ready(Coroutine co)
        {
            object w = co.waitFor;
            if (w is float) return Time.time >= (float)w;
            if (w is WWW) return ((WWW)w).isDone;
            if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
            return true;
        }

        internal static void Resume(Coroutine co)
        {
            co.waitFor = null;
            while (co.stack.Count > 0)
            {
                IEnumerator it = co.stack.Peek();
                bool more;
                try { more = it.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); coroutines.Remove(co); return; }
                if (!more) { co.stack.Pop(); continue; }
                object cur = it.Current;
                if (cur is IEnumerator) { co.stack.Push((IEnumerator)cur); continue; }
                if (cur is WaitForSeconds) co.waitFor = Time.time + ((WaitForSeconds)cur).seconds;
                else if (cur is WWW || cur is AsyncOperation) co.waitFor = cur;
                return;
            }
            coroutines.Remove(co);
        }
    }
}
