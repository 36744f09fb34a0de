// Stands in for Unity's player loop: the scene's objects, the lifecycle messages (Awake, OnEnable,
// Start, Update, OnDisable, OnDestroy, called by reflection on the most derived method),
// coroutines, Invoke calls, delayed Destroy, and Time. PlayerLoop.RunFrame/Reset are not Unity API:
// the host and the tests drive frames with them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class PlayerLoop
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeCall> invokes = new List<InvokeCall>();
        static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        static readonly List<Action> posted = new List<Action>();
        static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();

        class InvokeCall { public MonoBehaviour owner; public string method; public float at, rate; }

        public static void RunFrame(float deltaTime = 1f / 60f)
        {
            Time.frameCount++;
            // Real time here is not a clock: it advances by the unscaled step. With timeScale 0.5,
            // RunFrame() adds 1/60 s here but 1/120 s to deltaTime and time.
            Time.realtimeSinceStartup += deltaTime;
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.time += Time.deltaTime;

            Action[] actions;
            lock (posted) { actions = posted.ToArray(); posted.Clear(); }
            foreach (Action a in actions) a();

            MonoBehaviour[] all = behaviours.ToArray();
            foreach (MonoBehaviour b in all)
                if (b.on && !b.started && !b.destroyed) { b.started = true; Call(b, "Start"); }
            // Only Start and Update are sent each frame here; Unity also sends FixedUpdate and
            // LateUpdate, which scripts never receive in this stub.
            foreach (MonoBehaviour b in all)
                if (b.on && b.started && !b.destroyed) Call(b, "Update");
            RunInvokes();
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done) continue;
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) c.done = true;
                else Step(c);
            }
            coroutines.RemoveAll(c => c.done);

            foreach (KeyValuePair<Object, float> d in destroys.ToArray())
                if (d.Value <= Time.time) { destroys.Remove(d); DestroyNow(d.Key); }
        }

        // Destroys every scene object at once and clears coroutines, invokes and time.
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null) DestroyNow(go);
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroys.Clear();
            lock (posted) posted.Clear();
            Time.time = Time.deltaTime = Time.realtimeSinceStartup = 0f;
            Time.frameCount = 0;
            Time.timeScale = 1f;
        }

        // Runs an action at the start of the next frame (how messages from the phone's side arrive).
        internal static void Post(Action a) { lock (posted) posted.Add(a); }

        // ---- lifecycle ----

        internal static MethodInfo FindMethod(Type type, string name) { return Lookup(type, name, false); }

        internal static MethodInfo FindMessage(Type type, string name) { return Lookup(type, name, true); }

        // The most derived method of that name (any visibility): without parameters, or with at most one.
        static MethodInfo Lookup(Type type, string name, bool oneParam)
        {
            var key = (type, name, oneParam);
            if (methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= (oneParam ? 1 : 0)) { found = m; break; }
            methods[key] = found;
            return found;
        }

        internal static void Call(MonoBehaviour b, string name)
        {
            MethodInfo m = FindMethod(b.GetType(), name);
            // The return value is dropped here, so an IEnumerator Start or Awake never runs its
            // body; Unity runs such a Start as a coroutine.
            if (m != null) Invoke(b, m, null);
        }

        // Unity logs an exception thrown by a script and carries on.
        internal static object Invoke(object target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            catch (ArgumentException e) { Debug.LogException(e); }
            return null;
        }

        internal static void Wake(MonoBehaviour b)
        {
            if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
            if (b.enabled && !b.on && !b.destroyed && b.gameObject.activeInHierarchy) { b.on = true; Call(b, "OnEnable"); }
        }

        internal static void EnabledChanged(MonoBehaviour b)
        {
            if (b.gameObject.template || !b.awoken || !b.gameObject.activeInHierarchy) return;
            if (b.enabled && !b.on) { b.on = true; Call(b, "OnEnable"); }
            else if (!b.enabled && b.on) { b.on = false; Call(b, "OnDisable"); }
        }

        // The object became active or inactive in the hierarchy: wake or disable the scripts of the
        // subtree (children that are themselves switched off are left alone).
        internal static void ActiveChanged(GameObject go) { ActiveChanged(go, go.activeInHierarchy); }

        static void ActiveChanged(GameObject go, bool active)
        {
            foreach (Component c in go.components.ToArray())
            {
                var b = c as MonoBehaviour;
                if (b == null || b.destroyed) continue;
                if (active) { if (go.activeInHierarchy) Wake(b); }
                else
                {
                    StopCoroutines(co => co.owner == b);
                    if (b.on) { b.on = false; Call(b, "OnDisable"); }
                }
            }
            foreach (Transform t in go.transform.children.ToArray())
                if (t.gameObject.activeSelf) ActiveChanged(t.gameObject, active);
        }

        // A copy (or a new tree) joins the scene and wakes if active.
        internal static void AddToScene(GameObject root)
        {
            Join(root);
            if (root.activeInHierarchy) ActiveChanged(root, true);
        }

        static void Join(GameObject go)
        {
            go.template = false;
            objects.Add(go);
            foreach (Component c in go.components)
                if (c is MonoBehaviour) behaviours.Add((MonoBehaviour)c);
            foreach (Transform t in go.transform.children) Join(t.gameObject);
        }

        internal static void QueueDestroy(Object obj, float at) { destroys.Add(new KeyValuePair<Object, float>(obj, at)); }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            var go = obj as GameObject;
            // Destroying a Transform matches neither branch below and does nothing, without a
            // message; Unity also refuses but logs an error.
            var comp = obj as Component;
            if (go != null)
            {
                if (!go.template && go.activeInHierarchy) ActiveChanged(go, false);
                DestroyTree(go);
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            }
            else if (comp != null && !(comp is Transform))
            {
                var b = comp as MonoBehaviour;
                if (b != null && b.on) { b.on = false; Call(b, "OnDisable"); }
                DestroyComponent(comp);
                comp.gameObject.components.Remove(comp);
            }
            else if (comp == null) obj.destroyed = true;
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray()) DestroyComponent(c);
            foreach (Transform t in go.transform.children.ToArray()) DestroyTree(t.gameObject);
            go.destroyed = true;
            objects.Remove(go);
        }

        static void DestroyComponent(Component c)
        {
            var b = c as MonoBehaviour;
            if (b != null)
            {
                if (b.awoken && !c.gameObject.template) Call(b, "OnDestroy");
                StopCoroutines(co => co.owner == b);
                CancelInvokes(b, null);
                behaviours.Remove(b);
            }
            c.destroyed = true;
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner };
            c.stack.Push(routine);
            coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutines(Predicate<Coroutine> match)
        {
            foreach (Coroutine c in coroutines)
                if (match(c)) c.done = true;
        }

        // Runs the coroutine until it waits: null (a frame), WaitForSeconds, a WWW until done, a
        // Coroutine until it ends; a yielded IEnumerator runs nested.
        static void Step(Coroutine c)
        {
            while (!c.done)
            {
                if (c.wait != null)
                {
                    if (!c.wait()) return;
                    c.wait = null;
                }
                IEnumerator top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); c.done = true; return; }
                if (c.done) return;
                if (!more)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) c.done = true;
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator) { c.stack.Push((IEnumerator)y); continue; }
                if (y is Coroutine) { var other = (Coroutine)y; c.wait = () => other.done; }
                else if (y is WaitForSeconds) { float at = Time.time + ((WaitForSeconds)y).seconds; c.wait = () => Time.time >= at; }
                else if (y is WWW) { var w = (WWW)y; c.wait = () => w.isDone; }
                else { int frame = Time.frameCount; c.wait = () => Time.frameCount > frame; }
                return;
            }
        }

        // ---- Invoke ----

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate)
        {
            invokes.Add(new InvokeCall { owner = owner, method = method, at = Time.time + time, rate = rate });
        }

        internal static void CancelInvokes(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(i => i.owner == owner && (method == null || i.method == method));
        }

        // Invokes keep running while the object is inactive, as in Unity; a repeating one catches up
        // when its rate is shorter than a frame.
        static void RunInvokes()
        {
            foreach (InvokeCall i in invokes.ToArray())
            {
                while (invokes.Contains(i) && i.at <= Time.time)
                {
                    if (i.rate > 0f) i.at += i.rate;
                    else invokes.Remove(i);
                    MethodInfo m = FindMethod(i.owner.GetType(), i.method);
                    if (m == null) Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
                    else Invoke(i.owner, m, null);
                }
            }
        }
    }
}
