// Stand-in for the Unity player's loop (part of the engine, which can't be had here): it loads a
// scene that the host builds, wakes its objects and runs the frames as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The player's part, called by the host and never by the game: Awake and OnEnable when an
    /// object first becomes active, OnDisable when it stops, Start before the first Update, then
    /// each frame the Updates, due Invokes and coroutines, and last the destroys.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        private static bool loading;
        internal static double time;
        internal static int frameCount;

        public static IReadOnlyList<GameObject> Roots => roots;

        /// <summary>
        /// Ends what ran before, as a restart does, then lets build create the scene and wakes it
        /// once every field is set, as Unity's loader does.
        /// </summary>
        public static void LoadScene(Action build)
        {
            roots.ForEach(Object.Destroy);
            DestroyQueued();
            invokes.Clear();
            coroutines.Clear();
            loading = true;
            try
            {
                build();
            }
            finally
            {
                loading = false;
            }
            foreach (GameObject root in roots.ToArray())
                if (root.activeInHierarchy)
                    Activate(root.transform, true);
        }

        /// <summary>
        /// Runs one frame of 1/targetFrameRate seconds.
        /// </summary>
        public static void Frame()
        {
            // In this stub Time.deltaTime is fixed at one frame of targetFrameRate, or 1/60 s
            // while it is unset (-1); Unity measures the real time since the last frame.
            Time.deltaTime = 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60);
            time += Time.deltaTime;
            frameCount++;
            List<MonoBehaviour> live = roots.ToArray().SelectMany(root => root.transform.GetComponentsInChildren<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour behaviour in live)
                if (!behaviour.started && Runs(behaviour))
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            // Only Start and Update are sent each frame in this stub; Unity also sends LateUpdate
            // and FixedUpdate, which are never called here.
            foreach (MonoBehaviour behaviour in live)
                if (behaviour.started && Runs(behaviour))
                    Call(behaviour, "Update");
            foreach (Invocation invocation in invokes.Where(invocation => invocation.due <= time + 1e-6).ToArray())
                if (invokes.Remove(invocation) && !invocation.owner.destroyed)
                    Call(invocation.owner, invocation.method);
            foreach (Coroutine coroutine in coroutines.ToArray())
                if (coroutine.owner.destroyed || !coroutine.owner.gameObject.activeInHierarchy)
                    coroutines.Remove(coroutine);
                else if (frameCount >= coroutine.frame && time + 1e-6 >= coroutine.resumeAt && !coroutine.MoveNext())
                    coroutines.Remove(coroutine);
            DestroyQueued();
        }

        private static bool Runs(MonoBehaviour behaviour) => behaviour.awoken && behaviour.enabled && !behaviour.destroyed && behaviour.gameObject.activeInHierarchy;

        internal static void Activate(Transform transform, bool active, bool first = true)
        {
            GameObject gameObject = transform.gameObject;
            if (loading || (!first && !gameObject.activeSelf))
                return;
            foreach (Component component in gameObject.components.ToArray())
                if (active)
                    Wake(component);
                else if (component is MonoBehaviour behaviour && behaviour.awoken && behaviour.enabled)
                    Call(behaviour, "OnDisable");
            foreach (Transform child in transform.children.ToArray())
                Activate(child, active, false);
        }

        internal static void Wake(Component component)
        {
            if (loading || !(component is MonoBehaviour behaviour))
                return;
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake");
            }
            if (behaviour.enabled && !behaviour.destroyed)
                Call(behaviour, "OnEnable");
        }

        /// <summary>
        /// Calls a message by name, private too; an exception is logged and the game goes on, as in Unity.
        /// </summary>
        internal static void Call(MonoBehaviour target, string name)
        {
            if (!messages.TryGetValue((target.GetType(), name), out MethodInfo method))
            {
                for (Type type = target.GetType(); method == null && type != typeof(MonoBehaviour); type = type.BaseType)
                    method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                messages[(target.GetType(), name)] = method;
            }
            try
            {
                // A message declared to return IEnumerator, such as a coroutine Start, is only
                // invoked here and its enumerator is dropped, so its body never runs; Unity runs
                // such a Start as a coroutine.
                method?.Invoke(target, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        private static void DestroyQueued()
        {
            while (destroyQueue.Count > 0)
            {
                Object obj = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                if (obj.destroyed)
                    continue;
                if (obj is GameObject gameObject)
                {
                    if (gameObject.activeInHierarchy)
                        Activate(gameObject.transform, false);
                    End(gameObject.transform);
                    if (gameObject.transform.parent is null)
                        roots.Remove(gameObject);
                    else
                        gameObject.transform.parent.children.Remove(gameObject.transform);
                }
                else if (obj is Component component)
                {
                    if (component is MonoBehaviour behaviour && behaviour.awoken)
                    {
                        if (behaviour.enabled && behaviour.gameObject.activeInHierarchy)
                            Call(behaviour, "OnDisable");
                        Call(behaviour, "OnDestroy");
                    }
                    component.destroyed = true;
                    component.gameObject.components.Remove(component);
                }
            }
        }

        private static void End(Transform transform)
        {
            foreach (Transform child in transform.children.ToArray())
                End(child);
            foreach (Component component in transform.gameObject.components.ToArray())
            {
                if (component is MonoBehaviour behaviour && behaviour.awoken)
                    Call(behaviour, "OnDestroy");
                component.destroyed = true;
            }
            transform.gameObject.destroyed = true;
        }

        internal sealed class Invocation
        {
            internal readonly MonoBehaviour owner;
            internal readonly string method;
            internal readonly double due;

            internal Invocation(MonoBehaviour owner, string method, double due)
            {
                this.owner = owner;
                this.method = method;
                this.due = due;
            }
        }
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        private readonly IEnumerator routine;
        internal double resumeAt;
        internal int frame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        /// <summary>
        /// Runs to the next yield; false once the routine has ended.
        /// </summary>
        internal bool MoveNext()
        {
            try
            {
                if (!routine.MoveNext())
                    return false;
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return false;
            }
            frame = Engine.frameCount + 1;
            // In this stub any yielded value other than WaitForSeconds waits one frame, a yielded
            // Coroutine included; Unity waits until that coroutine ends.
            resumeAt = Engine.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0);
            return true;
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }

        public static float time => (float)Engine.time;
    }

    public static class Application
    {
        public static int targetFrameRate = -1;

        /// <summary>
        /// Nothing is fetched here: the address is written to the log.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogException(Exception exception) => Console.WriteLine("Exception: " + exception);
    }
}
