// Stand-in for Unity's player loop: the messages sent by reflection, Invoke, coroutines, delayed
// destruction, one frame as the host calls it, and the SynchronizationContext that `await` resumes on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public class YieldInstruction { }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitingFor;
        internal float resumeAt;
    }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Engine
    {
        internal class Pending
        {
            public MonoBehaviour owner; public string method; public float due;
            public Pending(MonoBehaviour owner, string method, float due) { this.owner = owner; this.method = method; this.due = due; }
        }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Pending> invokes = new List<Pending>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        static List<(Object obj, float due)> destroys = new List<(Object, float)>();
        internal static bool building;
        static readonly FrameContext context = new FrameContext();

        /// Exceptions thrown by the game's messages, logged as Unity logs them and counted.
        public static int exceptions;
        /// Set by Application.Quit.
        public static bool quit;

        internal static IEnumerable<GameObject> Live() => objects.ToArray().Where(g => !g.destroyed && g.activeInHierarchy);

        /// Clears the engine's whole state: every object, timer, scene and saved value is read anew.
        public static void Reset()
        {
            SynchronizationContext.SetSynchronizationContext(context);
            SceneManagement.SceneManager.Reset();
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null) DestroyNow(go);
            objects.Clear(); invokes.Clear(); coroutines.Clear(); destroys.Clear();
            building = false; exceptions = 0; quit = false;
            Time.Reset();
            context.Clear();
            PlayerPrefs.Load();
            Screen.Reset();
            Input.acceleration = Vector3.zero;
            Application.targetFrameRate = -1;
            InputSystem.InputAction.all.Clear();
            Advertisements.Advertisement.Reset();
            Rendering.GraphicsSettings.renderPipelineAsset = new Rendering.Universal.UniversalRenderPipelineAsset();
        }

        /// Builds objects without waking them, then wakes every new active object in creation order.
        public static void Build(Action build)
        {
            SynchronizationContext.SetSynchronizationContext(context);
            int first = objects.Count;
            building = true;
            try { build(); }
            finally { building = false; }
            foreach (GameObject go in objects.Skip(first).ToArray())
                if (go.transform.parent == null) Wake(go);
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo cached)) return cached;
            return methods[(type, name)] = Lookup(type, name);
        }

        static MethodInfo Lookup(Type type, string name)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                if (m != null) return m;
            }
            return null;
        }

        internal static object Call(Object target, string name, params object[] args)
        {
            MethodInfo m = FindMethod(target.GetType(), name);
            if (m == null) return null;
            try { return m.Invoke(target, m.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { LogException(e.InnerException); return null; }
        }

        public static void LogException(Exception e)
        {
            exceptions++;
            Console.Error.WriteLine("Exception: " + e);
        }

        internal static void Wake(GameObject go)
        {
            if (!go.activeInHierarchy || building) return;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.destroyed || !go.activeInHierarchy) continue;
                if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
                if (mb.enabled && !mb.onEnabled && go.activeInHierarchy) { mb.onEnabled = true; Call(mb, "OnEnable"); }
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) Wake(child.gameObject);
        }

        internal static void Sleep(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb) Disable(mb);
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) Sleep(child.gameObject);
        }

        internal static void Disable(MonoBehaviour mb)
        {
            coroutines.RemoveAll(c => c.owner == mb);
            if (!mb.onEnabled) return;
            mb.onEnabled = false;
            Call(mb, "OnDisable");
        }

        internal static void ScheduleDestroy(Object obj, float t) => destroys.Add((obj, Time.time + t));

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) Sleep(go);
                DestroyTree(go);
                go.transform.SetParent(null, false);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb) { Disable(mb); if (mb.awoken) Call(mb, "OnDestroy"); }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                invokes.RemoveAll(p => p.owner == c);
            }
            else obj.destroyed = true;
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToArray()) DestroyTree(child.gameObject);
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb && mb.awoken) Call(mb, "OnDestroy");
                c.destroyed = true;
                invokes.RemoveAll(p => p.owner == c);
                coroutines.RemoveAll(r => r.owner == c);
            }
            go.destroyed = true;
            objects.Remove(go);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        static bool Ready(Coroutine co)
        {
            switch (co.waitingFor)
            {
                case WaitForSeconds _: return Time.time >= co.resumeAt;
                case AsyncOperation op: return op.isDone;
                // Any other yielded value resumes on the next frame in this stub, so yielding a
                // Coroutine or a CustomYieldInstruction does not wait; Unity waits until that
                // coroutine ends or keepWaiting turns false.
                default: return true;
            }
        }

        static void Step(Coroutine co)
        {
            while (co.stack.Count > 0)
            {
                bool more;
                try { more = co.stack.Peek().MoveNext(); }
                catch (Exception e) { LogException(e); more = false; co.stack.Clear(); }
                if (!more) { if (co.stack.Count > 0) co.stack.Pop(); continue; }
                object current = co.stack.Peek().Current;
                if (current is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.waitingFor = current;
                if (current is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
                return;
            }
            coroutines.Remove(co);
        }

        static IEnumerable<MonoBehaviour> Running()
            => objects.ToArray().Where(g => !g.destroyed && g.activeInHierarchy)
                .SelectMany(g => g.components.ToArray()).OfType<MonoBehaviour>()
                .Where(m => !m.destroyed && m.enabled && m.awoken);

        /// One frame of dt real seconds: Start, Update, fixed steps with physics, due Invokes,
        /// coroutines, due destroys, then the continuations of awaited tasks.
        public static void Frame(float dt)
        {
            SynchronizationContext.SetSynchronizationContext(context);
            Time.Advance(dt);
            SceneManagement.SceneManager.LoadPending();
            foreach (MonoBehaviour mb in Running().ToArray())
            {
                if (mb.started || mb.destroyed) continue;
                mb.started = true;
                if (Call(mb, "Start") is IEnumerator routine) StartCoroutine(mb, routine);
            }
            foreach (MonoBehaviour mb in Running().ToArray())
                if (mb.started && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, "Update");
            if (Time.fixedDeltaTime > 0)
            {
                Time.fixedAccumulator += Time.deltaTime;
                int steps = 0;
                // This stub caps catch-up at 50 fixed steps a frame and drops leftover time beyond
                // one step; Unity limits catch-up through Time.maximumDeltaTime.
                while (Time.fixedAccumulator >= Time.fixedDeltaTime && steps++ < 50)
                {
                    Time.fixedAccumulator -= Time.fixedDeltaTime;
                    Time.inFixedStep = true;
                    foreach (MonoBehaviour mb in Running().ToArray())
                        if (mb.started && !mb.destroyed) Call(mb, "FixedUpdate");
                    Physics2D.Step(Time.fixedDeltaTime);
                    Time.inFixedStep = false;
                }
                if (Time.fixedAccumulator > Time.fixedDeltaTime) Time.fixedAccumulator = 0;
            }
            foreach (Pending p in invokes.Where(p => p.due <= Time.time).OrderBy(p => p.due).ToArray())
            {
                if (!invokes.Remove(p) || p.owner.destroyed) continue;
                Call(p.owner, p.method);
            }
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (!coroutines.Contains(co)) continue;
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { coroutines.Remove(co); continue; }
                if (Ready(co)) Step(co);
            }
            foreach (var d in destroys.Where(d => d.due <= Time.time).ToArray())
            {
                destroys.Remove(d);
                DestroyNow(d.obj);
            }
            context.Run();
        }

        /// The length of one frame: the target frame rate's, or 1/60 s without one.
        public static float FrameTime => 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60);

        /// Runs frames for the given real seconds.
        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds - 1e-4f && !quit; t += FrameTime)
            {
                // While a request is on its way, the frames keep pace with it, so its reply arrives in time.
                if (Networking.UnityWebRequest.inFlight > 0) Thread.Sleep(2);
                Frame(FrameTime);
            }
        }

        /// Runs frames until the condition holds, at most the given real seconds; tells whether it held.
        public static bool RunUntil(Func<bool> condition, float seconds = 10f)
        {
            var clock = System.Diagnostics.Stopwatch.StartNew();
            while (!condition() && clock.Elapsed.TotalSeconds < seconds)
            {
                Frame(FrameTime);
                Thread.Sleep(1);
            }
            return condition();
        }

        sealed class FrameContext : SynchronizationContext
        {
            readonly Queue<(SendOrPostCallback, object)> queue = new Queue<(SendOrPostCallback, object)>();
            public override void Post(SendOrPostCallback d, object state) { lock (queue) queue.Enqueue((d, state)); }
            public override void Send(SendOrPostCallback d, object state) => d(state);
            public void Clear() { lock (queue) queue.Clear(); }
            public void Run()
            {
                (SendOrPostCallback, object)[] batch;
                lock (queue) { batch = queue.ToArray(); queue.Clear(); }
                foreach (var (callback, state) in batch)
                {
                    try { callback(state); }
                    catch (Exception e) { LogException(e); }
                }
            }
        }
    }
}
