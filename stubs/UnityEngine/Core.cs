// Stands in for Unity's object tree (Object, GameObject, Component, Transform, MonoBehaviour), Instantiate and the player loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("UnityPlayer")]
[assembly: InternalsVisibleTo("Tests")]

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type type;

        public RequireComponent(Type type)
        {
            this.type = type;
        }
    }

    public class Object
    {
        internal bool destroyed;
        string objectName;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        static bool Dead(Object o) => o is null || o.destroyed;

        public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);

        public static bool operator !=(Object a, Object b) => !(a == b);

        /// <summary>
        /// Plain reference identity; Unity's Equals also counts a destroyed object as equal to
        /// null, as == does here.
        /// </summary>
        public override bool Equals(object o) => ReferenceEquals(this, o);

        public override int GetHashCode() => base.GetHashCode();

        // Unity's copy: new components, serialized fields copied, references into the tree pointed at the copies.
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            GameObject copy = CopyTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map)
            {
                if (pair.Key is Component)
                {
                    CopyFields(pair.Key, pair.Value, map);
                }
            }
            if (parent is null)
            {
                Engine.AddRoot(copy);
            }
            else
            {
                parent.AddChild(copy.transform);
            }
            Engine.Refresh(copy);
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
        {
            var copy = new GameObject(source.name, false);
            copy.active = source.active;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components)
            {
                if (!(c is Transform))
                {
                    map[c] = copy.Add((Component)Activator.CreateInstance(c.GetType(), true));
                }
            }
            foreach (Transform child in source.transform.children)
            {
                copy.transform.AddChild(CopyTree(child.gameObject, map).transform);
            }
            return copy;
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && Serialized(f.FieldType))
                    {
                        f.SetValue(to, Clone(f.GetValue(from), f.FieldType, map));
                    }
                }
            }
        }

        static bool Serialized(Type t)
        {
            if (t.IsArray)
            {
                return t.GetArrayRank() == 1 && Serialized(t.GetElementType());
            }
            if (t.IsGenericType)
            {
                return t.GetGenericTypeDefinition() == typeof(List<>) && Serialized(t.GetGenericArguments()[0]);
            }
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
                || (t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly);
        }

        // As Unity's serializer: no null strings, arrays, lists or plain serializable objects after a copy.
        static object Clone(object v, Type t, Dictionary<object, object> map)
        {
            if (v is Object o)
            {
                return map.TryGetValue(o, out object c) ? c : o;
            }
            if (v is null && (typeof(Object).IsAssignableFrom(t) || t.IsAbstract))
            {
                return null;
            }
            if (t == typeof(string) || t.IsValueType)
            {
                return v ?? "";
            }
            if (t.IsArray)
            {
                var a = (Array)v;
                Array n = Array.CreateInstance(t.GetElementType(), a == null ? 0 : a.Length);
                for (int i = 0; i < n.Length; i++)
                {
                    n.SetValue(Clone(a.GetValue(i), t.GetElementType(), map), i);
                }
                return n;
            }
            object copy = Activator.CreateInstance(t, true);
            if (copy is IList list)
            {
                foreach (object item in (IList)v ?? list)
                {
                    list.Add(Clone(item, t.GetGenericArguments()[0], map));
                }
            }
            else if (v != null)
            {
                CopyFields(v, copy, map);
            }
            return copy;
        }
    }

    public sealed class Sprite : Object
    {
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, live, sceneRoot;

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            // Every object gets a RectTransform in this stub; Unity gives a new GameObject a plain
            // Transform and uses RectTransform only for UI objects.
            Add(new RectTransform());
            if (inScene)
            {
                Engine.AddRoot(this);
                Engine.Refresh(this);
            }
        }

        public Transform transform => (Transform)components[0];

        public GameObject gameObject => this;

        public bool activeSelf => active;

        public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        internal bool InScene
        {
            get
            {
                Transform t = transform;
                while (!(t.parent is null))
                {
                    t = t.parent;
                }
                return t.gameObject.sceneRoot;
            }
        }

        public void SetActive(bool value)
        {
            if (active != value)
            {
                active = value;
                Engine.Refresh(this);
            }
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T found)
                {
                    return found;
                }
            }
            return default;
        }

        internal Component GetComponent(Type t) => components.Find(t.IsInstanceOfType);

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        internal Component AddComponent(Type t)
        {
            foreach (RequireComponent r in t.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(r.type) is null)
                {
                    AddComponent(r.type);
                }
            }
            Component c = Add((Component)Activator.CreateInstance(t, true));
            if (c is MonoBehaviour mb)
            {
                Engine.Sync(mb);
            }
            return c;
        }

        internal Component Add(Component c)
        {
            c.owner = this;
            components.Add(c);
            return c;
        }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject => owner;

        public Transform transform => owner.transform;

        public override string name
        {
            get { return owner.name; }
            set { owner.name = value; }
        }

        public T GetComponent<T>() => owner.GetComponent<T>();
    }

    public class Transform : Component
    {
        Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;

        // Setting the parent keeps the world position, as Unity does.
        public Transform parent
        {
            get
            {
                return parentT;
            }
            set
            {
                Vector3 world = position;
                bool inScene = gameObject.InScene;
                if (parentT is null)
                {
                    Engine.roots.Remove(gameObject);
                    gameObject.sceneRoot = false;
                }
                else
                {
                    parentT.children.Remove(this);
                    parentT = null;
                }
                if (value is null)
                {
                    if (inScene)
                    {
                        Engine.AddRoot(gameObject);
                    }
                }
                else
                {
                    value.AddChild(this);
                }
                position = world;
                Engine.Refresh(gameObject);
            }
        }

        internal void AddChild(Transform child)
        {
            child.parentT = this;
            children.Add(child);
        }

        // No scale or rotation in the hierarchy: the world position is the sum of the local ones.
        public Vector3 position
        {
            get { return parentT is null ? localPosition : parentT.position + localPosition; }
            set { localPosition = parentT is null ? value : value - parentT.position; }
        }

        public Vector3 eulerAngles
        {
            get { return localRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value); }
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        // Finds inactive children too.
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.Find(c => c.name == part);
                if (t is null)
                {
                    return null;
                }
            }
            return t;
        }

        public void SetAsFirstSibling()
        {
            parentT?.children.Remove(this);
            parentT?.children.Insert(0, this);
        }

        public void SetAsLastSibling()
        {
            parentT?.children.Remove(this);
            parentT?.children.Add(this);
        }
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta;

        // Centred on the pivot.
        public Rect rect => new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);
    }

    public class Behaviour : Component
    {
        [SerializeField]
        bool m_Enabled = true;

        public bool enabled
        {
            get
            {
                return m_Enabled;
            }
            set
            {
                m_Enabled = value;
                if (this is MonoBehaviour mb)
                {
                    Engine.Sync(mb);
                }
            }
        }

        public bool isActiveAndEnabled => m_Enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, on, started;
    }

    /// <summary>
    /// Empty here; Unity's Canvas carries render mode, sorting and scaling settings.
    /// </summary>
    public sealed class Canvas : Behaviour
    {
    }

    // The scene and its loop: lifecycle messages found by name on the scripts, as Unity does.
    internal static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        internal static void AddRoot(GameObject go)
        {
            go.sceneRoot = true;
            roots.Add(go);
        }

        internal static void NewScene()
        {
            DestroyAll();
            PlayerPrefs.Load();
            Random.Seed();
            Time.Reset();
            Input.Reset();
            Resources.Reset();
        }

        internal static bool Send(MonoBehaviour mb, string message, object arg = null)
        {
            var key = (mb.GetType(), message);
            if (!messages.TryGetValue(key, out MethodInfo m))
            {
                for (Type t = mb.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    m = Array.Find(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly), x => x.Name == message);
                }
                messages[key] = m;
            }
            try
            {
                m?.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
            return m != null;
        }

        // The live object of that name, as GameObject.Find finds it.
        internal static GameObject Find(string name)
        {
            var all = roots.ConvertAll(r => r.transform);
            for (int i = 0; i < all.Count; i++)
            {
                if (all[i].gameObject.live && all[i].name == name)
                {
                    return all[i].gameObject;
                }
                all.AddRange(all[i].children);
            }
            return null;
        }

        // SendMessage: METHOD on each script of the object; false when none has it.
        internal static bool SendMessage(GameObject go, string message, string arg)
        {
            bool received = false;
            foreach (Component c in go.components.ToArray())
            {
                received |= c is MonoBehaviour mb && Send(mb, message, arg);
            }
            return received;
        }

        // Awake once when first live, then OnEnable/OnDisable as it goes live or not.
        internal static void Sync(MonoBehaviour mb)
        {
            if (mb.destroyed)
            {
                return;
            }
            if (mb.gameObject.live && !mb.awoken)
            {
                mb.awoken = true;
                Send(mb, "Awake");
                Send(mb, "OnApplicationPause", false);
            }
            bool want = mb.gameObject.live && mb.enabled;
            if (want != mb.on)
            {
                mb.on = want;
                Send(mb, want ? "OnEnable" : "OnDisable");
            }
        }

        internal static void Refresh(GameObject go)
        {
            bool now = !go.destroyed && go.activeInHierarchy && go.InScene;
            if (now == go.live)
            {
                return;
            }
            go.live = now;
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb)
                {
                    Sync(mb);
                }
                if (go.live != now)
                {
                    return;
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                Refresh(child.gameObject);
            }
        }

        static List<MonoBehaviour> Live()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject root in roots)
            {
                Collect(root.transform, list);
            }
            return list;
        }

        static void Collect(Transform t, List<MonoBehaviour> list)
        {
            if (t.gameObject.live)
            {
                foreach (Component c in t.gameObject.components)
                {
                    if (c is MonoBehaviour mb && mb.on)
                    {
                        list.Add(mb);
                    }
                }
                foreach (Transform child in t.children)
                {
                    Collect(child, list);
                }
            }
        }

        internal static void Broadcast(string message, object arg)
        {
            foreach (MonoBehaviour mb in Live())
            {
                Send(mb, message, arg);
            }
        }

        /// <summary>
        /// Only Start, Update and OnGUI are sent; Unity's loop also sends FixedUpdate and
        /// LateUpdate, which scripts never receive in this stub.
        /// </summary>
        internal static void Frame(float step)
        {
            Time.Step(step);
            Input.NextFrame();
            List<MonoBehaviour> all = Live();
            foreach (MonoBehaviour mb in all)
            {
                if (mb.on && !mb.started)
                {
                    mb.started = true;
                    Send(mb, "Start");
                }
            }
            foreach (MonoBehaviour mb in all)
            {
                if (mb.on)
                {
                    Send(mb, "Update");
                }
            }
            all = Live();
            foreach (MonoBehaviour mb in all)
            {
                (mb as UI.GridLayoutGroup)?.Layout();
            }
            foreach (MonoBehaviour mb in all)
            {
                if (mb.on)
                {
                    Send(mb, "OnGUI");
                }
            }
            GUI.EndFrame();
            Application.EndFrame();
        }

        internal static void DestroyAll()
        {
            foreach (GameObject root in roots.ToArray())
            {
                Kill(root);
            }
            roots.Clear();
        }

        static void Kill(GameObject go)
        {
            go.live = false;
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb)
                {
                    if (mb.on)
                    {
                        mb.on = false;
                        Send(mb, "OnDisable");
                    }
                    if (mb.awoken)
                    {
                        Send(mb, "OnDestroy");
                    }
                }
                c.destroyed = true;
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                Kill(child.gameObject);
            }
            go.destroyed = true;
        }
    }
}
