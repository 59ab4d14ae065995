// Stand-in for the Unity engine's player loop, scene loading and trigger physics. Not a Unity API:
// the start (player/) and the tests drive the game through it, one frame of Time.deltaTime at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public bool invoke;
            public double wake;
            public int frame;
        }

        public static List<(string name, Action build)> scenes = new List<(string name, Action build)>();
        public static List<GameObject> objects = new List<GameObject>();
        public static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static List<Routine> routines = new List<Routine>();
        static List<(Collider collider, GameObject trigger)> triggers = new List<(Collider, GameObject)>();
        static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static double now;
        static int frameCount;

        /// <summary>
        /// One frame: Start for new components, the triggers' stay messages, Update, coroutines and
        /// invokes that are due, then LateUpdate.
        /// </summary>
        public static void Frame()
        {
            now += Time.deltaTime;
            frameCount++;
            foreach (MonoBehaviour b in Live().Where(b => !b.started))
            {
                b.started = true;
                if (Send(b, "Start") is IEnumerator routine)
                    b.StartCoroutine(routine);
            }
            foreach (var (collider, trigger) in triggers.ToList())
                SendAll(trigger, "OnTriggerStay", collider);
            foreach (MonoBehaviour b in Live().Where(b => b.started))
                Send(b, "Update");
            foreach (Routine r in routines.ToList())
                if (routines.Contains(r) && r.owner.gameObject.activeInHierarchy && r.frame < frameCount && now + 1e-4 >= r.wake)
                    Step(r);
            foreach (MonoBehaviour b in Live().Where(b => b.started))
                Send(b, "LateUpdate");
            Input.down.Clear();
        }

        static IEnumerable<MonoBehaviour> Live()
        {
            return behaviours.ToList().Where(b => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy);
        }

        internal static void Start(MonoBehaviour owner, IEnumerator steps, bool invoke)
        {
            Routine r = new Routine { owner = owner, steps = steps, invoke = invoke };
            routines.Add(r);
            Step(r);
        }

        static void Step(Routine r)
        {
            r.frame = frameCount;
            bool more;
            try { more = r.steps.MoveNext(); }
            catch (Exception e) { Debug.Log(e); more = false; }
            if (!more || r.owner.destroyed)
                routines.Remove(r);
            else
                r.wake = now + (r.steps.Current is WaitForSeconds w ? w.seconds : 0);
        }

        /// <summary>
        /// Calls a lifecycle or named message, private or public, with as many parameters as given.
        /// An exception is logged, as the engine does, and the frame goes on.
        /// </summary>
        internal static object Send(Component c, string method, params object[] args)
        {
            var key = (c.GetType(), method, args.Length);
            if (!methods.TryGetValue(key, out MethodInfo m))
                methods[key] = m = c.GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                    .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
            try { return m?.Invoke(c, args); }
            catch (TargetInvocationException e) { Debug.Log(e.InnerException); return null; }
        }

        static void SendAll(GameObject go, string method, Collider collider)
        {
            foreach (Component c in go.components.OfType<MonoBehaviour>().ToList())
                Send(c, method, collider);
        }

        internal static void Wake(MonoBehaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            if (b.enabled)
                Send(b, "OnEnable");
        }

        /// <summary>
        /// Sends Awake and OnEnable, or OnDisable, through an object and its active children.
        /// </summary>
        internal static void Activate(GameObject go, bool active)
        {
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (active)
                    Wake(b);
                else if (b.enabled)
                    Send(b, "OnDisable");
            }
            foreach (Transform child in go.transform.children.ToList())
                if (child.gameObject.activeSelf)
                    Activate(child.gameObject, active);
        }

        internal static void Remove(GameObject go)
        {
            go.destroyed = true;
            objects.Remove(go);
            foreach (Component c in go.components)
                c.destroyed = true;
            foreach (Transform child in go.transform.children)
                Remove(child.gameObject);
        }

        /// <summary>
        /// Replaces every object with scene n, built by the code registered for it.
        /// </summary>
        internal static void Load(int n)
        {
            foreach (GameObject go in objects.Where(o => o.transform.parent == null).ToList())
                Object.Destroy(go);
            behaviours.Clear();
            routines.Clear();
            triggers.Clear();
            Application.loadedLevel = n;
            scenes[n].build();
        }

        /// <summary>
        /// The physics' part: a collider enters or leaves a trigger object.
        /// </summary>
        public static void Enter(Collider collider, GameObject trigger)
        {
            triggers.Add((collider, trigger));
            SendAll(trigger, "OnTriggerEnter", collider);
        }

        public static void Exit(Collider collider, GameObject trigger)
        {
            if (triggers.Remove((collider, trigger)))
                SendAll(trigger, "OnTriggerExit", collider);
        }
    }
}
