// Stand-in for the engine's player loop (UnityEngine). The host (the example or a test) does the
// engine's part through this class: it builds a scene's objects, runs frames of a given length and
// sends pointer input. Within a frame: Start, physics, Update, Invoke, coroutines, tweens, LateUpdate,
// then the objects destroyed in the frame go, and a scene asked for is loaded.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Host
    {
        private const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<Component> pendingWake = new List<Component>();
        private static readonly List<(Object target, double time)> timedDestroys = new List<(Object, double)>();
        private static readonly List<Object> destroyQueue = new List<Object>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<Invocation> invocations = new List<Invocation>();
        private static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        private static int buildDepth;
        internal static string pendingScene;
        internal static double now;

        /// <summary>Builds the objects of the scene of that name; SceneManager.LoadScene calls it.</summary>
        public static Action<string> sceneBuilder;

        private sealed class Invocation
        {
            public MonoBehaviour owner; public string method; public double due; public float repeat;
        }

        #region Scene building

        /// <summary>
        /// Runs build as a scene load does: the objects made in it get Awake and OnEnable only after
        /// build returns, so that the fields the scene would hold can be set first.
        /// </summary>
        public static void BuildScene(Action build)
        {
            buildDepth++;
            try { build(); }
            finally { buildDepth--; }
            if (buildDepth > 0) return;
            List<Component> wake = pendingWake.ToList();
            pendingWake.Clear();
            foreach (Component c in wake)
                if (!c.destroyed && c.gameObject.activeInHierarchy) Wake(c);
        }

        /// <summary>
        /// Registers an asset for Resources.Load. A GameObject made by build stays out of the scene, as
        /// a prefab does: it gets no messages and no input until it is instantiated.
        /// </summary>
        public static void RegisterResource(string path, Func<Object> build)
        {
            Object asset = null;
            buildDepth++;
            try { asset = build(); }
            finally { buildDepth--; }
            if (asset is GameObject go)
            {
                var parts = go.transform.SelfAndDescendants().Select(t => t.gameObject).ToList();
                objects.RemoveAll(parts.Contains);
                pendingWake.RemoveAll(c => parts.Contains(c.gameObject));
            }
            resources[path] = asset;
        }

        internal static void Register(GameObject go) => objects.Add(go);

        internal static IEnumerable<GameObject> AllGameObjects() => objects.Where(g => !g.destroyed).ToList();

        internal static void ComponentAdded(Component c)
        {
            if (buildDepth > 0 || !objects.Contains(c.gameObject)) pendingWake.Add(c);
            else if (c.gameObject.activeInHierarchy) Wake(c);
        }

        private static void Wake(Component c)
        {
            if (!(c is MonoBehaviour mb)) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                Send(mb, "Awake");
            }
            if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Send(mb, "OnEnable");
        }

        internal static void HierarchyActiveChanged(GameObject go, bool active)
        {
            if (buildDepth > 0 || !objects.Contains(go)) return;
            foreach (Transform t in go.transform.SelfAndDescendants())
            {
                if (!t.gameObject.activeSelf) continue;
                foreach (MonoBehaviour mb in t.gameObject.components.OfType<MonoBehaviour>().ToList())
                {
                    if (active)
                    {
                        pendingWake.Remove(mb);
                        Wake(mb);
                    }
                    else if (mb.awoken && mb.enabled)
                    {
                        StopCoroutine(mb, c => true);
                        Send(mb, "OnDisable");
                    }
                }
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (buildDepth > 0 || !(b is MonoBehaviour mb) || !mb.awoken || !mb.gameObject.activeInHierarchy) return;
            Send(mb, mb.enabled ? "OnEnable" : "OnDisable");
        }

        #endregion

        #region Messages

        internal static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            if (methods.TryGetValue((type, name, argCount), out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethods(AnyInstance).FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argCount);
                if (found != null) break;
            }
            return methods[(type, name, argCount)] = found;
        }

        /// <summary>Calls the message method of that name, if the behaviour has one.</summary>
        public static void Send(MonoBehaviour mb, string name, params object[] args)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, args.Length);
            if (m == null) return;
            Call(() => m.Invoke(mb, args));
        }

        /// <summary>
        /// This logs what a message method throws and then throws it again. One failing Update or
        /// Start therefore ends the whole Frame call, and the host sees the exception. The engine
        /// logs it and goes on with the other behaviours and the rest of the frame.
        /// </summary>
        private static void Call(Action action)
        {
            try { action(); }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                Debug.LogException(e.InnerException);
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        #endregion

        #region Frames

        /// <summary>Runs one frame of dt seconds.</summary>
        public static void Frame(float dt = 1f / 60f)
        {
            Time.deltaTime = dt;
            now += dt;
            Time.time = (float)now;
            Time.frameCount++;

            foreach (MonoBehaviour mb in Behaviours())
                if (!mb.started && mb.awoken && mb.isActiveAndEnabled)
                {
                    mb.started = true;
                    Send(mb, "Start");
                }

            // Physics runs once per frame with that frame's own dt, and no FixedUpdate message is
            // ever sent. The engine instead steps physics at its fixed time step, zero or more
            // times a frame, and calls FixedUpdate before each step.
            Physics2D.Step(dt);

            foreach (MonoBehaviour mb in Behaviours())
                if (mb.started && mb.isActiveAndEnabled) Send(mb, "Update");

            foreach (Invocation inv in invocations.ToList())
            {
                if (inv.owner.destroyed) { invocations.Remove(inv); continue; }
                if (inv.due > now + 1e-6) continue;
                if (inv.repeat < 0) invocations.Remove(inv);
                else inv.due += Math.Max(inv.repeat, 1e-4f);
                MethodInfo m = FindMethod(inv.owner.GetType(), inv.method, 0);
                if (m != null) Call(() => m.Invoke(inv.owner, null));
            }

            foreach (Coroutine c in coroutines.ToList())
            {
                if (c.done || c.startFrame == Time.frameCount) continue;
                if (c.waitingFor is double until && until > now + 1e-6) continue;
                if (c.waitingFor is Coroutine other && !other.done) continue;
                c.waitingFor = null;
                Advance(c);
            }

            DG.Tweening.DOTween.ManualUpdate(dt, dt);

            foreach (MonoBehaviour mb in Behaviours())
                if (mb.started && mb.isActiveAndEnabled) Send(mb, "LateUpdate");

            foreach (var d in timedDestroys.ToList())
                if (d.time <= now + 1e-6) { timedDestroys.Remove(d); destroyQueue.Add(d.target); }
            foreach (Object o in destroyQueue.ToList()) DestroyNow(o);
            destroyQueue.Clear();

            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                LoadSceneNow(scene);
            }
        }

        /// <summary>Runs frames of dt seconds until seconds have passed.</summary>
        public static void Run(float seconds, float dt = 1f / 60f)
        {
            int frames = Math.Max(1, (int)Math.Ceiling(seconds / dt - 1e-4));
            for (int i = 0; i < frames; i++) Frame(dt);
        }

        private static List<MonoBehaviour> Behaviours() =>
            objects.Where(g => !g.destroyed).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();

        #endregion

        #region Coroutines and Invoke

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.gameObject.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, routine = routine, startFrame = Time.frameCount };
            c.stack.Push(routine);
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        private static void Advance(Coroutine c)
        {
            while (!c.done)
            {
                IEnumerator top = c.stack.Peek();
                bool more = false;
                Call(() => more = top.MoveNext());
                if (c.done) return;
                if (!more)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) { Finish(c); return; }
                    continue;
                }
                object current = top.Current;
                switch (current)
                {
                    case IEnumerator nested:
                        c.stack.Push(nested);
                        continue;
                    case Coroutine other:
                        if (other.done) continue;
                        c.waitingFor = other;
                        return;
                    case WaitForSeconds wait:
                        c.waitingFor = now + wait.seconds;
                        return;
                    // Any other yielded value resumes the coroutine in the coroutine pass of the
                    // next frame, after that frame's Update and Invoke calls. This covers null and
                    // also instructions such as WaitForEndOfFrame or WaitForFixedUpdate. In the
                    // engine, those two instructions resume at the end of the frame or at the
                    // physics step.
                    default:
                        return;
                }
            }
        }

        private static void Finish(Coroutine c)
        {
            c.done = true;
            coroutines.Remove(c);
        }

        internal static void StopCoroutine(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (Coroutine c in coroutines.Where(c => c.owner == (object)owner && which(c)).ToList()) Finish(c);
        }

        internal static void Invoke(MonoBehaviour owner, string method, float time, float repeat) =>
            invocations.Add(new Invocation { owner = owner, method = method, due = now + time, repeat = repeat });

        internal static void CancelInvoke(MonoBehaviour owner, string method) =>
            invocations.RemoveAll(i => i.owner == (object)owner && (method == null || i.method == method));

        internal static bool IsInvoking(MonoBehaviour owner, string method) =>
            invocations.Any(i => i.owner == (object)owner && i.method == method);

        #endregion

        #region Destroy and Instantiate

        internal static void QueueDestroy(Object obj, float t)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            if (t > 0) timedDestroys.Add((obj, now + t));
            else if (!destroyQueue.Contains(obj)) destroyQueue.Add(obj);
        }

        /// <summary>
        /// Destroying a Transform falls to the last branch here. It only marks the Transform
        /// destroyed and leaves it on its object and in the hierarchy, whereas the engine refuses
        /// to destroy a Transform and logs an error.
        /// </summary>
        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            if (obj is GameObject go)
            {
                bool active = go.activeInHierarchy;
                foreach (Transform t in go.transform.SelfAndDescendants().Reverse().ToList())
                    foreach (Component c in t.gameObject.components.ToList()) Remove(c, active && t.gameObject.activeInHierarchy);
                foreach (Transform t in go.transform.SelfAndDescendants().ToList()) t.gameObject.destroyed = true;
                go.transform.parent?.children.Remove(go.transform);
                objects.RemoveAll(g => g.destroyed);
            }
            else if (obj is Component c && !(c is Transform))
            {
                Remove(c, c.gameObject.activeInHierarchy);
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        private static void Remove(Component c, bool active)
        {
            if (c is MonoBehaviour mb && mb.awoken)
            {
                StopCoroutine(mb, x => true);
                CancelInvoke(mb, null);
                if (active && mb.enabled) Send(mb, "OnDisable");
                Send(mb, "OnDestroy");
            }
            c.destroyed = true;
        }

        internal static Object Clone(Object original, Transform parent)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = null;
            BuildScene(() =>
            {
                copy = CopyHierarchy(source, parent, map);
                copy.name = source.name + "(Clone)";
                foreach (var pair in map.ToList())
                    if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            });
            return original is GameObject ? copy : map[original];
        }

        private static GameObject CopyHierarchy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            copy.activeSelfValue = source.activeSelf;
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.SetParent(parent, false);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localEulerAngles = source.transform.localEulerAngles;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components.Skip(1).Where(c => !c.destroyed))
            {
                Component cc = copy.AddComponent(c.GetType());
                if (c is Behaviour b) ((Behaviour)cc).enabled = b.enabled;
                map[c] = cc;
            }
            foreach (Transform child in source.transform.children.ToList()) CopyHierarchy(child.gameObject, copy.transform, map);
            return copy;
        }

        /// <summary>
        /// This copies every instance field declared below MonoBehaviour, Behaviour and Component,
        /// including private and non-serialized ones. It swaps in only references to objects of the
        /// copied hierarchy, and arrays of them get a new array. Any other reference value, such as
        /// a List, ends up shared by the original and the copy. The engine's Instantiate copies
        /// only serialized fields and gives the copy its own lists and serializable class
        /// instances.
        /// </summary>
        private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(AnyInstance))
                {
                    object value = f.GetValue(from);
                    if (value is Object o && map.TryGetValue(o, out Object mapped)) value = mapped;
                    else if (value is Array array && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
                    {
                        var copyArray = (Array)array.Clone();
                        for (int i = 0; i < copyArray.Length; i++)
                            if (copyArray.GetValue(i) is Object e && map.TryGetValue(e, out Object m)) copyArray.SetValue(m, i);
                        value = copyArray;
                    }
                    f.SetValue(to, value);
                }
        }

        #endregion

        #region Scenes

        internal static void LoadSceneNow(string scene)
        {
            foreach (GameObject go in objects.Where(g => g.transform.parent == null && !g.dontDestroyOnLoad && !g.destroyed).ToList())
                DestroyNow(go);
            SceneManagement.SceneManager.activeScene = new SceneManagement.Scene(scene);
            BuildScene(() => sceneBuilder?.Invoke(scene));
        }

        /// <summary>Clears everything, scenes, time, input, tweens and assets, for a new run.</summary>
        public static void Reset()
        {
            // The objects go as at the end of a run: OnDisable and OnDestroy run, and what they throw is dropped.
            foreach (GameObject go in objects.Where(g => g.transform.parent == null).ToList())
                try { DestroyNow(go); } catch (Exception) { }
            foreach (GameObject go in objects.ToList())
            {
                foreach (Component c in go.components) c.destroyed = true;
                go.destroyed = true;
            }
            objects.Clear(); pendingWake.Clear(); timedDestroys.Clear(); destroyQueue.Clear();
            coroutines.Clear(); invocations.Clear(); resources.Clear();
            DG.Tweening.DOTween.KillAll();
            pendingScene = null; sceneBuilder = null; now = 0;
            Time.time = 0; Time.deltaTime = 0; Time.frameCount = 0;
            Input.Reset();
            EventSystems.EventSystem.ResetPointer();
            SceneManagement.SceneManager.activeScene = new SceneManagement.Scene("");
        }

        #endregion

        #region Pointer input

        /// <summary>Presses and releases the pointer at a world point, with a frame between.</summary>
        public static void Click(Vector2 world)
        {
            EventSystems.EventSystem.PointerDown(world);
            Frame();
            EventSystems.EventSystem.PointerUp();
            Frame();
        }

        /// <summary>
        /// Presses at from, moves toward to as a finger does (first just past the drag threshold,
        /// where the drag begins, then in steps), with a frame each move, and releases at to.
        /// </summary>
        public static void Drag(Vector2 from, Vector2 to, int steps = 10)
        {
            EventSystems.EventSystem.PointerDown(from);
            Frame();
            float threshold = (EventSystems.EventSystem.pixelDragThreshold + 1) * 2 * Camera.main.orthographicSize / Screen.height;
            Vector2 begin = from + (to - from).normalized * Mathf.Min(threshold, Vector2.Distance(from, to));
            EventSystems.EventSystem.PointerMove(begin);
            Frame();
            for (int i = 1; i <= steps; i++)
            {
                EventSystems.EventSystem.PointerMove(Vector2.Lerp(begin, to, (float)i / steps));
                Frame();
            }
            EventSystems.EventSystem.PointerUp();
            Frame();
        }

        #endregion
    }
}
