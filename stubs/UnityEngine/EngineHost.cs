// Stand-in for the Unity engine: the host's part — the frame loop that sends the scripts' messages, runs coroutines,
// invokes and destroys, and the scene's bookkeeping. Tests and the example drive it: Reset(), Step(), Run(n).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        public const float FrameTime = 1f / 60f;
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<(Object obj, float due)> pendingDestroy = new List<(Object, float)>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static int assetDepth;
        internal static bool buildingAsset => assetDepth > 0;

        public static event Action OnFrame;
        public static event Action OnReset; // other stand-ins drop what a previous run left (pending network answers)
        public static bool QuitRequested { get; set; }
        public static readonly List<Exception> Exceptions = new List<Exception>();
        public static GameObject[] Roots => roots.ToArray();

        public static void Reset()
        {
            foreach (var g in roots.ToArray()) DestroyNow(g);
            roots.Clear(); pendingDestroy.Clear(); coroutines.Clear(); invokes.Clear(); Exceptions.Clear();
            Time.Reset(); Input.Clear(); Resources.ClearCache(); Physics.Reset();
            QuitRequested = false;
            OnReset?.Invoke();
        }

        public static void Run(int frames) { for (int i = 0; i < frames; i++) Step(); }
        // other stand-ins hand an SDK's answer over on the next frame, as its answer message would come
        internal static void NextFrame(Action a)
        {
            Action once = null, drop = null;
            once = () => { drop(); a(); };
            drop = () => { OnFrame -= once; OnReset -= drop; };   // a Reset drops what is still pending
            OnFrame += once; OnReset += drop;
        }

        public static void Step()
        {
            Time.BeginFrame();
            foreach (var mb in Behaviours()) EnsureStarted(mb);
            while (Time.NextFixedStep()) { Send("FixedUpdate"); Physics.Step(LiveObjects().Where(g => g.live)); }
            Send("Update");
            OnFrame?.Invoke();
            Resume(false);
            foreach (var i in invokes.ToArray())
            {
                if (!invokes.Contains(i) || Time.now + 1e-6 < i.due) continue;
                if (i.rate > 0f) i.due += i.rate; else invokes.Remove(i);
                if (i.owner.destroyed) invokes.Remove(i);
                else if (!Call(i.owner, i.method)) LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
            }
            foreach (var a in LiveObjects().Where(g => g.live).SelectMany(g => g.comps.OfType<Animator>()).ToArray())
                if (a.enabled && !a.destroyed) a.Advance(Time.deltaTime);   // the animators' clip events, before LateUpdate
            Send("LateUpdate");
            // Nothing is rendered, so a coroutine waiting on WaitForEndOfFrame goes on right after
            // LateUpdate; in Unity it waits until the frame has been rendered.
            Resume(true);
            // Destroys that have come due are done only after the end-of-frame coroutines, so
            // those coroutines still find an object destroyed this frame; Unity carries out a
            // delayed Destroy before rendering, ahead of WaitForEndOfFrame.
            for (int i = 0; i < pendingDestroy.Count; i++)
                if (pendingDestroy[i].due <= Time.time) { var o = pendingDestroy[i].obj; pendingDestroy.RemoveAt(i--); DestroyNow(o); }
            Input.EndFrame();
        }

        // Application.Quit and the OS's pause/resume
        public static void Quit()
        {
            if (QuitRequested) return;
            // Unlike Unity's Application.Quit, which shuts the player down, this only sets
            // QuitRequested and sends OnApplicationQuit to the scripts of live objects; the scene
            // stays, and Step keeps running it.
            QuitRequested = true;
            foreach (var mb in Behaviours()) Call(mb, "OnApplicationQuit");
        }
        public static void Pause(bool paused) { foreach (var mb in Behaviours()) Call(mb, "OnApplicationPause", paused); }

        // ---- scene bookkeeping ----
        internal static IEnumerable<GameObject> LiveObjects() => roots.ToArray().SelectMany(r => r.transform.SelfAndDescendants()).Select(t => t.gameObject);
        static MonoBehaviour[] Behaviours() => LiveObjects().Where(g => g.live).SelectMany(g => g.comps.OfType<MonoBehaviour>()).ToArray();
        internal static bool Live(GameObject g) => g.activeInHierarchy && g.InScene;

        internal static void SyncRoot(GameObject g)
        {
            bool want = g.inScene && !g.destroyed && g.transform.parentT == null;
            if (want != roots.Contains(g)) { if (want) roots.Add(g); else roots.Remove(g); }
        }

        // Fires Awake/OnEnable or OnDisable where an object's being live (active in the scene) has changed.
        internal static void Refresh(GameObject g)
        {
            bool now = Live(g);
            if (now == g.live) return;
            g.live = now;
            foreach (var mb in g.comps.OfType<MonoBehaviour>().ToArray())
            {
                if (g.live != now || mb.destroyed) break;
                if (now) Activate(mb);
                else { StopCo(c => c.owner == mb); if (mb.enabledState) { mb.enabledState = false; Call(mb, "OnDisable"); } }
            }
            foreach (Transform ch in g.transform) Refresh(ch.gameObject);
        }

        internal static void Activate(MonoBehaviour mb)
        {
            if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
            SyncEnabled(mb);
        }

        internal static void SyncEnabled(MonoBehaviour mb)
        {
            if (!mb.awoken || mb.destroyed || !mb.go.live) return;
            if (mb.enabledValue && !mb.enabledState) { mb.enabledState = true; Call(mb, "OnEnable"); }
            else if (!mb.enabledValue && mb.enabledState) { mb.enabledState = false; Call(mb, "OnDisable"); }
        }

        static void EnsureStarted(MonoBehaviour mb)
        {
            if (mb.started || !mb.enabledState || mb.destroyed) return;
            mb.started = true;
            Call(mb, "Start");
        }

        static void Send(string message)
        {
            foreach (var mb in Behaviours())
            {
                EnsureStarted(mb);
                if (mb.enabledState && !mb.destroyed) Call(mb, message);
            }
        }

        internal static void DestroyNow(Object o)
        {
            if (o is null || o.destroyed || o.dying) return;
            if (o is Transform) { LogError("Destroying the transform component is not permitted; destroy the GameObject instead."); return; }
            o.dying = true;
            if (o is GameObject g)
            {
                foreach (var mb in g.comps.OfType<MonoBehaviour>().ToArray()) Retire(mb);
                foreach (Transform ch in g.transform) DestroyNow(ch.gameObject);
                foreach (var c in g.comps) c.destroyed = true;
                g.transform.parentT?.children.Remove(g.transform);
                g.transform.parentT = null;
                g.destroyed = true; g.live = false;
                roots.Remove(g);
            }
            else if (o is Component c)
            {
                if (c is MonoBehaviour mb) Retire(mb);
                c.destroyed = true;
                c.go?.comps.RemoveAll(x => ReferenceEquals(x, c));
            }
            else o.destroyed = true;
        }

        static void Retire(MonoBehaviour mb)
        {
            if (mb.enabledState) { mb.enabledState = false; Call(mb, "OnDisable"); }
            if (mb.awoken && !mb.destroyed) Call(mb, "OnDestroy");
            StopCo(c => c.owner == mb);
            invokes.RemoveAll(i => i.owner == mb);
        }

        // ---- messages by name, as Unity finds them: any visibility, the most derived script class first ----
        static readonly Dictionary<(Type, string, Type), MethodInfo> methods = new Dictionary<(Type, string, Type), MethodInfo>();
        internal static MethodInfo FindMethod(Type type, string name, object arg)
        {
            var key = (type, name, arg?.GetType());
            if (methods.TryGetValue(key, out var found)) return found;
            MethodInfo none = null, one = null;
            for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    var ps = m.GetParameters();
                    if (ps.Length == 0) none ??= m;
                    else if (ps.Length == 1 && (arg == null || ps[0].ParameterType.IsInstanceOfType(arg))) one ??= m;
                }
            return methods[key] = arg != null ? one ?? none : none ?? one;
        }

        internal static bool Call(MonoBehaviour mb, string name, object arg = null)
        {
            var m = FindMethod(mb.GetType(), name, arg);
            if (m == null) return false;
            try
            {
                object r = m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { arg }, null);
                if (r is IEnumerator e) StartCo(mb, e, null);
            }
            catch (Exception ex) { LogException(ex); }
            return true;
        }

        // ---- coroutines ----
        internal static Coroutine StartCo(MonoBehaviour mb, IEnumerator routine, string method)
        {
            if (routine == null) return null;
            if (!Live(mb.go)) { LogError("Coroutine couldn't be started because the game object '" + mb.name + "' is inactive!"); return null; }
            var c = new Coroutine { owner = mb, routine = routine, method = method };
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCo(Predicate<Coroutine> which)
        {
            foreach (var c in coroutines.Where(x => which(x)).ToList()) { c.done = true; coroutines.Remove(c); }
        }

        static void Advance(Coroutine c)
        {
            bool more = false;
            try { more = c.routine.MoveNext(); }
            catch (Exception ex) { LogException(ex); }
            if (c.done) return;
            if (!more)
            {
                c.done = true; coroutines.Remove(c);
                foreach (var p in coroutines.Where(x => x.wait == c).ToList()) if (!p.done) Advance(p); // the waiting one goes on at once
                return;
            }
            object y = c.routine.Current;
            c.frame = Time.frameCount;
            if (y is WaitForSeconds w) c.until = Time.now + w.seconds;
            if (y is IEnumerator sub && !(y is CustomYieldInstruction))
            {
                var child = new Coroutine { owner = c.owner, routine = sub };
                coroutines.Add(child);
                Advance(child);
                y = child;
            }
            c.wait = y;
        }

        static void Resume(bool endOfFrame)
        {
            foreach (var c in coroutines.ToArray())
            {
                if (c.done) continue;
                bool later = !endOfFrame && c.frame < Time.frameCount;
                bool ready = c.wait switch
                {
                    WaitForEndOfFrame _ => endOfFrame,
                    WaitForSeconds _ => later && Time.now + 1e-6 >= c.until,
                    Coroutine k => later && k.done,
                    CustomYieldInstruction y => later && !y.keepWaiting,
                    AsyncOperation a => later && a.isDone,
                    _ => later
                };
                if (ready) Advance(c);
            }
        }

        internal static Type FindType(string name)
        {
            foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] ts;
                try { ts = a.GetTypes(); } catch (ReflectionTypeLoadException e) { ts = e.Types.Where(t => t != null).ToArray(); }
                var t = ts.FirstOrDefault(x => typeof(Component).IsAssignableFrom(x) && (x.Name == name || x.FullName == name));
                if (t != null) return t;
            }
            throw new ArgumentException("AddComponent: no script class named '" + name + "'");
        }

        // ---- logs (exceptions thrown by scripts are logged, as Unity does, and kept for tests) ----
        internal static void LogWarning(string msg) => Debug.LogWarning(msg);
        internal static void LogError(string msg) => Debug.LogError(msg);
        internal static void LogException(Exception ex) { Exceptions.Add(ex); Debug.LogException(ex); }
    }
}
