// Stand-in for the Unity engine's player loop (UnityEngine: script life cycle, frames, Time, coroutines and their yield instructions, Invoke).
// Engine.Step is the one host-side call: the host advances simulated time with it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> allObjects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Object> toDestroy = new List<Object>();
        internal static readonly List<Action<float>> frameHooks = new List<Action<float>>();
        static readonly List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
        static int deferDepth;

        internal class Invocation { public MonoBehaviour owner; public string method; public float due; }

        /// <summary>Advances one frame of the given length: Start, Update, Invokes, coroutines, tweens and media, then the frame's destroys.</summary>
        public static void Step(float seconds)
        {
            // deltaTime here is the length passed in, not a measured frame time as in Unity, and
            // this Time has no timeScale to scale it.
            Time.deltaTime = seconds;
            Time.time += seconds;
            Time.frameCount++;
            foreach (var hook in frameHooks.ToList()) hook(seconds);
            FitCanvasesToScreen();
            foreach (var a in LiveObjects<AudioSource>().Where(a => a.enabled).ToList()) a.Advance(seconds);
            foreach (var v in LiveObjects<Video.VideoPlayer>().Where(v => v.enabled).ToList()) v.Advance(seconds);
            foreach (var mb in Behaviours().Where(b => !b.started).ToList())
                if (Live(mb)) { mb.started = true; Send(mb, "Start"); }
            // Only Start and Update run in a frame here; unlike Unity, no FixedUpdate or
            // LateUpdate is sent.
            foreach (var mb in Behaviours().Where(b => b.started).ToList())
                if (Live(mb)) Send(mb, "Update");
            foreach (var inv in invokes.Where(i => i.due <= Time.time + 1e-6f).ToList())
            {
                invokes.Remove(inv);
                if (inv.owner && inv.owner.gameObject.activeInHierarchy) Send(inv.owner, inv.method);
            }
            foreach (var co in coroutines.ToList())
                if (coroutines.Contains(co) && co.Ready()) co.Advance();
            LeanTween.Advance(seconds);
            EndOfFrame();
        }

        /// <summary>Runs frames of the given length until the time has passed.</summary>
        public static void Run(float seconds, float frame = 1 / 30f)
        {
            for (float t = 0; t < seconds - 1e-5f; t += frame) Step(frame);
        }

        /// <summary>A root canvas covers the screen: it takes the screen's size, so a resized window resizes it.</summary>
        static void FitCanvasesToScreen()
        {
            var screen = new Vector2(Screen.width, Screen.height);
            foreach (var canvas in LiveObjects<Canvas>().ToList())
                if (canvas.transform.parent == null && canvas.renderMode == RenderMode.ScreenSpaceOverlay && canvas.transform is RectTransform rt && rt.sizeDelta != screen)
                    rt.sizeDelta = screen;
        }

        static bool Live(MonoBehaviour mb) => mb && mb.enabled && mb.gameObject.activeInHierarchy;
        static IEnumerable<MonoBehaviour> Behaviours() =>
            allObjects.ToList().Where(g => g && g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(m => m.awoken && !m.destroyed);

        internal static IEnumerable<T> LiveObjects<T>() where T : class =>
            allObjects.Where(g => g && g.activeInHierarchy).SelectMany(g => typeof(T) == typeof(GameObject) ? new object[] { g } : g.components.Where(c => !c.destroyed).Cast<object>()).OfType<T>();

        internal static void EndOfFrame()
        {
            while (toDestroy.Count > 0)
            {
                var list = toDestroy.ToList(); toDestroy.Clear();
                foreach (var o in list) DestroyNow(o);
            }
            allObjects.RemoveAll(g => g.destroyed);
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go)
            {
                foreach (var child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                bool active = go.activeInHierarchy;
                foreach (var c in go.components.ToList()) DestroyComponent(c, active);
                go.transform.SetParent(null, false);
                go.destroyed = true;
            }
            else if (obj is Transform t) DestroyNow(t.gameObject);
            else if (obj is Component c) { DestroyComponent(c, c.gameObject.activeInHierarchy); c.gameObject.components.Remove(c); }
            else obj.destroyed = true;
        }

        static void DestroyComponent(Component c, bool active)
        {
            if (c is MonoBehaviour mb)
            {
                if (active && mb.enabled && mb.awoken) Send(mb, "OnDisable");
                StopOwned(mb);
                if (mb.awoken) Send(mb, "OnDestroy");
            }
            c.destroyed = true;
        }

        static void StopOwned(MonoBehaviour mb)
        {
            coroutines.RemoveAll(co => co.owner == mb);
            invokes.RemoveAll(i => i.owner == mb);
        }

        /// <summary>Holds back Awake and OnEnable until the returned scope ends, so a scene or a copy is whole first.</summary>
        public static IDisposable Defer() { deferDepth++; return new Scope(); }
        sealed class Scope : IDisposable
        {
            bool done;
            public void Dispose()
            {
                if (done) return; done = true;
                if (--deferDepth > 0) return;
                while (pendingAwake.Count > 0)
                {
                    var list = pendingAwake.ToList(); pendingAwake.Clear();
                    foreach (var mb in list) Wake(mb);
                }
            }
        }

        internal static void Added(Component c)
        {
            if (!(c is MonoBehaviour mb)) return;
            if (deferDepth > 0) pendingAwake.Add(mb);
            else Wake(mb);
        }

        static void Wake(MonoBehaviour mb)
        {
            if (mb.destroyed || mb.awoken || !mb.gameObject.activeInHierarchy) return;
            mb.awoken = true;
            Send(mb, "Awake");
            if (mb.enabled && mb.gameObject.activeInHierarchy) Send(mb, "OnEnable");
        }

        internal static void Activate(GameObject go)
        {
            foreach (var t in go.transform.SelfAndDescendants().ToList())
            {
                if (!t.gameObject.activeInHierarchy) continue;
                foreach (var mb in t.gameObject.components.OfType<MonoBehaviour>().ToList())
                {
                    if (!mb.awoken) { if (deferDepth > 0) pendingAwake.Add(mb); else Wake(mb); }
                    else if (mb.enabled) Send(mb, "OnEnable");
                }
            }
        }

        internal static void Deactivated(GameObject go)
        {
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (mb.awoken && mb.enabled) Send(mb, "OnDisable");
                coroutines.RemoveAll(co => co.owner == mb);
            }
        }

        /// <summary>Calls a message method by name (private ones too), as Unity does.</summary>
        internal static void Send(MonoBehaviour mb, string message)
        {
            for (var type = mb.GetType(); type != null && type != typeof(MonoBehaviour); type = type.BaseType)
            {
                var m = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m == null) continue;
                try
                {
                    var result = m.Invoke(mb, null);
                    // Any message method that returns an IEnumerator is started as a coroutine
                    // here, Update included; Unity does this only for some messages, such as
                    // Start.
                    if (result is IEnumerator routine) StartRoutine(mb, routine);
                }
                catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
                return;
            }
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (owner != null && !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the game object '{owner.name}' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, root = routine };
            co.stack.Push(routine);
            coroutines.Add(co);
            co.Advance();
            return co;
        }

        /// <summary>Clears every object, coroutine, tween and clock, for a fresh start.</summary>
        public static void Reset()
        {
            foreach (var g in allObjects.ToList()) if (g && g.transform.parent == null) DestroyNow(g);
            allObjects.Clear(); coroutines.Clear(); invokes.Clear(); toDestroy.Clear(); pendingAwake.Clear(); deferDepth = 0;
            LeanTween.Clear();
            Time.time = 0; Time.deltaTime = 0; Time.frameCount = 0;
            SceneManagement.SceneManager.Clear();
            EventSystems.EventSystem.Forget();
            Debug.exceptions.Clear();
            Input.mousePosition = Vector3.zero; Input.axes.Clear();
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class CustomYieldInstruction : IEnumerator
    {
        /// <summary>
        /// In Unity keepWaiting is abstract and the class cannot be instantiated; here it defaults
        /// to false, so a plain instance never waits.
        /// </summary>
        public virtual bool keepWaiting => false;
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => !predicate();
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => predicate();
    }

    /// <summary>A running coroutine: a stack of enumerators (nested ones on top) and what it waits for.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        Func<bool> waitFor;
        internal bool finished;

        internal bool Ready() => waitFor == null || waitFor();

        internal void Advance()
        {
            waitFor = null;
            while (stack.Count > 0)
            {
                bool more;
                try { more = stack.Peek().MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Finish(); return; }
                if (!Engine.coroutines.Contains(this)) return; // stopped from inside
                if (!more) { stack.Pop(); continue; }
                object y = stack.Peek().Current;
                switch (y)
                {
                    case WaitForSeconds w: float due = Time.time + w.seconds; waitFor = () => Time.time >= due - 1e-5f; return;
                    case IEnumerator nested: stack.Push(nested); continue;
                    case Coroutine other: waitFor = () => other.finished || !Engine.coroutines.Contains(other); return;
                    case AsyncOperation op: waitFor = () => op.isDone; return;
                    default: int frame = Time.frameCount; waitFor = () => Time.frameCount > frame; return;
                }
            }
            Finish();
        }

        void Finish() { finished = true; Engine.coroutines.Remove(this); }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
        public event Action<AsyncOperation> completed;
        internal void Complete() { progress = 1; isDone = true; completed?.Invoke(this); }
    }
}
