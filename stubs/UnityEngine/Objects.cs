// Stand-in for the Unity engine: Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform and RectTransform (a tree of named objects with components; no rotation).
// Every GameObject's transform is a RectTransform, as UI objects have in Unity.
// The lifecycle (Awake, OnEnable, Start, Update...) is driven by Engine (Engine.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string _name = "";

        public virtual string name { get => _name; set => _name = value; }

        // Unity's "fake null": a destroyed object compares equal to null and converts to false.
        static bool Dead(Object o) => o is null || o.destroyed;
        public static implicit operator bool(Object o) => !Dead(o);
        public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : !Dead(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other is null && destroyed;
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        public override string ToString() => name + " (" + GetType().FullName + ")";

        // A copy of a non-GameObject asset (texture, material...).
        internal virtual Object CloneAsset() => (Object)MemberwiseClone();

        public static Object Instantiate(Object original) => Cloner.Clone(original, null);
        public static Object Instantiate(Object original, Transform parent) => Cloner.Clone(original, parent);
        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Cloner.Clone(original, parent);

        /// <summary>Removed at the end of the current frame, as in Unity.</summary>
        public static void Destroy(Object obj) => Engine.DestroyLater(obj);
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal readonly Transform _transform;
        internal bool inScene;
        internal bool activeSelfRaw = true;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, Engine.Mode != Engine.BuildMode.Asset) { }
        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (var t in components) AddComponent(t);
        }
        internal GameObject(string name, bool joinScene)
        {
            this.name = name;
            _transform = new RectTransform { go = this };
            components.Add(_transform);
            if (joinScene) Engine.JoinTree(this);
        }

        public Transform transform => _transform;
        public GameObject gameObject => this;
        public bool activeSelf => activeSelfRaw;
        /// <summary>
        /// Unlike Unity, where a GameObject outside any loaded scene (such as a prefab asset)
        /// reports activeInHierarchy as false, this stub reports true for an asset-mode object
        /// whose own flag and ancestors' flags are set, because it ignores inScene.
        /// </summary>
        public bool activeInHierarchy => activeSelfRaw && (_transform.parentRaw == null || _transform.parentRaw.go.activeInHierarchy);
        /// <summary>Unity's obsolete property: reads activeInHierarchy, writes SetActive.</summary>
        public bool active { get => activeInHierarchy; set => SetActive(value); }

        public void SetActive(bool value)
        {
            if (activeSelfRaw == value) return;
            bool before = activeInHierarchy;
            activeSelfRaw = value;
            if (before != activeInHierarchy) Engine.ActiveChanged(this, !before);
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            if (c is MonoBehaviour b) Engine.Added(b);
            return c;
        }

        /// <summary>An active scene object by name, or by path "a/b" (matched from its end; "/a/b" from a root).</summary>
        public static GameObject Find(string name)
        {
            var parts = name.TrimStart('/').Split('/');
            foreach (var go in Engine.Hierarchy())
            {
                if (!go.activeInHierarchy) continue;
                var t = go.transform;
                int i = parts.Length - 1;
                while (i >= 0 && t != null && t.go.name == parts[i]) { t = t.parentRaw; i--; }
                if (i < 0 && (!name.StartsWith("/") || t == null)) return go;
            }
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go?.transform;
        public override string name { get => go?.name; set { if (go != null) go.name = value; } }
        public T GetComponent<T>() => go.GetComponent<T>();
        public Component GetComponent(Type type) => go.GetComponent(type);
    }

    public class Behaviour : Component
    {
        [SerializeField] internal bool m_Enabled = true;
        public bool enabled
        {
            get => m_Enabled;
            set { if (m_Enabled == value) return; m_Enabled = value; if (this is MonoBehaviour b) Engine.EnabledChanged(b); }
        }
        public bool isActiveAndEnabled => m_Enabled && go != null && go.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, enabledState; // Awake done, Start done, OnEnable delivered (no OnDisable since)

        /// <summary>Runs the routine at once up to its first yield; then Engine resumes it each frame.</summary>
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public void StopAllCoroutines() => Engine.StopCoroutines(this);
        /// <summary>Calls the named method (any access, no parameters) after delay seconds of game time.</summary>
        public void Invoke(string methodName, float time) => Engine.InvokeLater(this, methodName, time);
    }

    public class Transform : Component
    {
        internal Transform parentRaw;
        internal readonly List<Transform> children = new List<Transform>();
        [SerializeField] Vector3 m_LocalPosition;
        [SerializeField] Vector3 m_LocalScale = Vector3.one;

        public Vector3 localPosition { get => m_LocalPosition; set => m_LocalPosition = value; }
        public Vector3 localScale { get => m_LocalScale; set => m_LocalScale = value; }
        public Vector3 lossyScale => parentRaw == null ? m_LocalScale : Vector3.Scale(parentRaw.lossyScale, m_LocalScale);
        /// <summary>World position = parent's world position + local position * parent's world scale.</summary>
        public Vector3 position
        {
            get => parentRaw == null ? m_LocalPosition : parentRaw.position + Vector3.Scale(parentRaw.lossyScale, m_LocalPosition);
            set
            {
                if (parentRaw == null) { m_LocalPosition = value; return; }
                Vector3 d = value - parentRaw.position, s = parentRaw.lossyScale;
                m_LocalPosition = new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
            }
        }
        public Vector3 up => Vector3.up;
        public void Translate(Vector3 translation) => position += translation;

        public Transform parent { get => parentRaw; set => SetParent(value); }
        public void SetParent(Transform parent) => SetParent(parent, true);
        /// <summary>As Unity: worldPositionStays keeps the world position (scale is not adjusted).</summary>
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (parent == parentRaw) return;
            Vector3 world = position;
            bool before = go.activeInHierarchy;
            Siblings()?.Remove(this);
            parentRaw = parent;
            Siblings()?.Add(this);
            if (worldPositionStays) position = world;
            if (before != go.activeInHierarchy) Engine.ActiveChanged(go, !before);
        }
        List<Transform> Siblings() => parentRaw != null ? parentRaw.children : go.inScene ? Engine.roots : null;

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public void SetSiblingIndex(int index)
        {
            var list = Siblings();
            if (list == null) return;
            list.Remove(this);
            list.Insert(Math.Clamp(index, 0, list.Count), this);
        }
        /// <summary>A descendant by name or path "a/b", inactive ones included.</summary>
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (var part in n.Split('/'))
                if ((t = t.children.FirstOrDefault(c => c.go.name == part)) == null) return null;
            return t;
        }
        public Transform FindChild(string n) => Find(n);
    }

    /// <summary>Pivot at the centre; size = sizeDelta (no anchors).</summary>
    public sealed class RectTransform : Transform
    {
        [SerializeField] Vector2 m_SizeDelta;
        public Vector2 sizeDelta { get => m_SizeDelta; set => m_SizeDelta = value; }
        public Rect rect => new Rect(-m_SizeDelta.x / 2, -m_SizeDelta.y / 2, m_SizeDelta.x, m_SizeDelta.y);
        /// <summary>Bottom-left, top-left, top-right, bottom-right, from world position and sizeDelta * world scale.</summary>
        public void GetWorldCorners(Vector3[] corners)
        {
            Vector3 p = position, s = lossyScale;
            float w = m_SizeDelta.x * s.x / 2, h = m_SizeDelta.y * s.y / 2;
            corners[0] = new Vector3(p.x - w, p.y - h, p.z);
            corners[1] = new Vector3(p.x - w, p.y + h, p.z);
            corners[2] = new Vector3(p.x + w, p.y + h, p.z);
            corners[3] = new Vector3(p.x + w, p.y - h, p.z);
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal int resumeFrame;
        internal double resumeAt;
        internal bool done;
    }

    /// <summary>Instantiate: a deep copy of a GameObject tree, as Unity copies serialized data.</summary>
    static class Cloner
    {
        internal static Object Clone(Object original, Transform parent)
        {
            if (original is null) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is Component c && !(original is Transform)) return Clone(c.gameObject, parent, original);
            if (original is Transform t) return ((GameObject)Clone(t.gameObject, parent, t.gameObject)).transform;
            if (original is GameObject g) return Clone(g, parent, g);
            var copy = original.CloneAsset();
            copy.destroyed = false;
            copy.name = original.name + "(Clone)";
            return copy;
        }

        static Object Clone(GameObject src, Transform parent, Object wanted)
        {
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var root = Copy(src, map);
            foreach (var pair in map)
                if (pair.Key is Component from) CopyFields(from, pair.Value, map);
            root.name = src.name + "(Clone)";
            bool scene;
            if (parent != null)
            {
                root._transform.parentRaw = parent;
                parent.children.Add(root._transform);
                scene = parent.go.inScene;
            }
            else
            {
                root._transform.localPosition = src.transform.position;
                scene = Engine.Mode != Engine.BuildMode.Asset;
            }
            if (scene) Engine.JoinTree(root);
            return map[wanted];
        }

        static GameObject Copy(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, false) { activeSelfRaw = src.activeSelfRaw };
            map[src] = go;
            map[src.transform] = go.transform;
            foreach (var c in src.components)
            {
                if (c is Transform) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true); // fresh per-object state
                n.go = go;
                go.components.Add(n);
                map[c] = n;
            }
            foreach (var child in src.transform.children)
            {
                var cc = Copy(child.go, map);
                cc._transform.parentRaw = go._transform;
                go._transform.children.Add(cc._transform);
            }
            return go;
        }

        // Fields Unity serializes (public or [SerializeField], not [NonSerialized]): references into the
        // copied tree are remapped, arrays / List<> / UnityEvents copied; other fields (delegates, dictionaries...)
        // keep their initializers.
        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            const System.Reflection.BindingFlags flags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public
                | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly;
            for (var t = from.GetType(); t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(flags))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false))) continue;
                    if (!Serializable(f.FieldType)) continue;
                    f.SetValue(to, CopyValue(f.GetValue(from), map));
                }
        }

        static bool Serializable(Type t) =>
            t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.IsArray
            || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            || typeof(Events.UnityEventBase).IsAssignableFrom(t)
            || (t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t)
                && !(t.Namespace ?? "").StartsWith("System"));

        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                // Unlike Unity, this stub carries the listeners added at run time with AddListener
                // into the clone's event, through UnityEvent.Copy. Unity's Instantiate copies only
                // the persistent (serialized) calls, so a clone made in Unity starts without those
                // runtime listeners.
                case Events.UnityEventBase e: return e.Copy();
                case Array a:
                    var b = (Array)a.Clone();
                    for (int i = 0; i < a.Length; i++) b.SetValue(CopyValue(a.GetValue(i), map), i);
                    return b;
                case IList l when v.GetType().IsGenericType:
                    var n = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var x in l) n.Add(CopyValue(x, map));
                    return n;
                default: return v;
            }
        }
    }
}
