// Stand-in for the Unity engine (UnityEngine.dll): the objects, components and life cycle that the game's
// scripts call, with Unity's meaning. How it differs from Unity:
// - There are no asset or scene files. Whatever a prefab or the scene would have held is made on demand:
//   GetComponent<T>() on an object that has no T adds one; Transform.Find(name) makes a blank child of that
//   name when there is none; and when a component is added, each of its null serialized fields (public or
//   [SerializeField]) whose type is GameObject or an engine component (Text, Image, RectTransform,
//   ParticleSystem, ...) is filled with a child object named after the field. Fields of the game's own
//   types and lists are left to the scene builder.
// - Every object's transform is a RectTransform. Rotation does not exist: world position is the parent's
//   world position plus localPosition times the parent's scale.
// - Nothing is drawn. Frames run only when the Host (Host.cs) steps them, with a fixed delta time.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a);
            bool bn = IsNull(b);
            if (an || bn)
            {
                return an && bn;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && destroyed;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        internal Object CloneValue()
        {
            return (Object)MemberwiseClone();
        }

        // The game only clones whole objects (prefabs), not single components.
        public static GameObject Instantiate(GameObject original)
        {
            return World.Clone(original);
        }

        // As in Unity, the object goes at the end of the current frame.
        public static void Destroy(Object obj)
        {
            if (!IsNull(obj))
            {
                World.destroyQueue.Add(obj);
            }
        }

        // Destroyed `t` seconds of game time from now.
        public static void Destroy(Object obj, float t)
        {
            if (!IsNull(obj))
            {
                World.timedDestroys.Add((obj, Time.time + t));
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target is Component c ? c.gameObject : target as GameObject;
            if (go != null)
            {
                go.transform.root.gameObject.keepOnLoad = true;
            }
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal readonly RectTransform rectTransform;
        internal bool activeSelfValue = true;
        internal bool isAsset;
        internal bool keepOnLoad;

        public GameObject(string name)
        {
            this.name = name;
            rectTransform = new RectTransform();
            rectTransform.owner = this;
            components.Add(rectTransform);
            World.objects.Add(this);
        }

        public Transform transform
        {
            get { return rectTransform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        /// <summary>
        /// Internal here, so the game's scripts cannot read it; in Unity activeSelf is a public
        /// property.
        /// </summary>
        internal bool activeSelf
        {
            get { return activeSelfValue; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (!activeSelfValue || destroyed)
                {
                    return false;
                }
                Transform p = rectTransform.parentTransform;
                return p == null ? !isAsset : p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value)
            {
                return;
            }
            bool was = activeInHierarchy;
            activeSelfValue = value;
            if (activeInHierarchy != was)
            {
                World.ActiveChanged(this, !was);
            }
        }

        // With no asset to say which parts the object has, a missing T is added, as the asset would have held it.
        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        /// <summary>
        /// Unity returns null when no component matches. Here any non-abstract component type is
        /// added and returned instead, so null comes only for an abstract type or a type that is
        /// not a component.
        /// </summary>
        internal Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            if (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
            {
                return AddComponent(type);
            }
            return null;
        }

        // Unlike GetComponent, this never adds: false when the object has no T.
        public bool TryGetComponent<T>(out T component)
        {
            foreach (Component c in components)
            {
                if (c is T t)
                {
                    component = t;
                    return true;
                }
            }
            component = default(T);
            return false;
        }

        // The first active object of that name in the scene, or null.
        public static GameObject Find(string name)
        {
            foreach (GameObject go in Host.SceneObjects())
            {
                if (go.name == name && go.activeInHierarchy)
                {
                    return go;
                }
            }
            return null;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.owner = this;
            components.Add(c);
            World.FillFields(c);
            if (c is MonoBehaviour mb)
            {
                World.behaviours.Add(mb);
                if (activeInHierarchy)
                {
                    World.Activate(mb);
                }
            }
            return c;
        }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject
        {
            get { return owner; }
        }

        public Transform transform
        {
            get { return owner.transform; }
        }

        public override string name
        {
            get { return owner.name; }
            set { owner.name = value; }
        }

        public T GetComponent<T>()
        {
            return owner.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        bool enabledValue = true;

        public bool enabled
        {
            get { return enabledValue; }
            set
            {
                if (enabledValue == value)
                {
                    return;
                }
                enabledValue = value;
                if (this is MonoBehaviour mb && mb.awoken && !destroyed && gameObject.activeInHierarchy)
                {
                    World.Call(mb, value ? "OnEnable" : "OnDisable");
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        // Calls the method by name after `time` seconds of game time.
        public void Invoke(string methodName, float time)
        {
            // When the invoke falls due, a name the behaviour has no parameterless method for is
            // dropped without a message, where Unity logs that the method could not be called.
            World.invokes.Add(new World.Invocation { target = this, method = methodName, due = Time.time + time, order = World.invokeCounter++ });
        }

        public void CancelInvoke()
        {
            World.invokes.RemoveAll(i => ReferenceEquals(i.target, this));
        }

        public void CancelInvoke(string methodName)
        {
            World.invokes.RemoveAll(i => ReferenceEquals(i.target, this) && i.method == methodName);
        }
    }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 localPositionValue;
        Vector3 localScaleValue = Vector3.one;

        public Vector3 localPosition
        {
            get { return localPositionValue; }
            set { localPositionValue = value; }
        }

        public Vector3 localScale
        {
            get { return localScaleValue; }
            set { localScaleValue = value; }
        }

        /// <summary>
        /// Internal here; in Unity lossyScale is a public read-only property.
        /// </summary>
        internal Vector3 lossyScale
        {
            get
            {
                Vector3 s = localScaleValue;
                for (Transform p = parentTransform; p != null; p = p.parentTransform)
                {
                    s = Vector3.Scale(s, p.localScaleValue);
                }
                return s;
            }
        }

        public Vector3 position
        {
            get
            {
                return parentTransform == null ? localPositionValue : parentTransform.position + Vector3.Scale(localPositionValue, parentTransform.lossyScale);
            }
            set
            {
                if (parentTransform == null)
                {
                    localPositionValue = value;
                    return;
                }
                Vector3 s = parentTransform.lossyScale;
                Vector3 d = value - parentTransform.position;
                localPositionValue = new Vector3(Divide(d.x, s.x), Divide(d.y, s.y), Divide(d.z, s.z));
            }
        }

        static float Divide(float a, float b)
        {
            return b == 0 ? 0 : a / b;
        }

        /// <summary>
        /// Read-only here; in Unity, assigning parent does what SetParent(p, true) does.
        /// </summary>
        public Transform parent
        {
            get { return parentTransform; }
        }

        /// <summary>
        /// Internal here; Unity's root is public.
        /// </summary>
        internal Transform root
        {
            get { return parentTransform == null ? this : parentTransform.root; }
        }

        public void SetParent(Transform p)
        {
            SetParent(p, true);
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            bool was = gameObject.activeInHierarchy;
            Vector3 worldPosition = position;
            Vector3 worldScale = lossyScale;
            if (parentTransform != null)
            {
                parentTransform.children.Remove(this);
            }
            parentTransform = p;
            if (p != null)
            {
                p.children.Add(this);
            }
            if (worldPositionStays)
            {
                position = worldPosition;
                Vector3 s = p == null ? Vector3.one : p.lossyScale;
                localScaleValue = new Vector3(Divide(worldScale.x, s.x), Divide(worldScale.y, s.y), Divide(worldScale.z, s.z));
            }
            if (gameObject.activeInHierarchy != was)
            {
                World.ActiveChanged(gameObject, !was);
            }
        }

        // A child of that name, made blank when there is none (no prefab says which children exist).
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                Transform found = null;
                foreach (Transform c in t.children)
                {
                    if (c.name == part)
                    {
                        found = c;
                        break;
                    }
                }
                if (found == null)
                {
                    // Each missing step of a path such as "a/b" is made in turn, where Unity's
                    // Find gives null for the whole path.
                    found = new GameObject(part).transform;
                    found.SetParent(t, false);
                }
                t = found;
            }
            return t;
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public void SetAsLastSibling()
        {
            if (parentTransform != null)
            {
                parentTransform.children.Remove(this);
                parentTransform.children.Add(this);
            }
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);

        // Bottom-left, top-left, top-right, bottom-right in world space; the pivot is the centre.
        public void GetWorldCorners(Vector3[] fourCorners)
        {
            Vector3 c = position;
            Vector3 s = lossyScale;
            float hx = sizeDelta.x / 2 * s.x;
            float hy = sizeDelta.y / 2 * s.y;
            fourCorners[0] = new Vector3(c.x - hx, c.y - hy, c.z);
            fourCorners[1] = new Vector3(c.x - hx, c.y + hy, c.z);
            fourCorners[2] = new Vector3(c.x + hx, c.y + hy, c.z);
            fourCorners[3] = new Vector3(c.x + hx, c.y - hy, c.z);
        }
    }

    // The scene: every object, the behaviours in the order they were added, pending invokes and destroys.
    internal static class World
    {
        internal class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public float due;
            public long order;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<(Object obj, float due)> timedDestroys = new List<(Object, float)>();
        internal static long invokeCounter;
        internal static string pendingScene;
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        static MethodInfo FindMethod(Type type, string name, int parameters)
        {
            if (methods.TryGetValue((type, name, parameters), out MethodInfo found))
            {
                return found;
            }
            for (Type t = type; t != null && found == null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length == parameters && found == null)
                    {
                        found = m;
                    }
                }
            }
            methods[(type, name, parameters)] = found;
            return found;
        }

        // Runs a callback by name, if the behaviour has it; an exception is logged as Unity logs it and the frame goes on.
        internal static void Call(MonoBehaviour mb, string name, params object[] args)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, args.Length);
            if (m == null)
            {
                return;
            }
            try
            {
                m.Invoke(mb, args);
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException);
            }
        }

        internal static void LogException(Exception e)
        {
            // As Unity logs it: the type and message, then the script frames (not the stand-in's reflection calls).
            Console.Error.WriteLine(e.GetType().Name + ": " + e.Message);
            foreach (string frame in (e.StackTrace ?? "").Split('\n'))
            {
                string f = frame.Trim();
                if (f != "" && !f.StartsWith("at System.Reflection.") && !f.StartsWith("at InvokeStub_"))
                {
                    Console.Error.WriteLine(frame.TrimEnd());
                }
            }
        }

        internal static void Activate(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy)
            {
                Call(mb, "OnEnable");
            }
        }

        // Awake/OnEnable (or OnDisable) for the behaviours whose object just became active (or inactive).
        internal static void ActiveChanged(GameObject go, bool active)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.destroyed && go.activeInHierarchy == active)
                {
                    if (active)
                    {
                        Activate(mb);
                    }
                    else if (mb.awoken && mb.enabled)
                    {
                        Call(mb, "OnDisable");
                    }
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    ActiveChanged(child.gameObject, active);
                }
            }
        }

        static bool IsEngineComponent(Type t)
        {
            return typeof(Component).IsAssignableFrom(t) && t.Assembly == typeof(Object).Assembly && !t.IsAbstract;
        }

        static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField))))
                    {
                        yield return f;
                    }
                }
            }
        }

        // What the prefab would have held: each null GameObject or engine-component field gets a child named after it.
        internal static void FillFields(Component c)
        {
            foreach (FieldInfo f in SerializedFields(c.GetType()))
            {
                Type ft = f.FieldType;
                if ((ft != typeof(GameObject) && !IsEngineComponent(ft)) || !ReferenceEquals(f.GetValue(c), null))
                {
                    continue;
                }
                Transform child = null;
                foreach (Transform t in c.transform.children)
                {
                    if (t.name == f.Name)
                    {
                        child = t;
                        break;
                    }
                }
                if (child == null)
                {
                    child = new GameObject(f.Name).transform;
                    child.SetParent(c.transform, false);
                }
                f.SetValue(c, ft == typeof(GameObject) ? child.gameObject : (object)child.gameObject.GetComponent(ft));
            }
        }

        internal static GameObject Clone(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<(Component from, Component to)> made = new List<(Component, Component)>();
            GameObject clone = CloneTree(original, null, map, made);
            foreach ((Component from, Component to) in made)
            {
                if (to is MonoBehaviour)
                {
                    foreach (FieldInfo f in SerializedFields(to.GetType()))
                    {
                        f.SetValue(to, Remap(f.GetValue(from), map));
                    }
                }
            }
            clone.name = original.name + "(Clone)";
            if (clone.activeInHierarchy)
            {
                ActiveChanged(clone, true);
            }
            return clone;
        }

        static GameObject CloneTree(GameObject original, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> made)
        {
            GameObject go = new GameObject(original.name);
            go.activeSelfValue = original.activeSelfValue;
            go.rectTransform.localPosition = original.transform.localPosition;
            go.rectTransform.localScale = original.transform.localScale;
            go.rectTransform.sizeDelta = original.rectTransform.sizeDelta;
            if (parent != null)
            {
                go.rectTransform.parentTransform = parent;
                parent.children.Add(go.rectTransform);
            }
            map[original] = go;
            map[original.transform] = go.transform;
            foreach (Component c in original.components)
            {
                if (c is Transform)
                {
                    continue;
                }
                Component copy;
                if (c is MonoBehaviour)
                {
                    // As Unity does: a fresh instance (field initializers run), then the serialized fields copied over.
                    copy = (Component)Activator.CreateInstance(c.GetType(), true);
                    ((Behaviour)copy).enabled = ((Behaviour)c).enabled;
                    behaviours.Add((MonoBehaviour)copy);
                }
                else
                {
                    copy = (Component)c.CloneValue();
                }
                copy.owner = go;
                go.components.Add(copy);
                map[c] = copy;
                made.Add((c, copy));
            }
            foreach (Transform child in original.transform.children)
            {
                CloneTree(child.gameObject, go.transform, map, made);
            }
            return go;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out Object mapped))
            {
                return mapped;
            }
            if (value is System.Collections.IList list && value.GetType().IsGenericType)
            {
                System.Collections.IList copy = (System.Collections.IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    copy.Add(Remap(item, map));
                }
                return copy;
            }
            return value;
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
            {
                return;
            }
            // A Transform given to Destroy falls through every branch and stays as it is, without
            // the error Unity logs for it.
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy)
                {
                    go.SetActive(false);
                }
                DestroyTree(go);
                Transform p = go.transform.parentTransform;
                if (p != null)
                {
                    p.children.Remove(go.transform);
                    go.rectTransform.parentTransform = null;
                }
            }
            else if (obj is Component c && !(c is Transform))
            {
                if (c is MonoBehaviour mb && mb.awoken && mb.enabled && c.gameObject.activeInHierarchy)
                {
                    Call(mb, "OnDisable");
                }
                DestroyComponent(c);
                c.gameObject.components.Remove(c);
            }
            else if (!(obj is Component))
            {
                obj.destroyed = true;
            }
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToArray())
            {
                DestroyTree(child.gameObject);
            }
            foreach (Component c in go.components.ToArray())
            {
                DestroyComponent(c);
            }
            go.destroyed = true;
            objects.Remove(go);
        }

        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                if (mb.awoken)
                {
                    Call(mb, "OnDestroy");
                }
                behaviours.Remove(mb);
                invokes.RemoveAll(i => ReferenceEquals(i.target, mb));
            }
            c.destroyed = true;
        }

        // One frame: Start for the behaviours due to start, then every Update, then the invokes now due,
        // then the destroys and a scene load asked for during the frame.
        internal static void Frame(float dt)
        {
            // Unlike Unity, a frame runs no FixedUpdate, LateUpdate, OnGUI or coroutine step; only
            // Start, Update and due Invoke callbacks are called.
            Time.deltaTime = dt;
            Time.time += dt;
            MonoBehaviour[] all = behaviours.ToArray();
            foreach (MonoBehaviour mb in all)
            {
                if (!mb.started && mb.awoken && Running(mb))
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
            }
            foreach (MonoBehaviour mb in all)
            {
                if (mb.started && Running(mb))
                {
                    Call(mb, "Update");
                }
            }
            List<Invocation> due = invokes.FindAll(i => i.due <= Time.time);
            due.Sort((a, b) => a.due != b.due ? a.due.CompareTo(b.due) : a.order.CompareTo(b.order));
            foreach (Invocation i in due)
            {
                if (invokes.Remove(i))
                {
                    Call(i.target, i.method);
                }
            }
            EndFrame();
        }

        static bool Running(MonoBehaviour mb)
        {
            return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy;
        }

        internal static void EndFrame()
        {
            foreach ((Object obj, float due) in timedDestroys.ToArray())
            {
                if (due <= Time.time)
                {
                    timedDestroys.Remove((obj, due));
                    destroyQueue.Add(obj);
                }
            }
            while (destroyQueue.Count > 0)
            {
                Object obj = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                DestroyNow(obj);
            }
            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                Host.LoadScene(scene);
            }
        }
    }
}
