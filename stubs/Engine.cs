// Stand-in for Unity's player loop, which the host drives: the scenes in build order, frames, the
// messages by name, Invoke and coroutines on scaled time, and scene loads at the end of a frame.
// Not a Unity API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public double due;
            public float repeat;
        }

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double until;
            public int frame;
            public AsyncOperation operation;
        }

        /// <summary>The scenes in build order: each builder makes the objects as the scene file would.</summary>
        public static readonly List<(string name, Action build)> scenes = new List<(string name, Action build)>();
        public static bool quit;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static double time;
        internal static int pending = -1;
        internal static AsyncOperation pendingOperation;
        static int frame;
        static bool holding;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static IEnumerable<GameObject> Objects => objects;

        internal static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo method))
                methods[(type, name)] = method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return method;
        }

        /// <summary>Sends Awake, OnEnable and OnDisable to the object and its children as their state changed.</summary>
        internal static void Sync(GameObject go)
        {
            if (holding)
                return;
            foreach (MonoBehaviour behaviour in go.GetComponents<MonoBehaviour>())
                behaviour.Sync();
            foreach (Transform child in go.transform.children.ToList())
                Sync(child.gameObject);
        }

        internal static void Step(Routine routine)
        {
            if (!routine.body.MoveNext())
            {
                routines.Remove(routine);
                return;
            }
            object yielded = routine.body.Current;
            routine.until = yielded is WaitForSeconds wait ? time + wait.seconds : 0;
            routine.operation = yielded as AsyncOperation;
            routine.frame = frame;
        }

        /// <summary>Runs one frame of dt seconds; true when a scene was loaded at its end.</summary>
        public static bool Frame(float dt)
        {
            frame++;
            Time.deltaTime = dt * Time.timeScale;
            time += Time.deltaTime;
            List<MonoBehaviour> live = objects.ToList().SelectMany(o => o.GetComponents<MonoBehaviour>()).Where(b => b.live).ToList();
            foreach (MonoBehaviour behaviour in live)
            {
                if (behaviour.live && !behaviour.started)
                {
                    behaviour.started = true;
                    if (behaviour.Send("Start") is IEnumerator routine)
                        behaviour.StartCoroutine(routine);
                }
            }
            foreach (MonoBehaviour behaviour in live)
            {
                if (behaviour.live)
                    behaviour.Send("Update");
            }
            for (Invocation next; (next = invokes.Where(i => i.due <= time).OrderBy(i => i.due).FirstOrDefault()) != null;)
            {
                if (next.repeat < 0)
                    invokes.Remove(next);
                else
                    next.due += next.repeat;
                next.owner.Send(next.method);
            }
            foreach (Routine routine in routines.ToList())
            {
                if (routines.Contains(routine) && routine.frame < frame && time >= routine.until && (routine.operation == null || routine.operation.isDone))
                    Step(routine);
            }
            foreach (MonoBehaviour behaviour in live)
            {
                if (behaviour.live)
                    behaviour.Send("LateUpdate");
            }
            if (pending < 0)
                return false;
            Load();
            return true;
        }

        /// <summary>
        /// Destroys all objects not kept by DontDestroyOnLoad, builds the scene with its messages held
        /// back, then sends Awake and OnEnable in creation order.
        /// </summary>
        static void Load()
        {
            int index = pending;
            pending = -1;
            foreach (GameObject go in objects.Where(o => o.transform.parent == null && !o.keep).ToList())
                go.Destroy();
            Application.loadedLevel = index;
            Console.WriteLine("Scene " + index + ": " + scenes[index].name);
            holding = true;
            scenes[index].build();
            holding = false;
            foreach (GameObject go in objects.ToList())
            {
                foreach (MonoBehaviour behaviour in go.GetComponents<MonoBehaviour>())
                    behaviour.Sync();
            }
            if (pendingOperation != null)
                pendingOperation.isDone = true;
            pendingOperation = null;
        }

        /// <summary>Ends every object, kept ones too, and all timers: the state of a new start.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.Where(o => o.transform.parent == null).ToList())
                go.Destroy();
            invokes.Clear();
            routines.Clear();
            time = 0;
            Time.timeScale = 1;
            pending = -1;
            pendingOperation = null;
            quit = false;
        }
    }
}
