// Stand-in for the Unity engine's player loop, plus the driver API the example and tests use
// instead of Unity's editor and device: register and load scenes built in code, run frames, tap objects.
//
// Lifecycle as Unity orders it: a scene is built whole (no callbacks during the build), then each
// MonoBehaviour on an active object gets Awake + OnEnable in creation order; Start runs before its
// first Update. Awake waits until the object is first active; OnEnable/OnDisable follow activation.
// Deactivating an object stops its coroutines (as Unity); destroying it does too.
// A frame: Time; pending Starts; Tick (tweens); Update; coroutines; Invoke timers; LateUpdate;
// end-of-frame Destroy; layout groups; a pending LoadSceneAsync.
//
// Tap hit test (screen-space overlay: world position == screen point). The tap point is the centre
// of the tapped object. A raycast filter blocks the tap when its object comes later in hierarchy
// order (depth-first over scene roots in creation order; drawn over the target) and is not the target,
// an ancestor or a descendant of it, its rect contains the point, and IsRaycastLocationValid says true.
// A filter whose RectTransform has sizeDelta zero counts as covering the whole screen (full-screen overlays).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>When true, an exception in a script callback is rethrown (tests); else logged, as Unity does.</summary>
        public static bool ThrowOnError;

        internal enum BuildMode { None, Scene, Asset }
        internal static BuildMode Mode;
        internal static readonly List<GameObject> objects = new List<GameObject>();   // scene objects, creation order
        internal static readonly List<Transform> roots = new List<Transform>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(MonoBehaviour owner, string method, double due, int frame)> invokes = new List<(MonoBehaviour, string, double, int)>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static string pendingScene;
        internal static double time;
        internal static int frameCount;

        public static event Action<float> Tick;
        public static string ActiveScene { get; private set; }
        public static bool QuitRequested { get; internal set; }

        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        public static void LoadScene(string name)
        {
            if (!scenes.TryGetValue(name, out var build)) throw new ArgumentException("Scene not registered: " + name);
            foreach (var root in roots.ToArray()) DestroyNow(root.go);
            Sweep();
            toDestroy.Clear();
            ActiveScene = name;
            Mode = BuildMode.Scene;
            try { build(); } finally { Mode = BuildMode.None; }
            foreach (var go in objects.ToArray())
                foreach (var b in go.components.OfType<MonoBehaviour>().ToArray()) Activate(b);
        }

        internal static bool RequestLoad(string name)
        {
            if (!scenes.ContainsKey(name)) return false;
            pendingScene = name;
            return true;
        }

        public static void Frame(float deltaTime = 1f / 30)
        {
            frameCount++;
            time += deltaTime;
            Time.deltaTime = deltaTime;
            foreach (var b in behaviours.ToArray())
                if (!b.destroyed && b.awoken && !b.started && b.isActiveAndEnabled) { b.started = true; Call(b, "Start"); }
            try { Tick?.Invoke(deltaTime); } catch (Exception e) { Fault(e); }
            foreach (var b in behaviours.ToArray())
                if (!b.destroyed && b.started && b.isActiveAndEnabled) Call(b, "Update");
            foreach (var c in coroutines.ToArray())
                if (!c.done && frameCount >= c.resumeFrame && time + 1e-6 >= c.resumeAt) Step(c);
            coroutines.RemoveAll(c => c.done);
            foreach (var inv in invokes.ToArray())
                if (frameCount > inv.frame && time + 1e-6 >= inv.due)
                {
                    invokes.Remove(inv);
                    if (!inv.owner.destroyed) Call(inv.owner, inv.method);
                }
            foreach (var b in behaviours.ToArray())
                if (!b.destroyed && b.started && b.isActiveAndEnabled) Call(b, "LateUpdate");
            while (toDestroy.Count > 0) { var o = toDestroy[0]; toDestroy.RemoveAt(0); DestroyNow(o); }
            Sweep();
            foreach (var b in behaviours.ToArray())
                if (b is UI.VerticalLayoutGroup g && !b.destroyed && b.isActiveAndEnabled) g.SetLayoutVertical();
            if (pendingScene != null) { var s = pendingScene; pendingScene = null; LoadScene(s); }
        }

        public static void Run(float seconds, float deltaTime = 1f / 30)
        {
            double end = time + seconds;
            while (time + 1e-6 < end) Frame(deltaTime);
        }

        public static bool Tap(GameObject go)
        {
            if (!go || !go.inScene || !go.activeInHierarchy) return false;
            Vector2 point = go.transform.position;
            var order = Hierarchy();
            for (int k = order.IndexOf(go) + 1; k < order.Count; k++)
            {
                var o = order[k];
                if (!o.activeInHierarchy || IsUnder(o, go)) continue;
                var rt = (RectTransform)o.transform;
                foreach (var c in o.components.ToArray())
                    if (c is ICanvasRaycastFilter filter && c is Behaviour bh && bh.enabled
                        && (rt.sizeDelta == Vector2.zero || RectTransformUtility.RectangleContainsScreenPoint(rt, point, null))
                        && Safe(() => filter.IsRaycastLocationValid(point, null)))
                        return false;
            }
            Input.pressFrame = frameCount + 1;
            var data = new PointerEventData(EventSystem.current) { position = point, pointerEnter = go, pointerPress = go };
            for (var t = go.transform; t != null; t = t.parentRaw)
                foreach (var h in Handlers<IPointerEnterHandler>(t.go)) Safe(() => { h.OnPointerEnter(data); return true; });
            for (var t = go.transform; t != null; t = t.parentRaw)   // the click goes to the nearest object that handles it
            {
                var hs = Handlers<IPointerClickHandler>(t.go);
                if (hs.Count == 0) continue;
                foreach (var h in hs) Safe(() => { h.OnPointerClick(data); return true; });
                break;
            }
            return true;
        }

        static List<T> Handlers<T>(GameObject go) => go.components.Where(c => c is Behaviour b && b.isActiveAndEnabled).OfType<T>().ToList();

        static bool Safe(Func<bool> f)
        {
            try { return f(); } catch (Exception e) { Fault(e); return false; }
        }

        static bool IsUnder(GameObject o, GameObject ancestor)
        {
            for (var t = o.transform; t != null; t = t.parentRaw) if (t.go == ancestor) return true;
            return false;
        }

        /// <summary>"Canvas/Panel/x" from a scene root, inactive objects included; null if none.</summary>
        public static GameObject FindPath(string path)
        {
            int slash = path.IndexOf('/');
            string first = slash < 0 ? path : path.Substring(0, slash);
            foreach (var root in roots.ToArray())
            {
                if (root.go.name != first) continue;
                if (slash < 0) return root.go;
                var t = root.Find(path.Substring(slash + 1));
                if (t != null) return t.go;
            }
            return null;
        }

        /// <summary>Clears scene objects, registered scenes and prefabs, pending work, time and the quit flag.</summary>
        public static void Reset()
        {
            foreach (var go in objects) { go.destroyed = true; foreach (var c in go.components) c.destroyed = true; }
            objects.Clear(); roots.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); toDestroy.Clear();
            scenes.Clear();
            pendingScene = null;
            ActiveScene = null;
            QuitRequested = false;
            Mode = BuildMode.None;
            time = 0; frameCount = 0;
            Time.deltaTime = 0;
            Input.pressFrame = -1;
            Resources.Clear();
        }

        // ---- internals used by the object model ----

        internal static List<GameObject> Hierarchy()
        {
            var list = new List<GameObject>();
            foreach (var r in roots.ToArray()) Walk(r, list);
            return list;
        }

        static void Walk(Transform t, List<GameObject> list)
        {
            list.Add(t.go);
            foreach (var c in t.children) Walk(c, list);
        }

        // A new object or an instantiated tree enters the scene.
        internal static void JoinTree(GameObject root)
        {
            var list = new List<GameObject>();
            Walk(root.transform, list);
            foreach (var g in list)
            {
                g.inScene = true;
                objects.Add(g);
                behaviours.AddRange(g.components.OfType<MonoBehaviour>());
            }
            if (root.transform.parentRaw == null) roots.Add(root.transform);
            if (Mode == BuildMode.Scene) return;
            foreach (var g in list)
                foreach (var b in g.components.OfType<MonoBehaviour>().ToArray()) Activate(b);
        }

        internal static void Added(MonoBehaviour b)
        {
            if (!b.go.inScene) return;
            behaviours.Add(b);
            if (Mode != BuildMode.Scene) Activate(b);
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            if (!go.inScene || Mode == BuildMode.Scene) return;
            foreach (var c in go.components.ToArray())
                if (c is MonoBehaviour b) { if (nowActive) Activate(b); else Deactivate(b); }
            foreach (var child in go.transform.children.ToArray())
                if (child.go.activeSelfRaw) ActiveChanged(child.go, nowActive);
        }

        internal static void EnabledChanged(MonoBehaviour b)
        {
            if (b.go == null || !b.go.inScene || Mode == BuildMode.Scene || !b.go.activeInHierarchy) return;
            if (b.m_Enabled) Activate(b);
            else if (b.enabledState) { b.enabledState = false; Call(b, "OnDisable"); }
        }

        static void Activate(MonoBehaviour b)
        {
            if (b.destroyed || !b.go.activeInHierarchy) return;
            if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
            if (b.m_Enabled && !b.enabledState && !b.destroyed && b.go.activeInHierarchy) { b.enabledState = true; Call(b, "OnEnable"); }
        }

        static void Deactivate(MonoBehaviour b)
        {
            if (b.enabledState) { b.enabledState = false; Call(b, "OnDisable"); }
            if (!b.go.activeInHierarchy) StopCoroutines(b);
        }

        internal static void DestroyLater(Object o)
        {
            if (o is null || o.destroyed || toDestroy.Exists(x => ReferenceEquals(x, o))) return;
            toDestroy.Add(o);
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject go)
            {
                DestroyTree(go);
                go.transform.parentRaw?.children.RemoveAll(t => ReferenceEquals(t, go.transform)); // by reference: dead objects == null
            }
            else if (o is Component c && !(o is Transform))
            {
                if (c is MonoBehaviour b) { if (b.enabledState) { b.enabledState = false; Call(b, "OnDisable"); } StopCoroutines(b); }
                c.destroyed = true;
                c.go.components.RemoveAll(x => ReferenceEquals(x, c));
            }
            else if (!(o is Transform)) o.destroyed = true;
        }

        static void DestroyTree(GameObject go)
        {
            foreach (var child in go.transform.children.ToArray()) DestroyTree(child.go);
            foreach (var c in go.components.ToArray())
            {
                if (c is MonoBehaviour b) { if (b.enabledState) { b.enabledState = false; Call(b, "OnDisable"); } StopCoroutines(b); }
                c.destroyed = true;
            }
            go.destroyed = true;
        }

        static void Sweep()
        {
            objects.RemoveAll(g => g.destroyed);
            roots.RemoveAll(t => t.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
            coroutines.RemoveAll(c => c.done || c.owner.destroyed);
            invokes.RemoveAll(i => i.owner.destroyed);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour b, IEnumerator routine)
        {
            if (b.go == null || !b.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + b.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = b, routine = routine };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour b)
        {
            foreach (var c in coroutines) if (c.owner == (object)b) c.done = true;
        }

        // One step: run to the next yield. WaitForSeconds waits game time; anything else one frame.
        static void Step(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { c.done = true; Fault(e); return; }
            if (!more) { c.done = true; return; }
            c.resumeFrame = frameCount + 1;
            c.resumeAt = c.routine.Current is WaitForSeconds w ? time + w.seconds : 0;
        }

        internal static void InvokeLater(MonoBehaviour b, string method, float delay) => invokes.Add((b, method, time + delay, frameCount));

        // Calls a parameterless method by name (private or public, declared anywhere in the script's classes).
        static void Call(MonoBehaviour b, string name)
        {
            var type = b.GetType();
            if (!methods.TryGetValue((type, name), out var m))
            {
                for (var t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                methods[(type, name)] = m;
            }
            if (m == null) return;
            try { m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null); }
            catch (Exception e) { Fault(e); }
        }

        internal static void Fault(Exception e)
        {
            if (ThrowOnError) ExceptionDispatchInfo.Capture(e).Throw();
            Debug.LogException(e);
        }
    }
}
