/*
 * Stand-in for the Unity engine's player loop (no renderer, no physics engine). The host registers
 * the scenes in build order and runs frames of 0.02 s of game time; each frame runs Start, Update,
 * coroutines, due Invokes, the physics step, then destroys and a pending scene load, as in Unity.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        private class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public int frame;
            public float wake;
        }

        private static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<Routine> routines = new List<Routine>();
        private static readonly List<(MonoBehaviour owner, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        private static readonly List<GameObject> doomed = new List<GameObject>();
        internal static readonly List<Rigidbody> pushed = new List<Rigidbody>();
        private static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        private static int pendingScene = -1;
        private static bool building;
        internal static int activeScene;
        internal static int frame;
        internal static bool quitRequested;

        /// <summary>The key that the host released for this frame.</summary>
        public static KeyCode? keyUp;
        public static bool HasQuit { get; private set; }

        public static void AddScene(string name, Action build)
        {
            scenes.Add((name, build));
        }

        /// <summary>Loads scene 0, as the player does when it starts.</summary>
        public static void Start()
        {
            Build(0);
        }

        public static void Frame()
        {
            frame++;
            foreach (var b in Live<Behaviour>().Where(b => b.notified && !b.started).ToList())
            {
                if (b.notified)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            foreach (var b in Live<Behaviour>().Where(b => b.started).ToList())
            {
                if (b.notified)
                    Call(b, "Update");
            }
            foreach (var r in routines.ToList())
            {
                if (routines.Contains(r) && frame > r.frame && Time.time + 0.001f >= r.wake)
                    Step(r);
            }
            foreach (var call in invokes.Where(i => Time.time + 0.001f >= i.time).ToList())
            {
                invokes.Remove(call);
                if (call.owner != null)
                    Call(call.owner, call.method);
            }
            // Here the collision step runs after Update, coroutines and Invokes, and FixedUpdate
            // and LateUpdate are never called. Unity runs FixedUpdate, physics and collision
            // messages before Update.
            Physics();
            foreach (var go in doomed.ToList())
                Kill(go);
            doomed.Clear();
            if (pendingScene >= 0)
            {
                foreach (var go in objects.Where(o => !o.transform.root.gameObject.kept).ToList())
                    Kill(go);
                int scene = pendingScene;
                pendingScene = -1;
                Build(scene);
            }
            if (quitRequested && !HasQuit)
            {
                HasQuit = true;
                foreach (var b in Live<MonoBehaviour>().ToList())
                    Call(b, "OnApplicationQuit");
                Console.WriteLine("quit");
            }
        }

        /// <summary>Runs an action of the host's as the engine runs a script: an exception is logged.</summary>
        public static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
        }

        internal static IEnumerable<T> Live<T>()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>();
        }

        internal static void Load(int index)
        {
            pendingScene = index;
        }

        internal static int SceneIndex(string name)
        {
            return scenes.FindIndex(s => s.name == name);
        }

        private static void Build(int index)
        {
            activeScene = index;
            Console.WriteLine("scene: " + scenes[index].name);
            int first = objects.Count;
            building = true;
            scenes[index].build();
            building = false;
            foreach (var go in objects.Skip(first).ToList())
            {
                if (go.activeInHierarchy)
                    Wake(go);
            }
        }

        /// <summary>Awake and OnEnable of each script on an active object, one script after the other.</summary>
        private static void Wake(GameObject go)
        {
            foreach (var b in go.components.OfType<Behaviour>().ToList())
            {
                if (!go.activeInHierarchy)
                    return;
                if (!b.awoken)
                {
                    b.awoken = true;
                    Call(b, "Awake");
                }
                if (b.enabled && !b.notified && go.activeInHierarchy)
                {
                    b.notified = true;
                    Call(b, "OnEnable");
                }
            }
        }

        internal static void Added(Component c)
        {
            if (!building && c.gameObject.activeInHierarchy)
                Wake(c.gameObject);
        }

        internal static void Activate(GameObject go, bool active)
        {
            if (building)
                return;
            if (active)
                Wake(go);
            else
            {
                routines.RemoveAll(r => (object)r.owner.gameObject == go);
                foreach (var b in go.components.OfType<Behaviour>().Where(b => b.notified).ToList())
                    Notify(b, false);
            }
            foreach (var child in go.transform.children.ToList())
            {
                if (child.gameObject.activeSelf && go.activeInHierarchy == active)
                    Activate(child.gameObject, active);
            }
        }

        internal static void Notify(Behaviour b, bool enabled)
        {
            b.notified = enabled;
            Call(b, enabled ? "OnEnable" : "OnDisable");
        }

        internal static void Destroy(Object o)
        {
            // Only GameObjects are destroyed here. Destroy on a component does nothing, unlike
            // Unity, which removes the component at the end of the frame.
            if (o is GameObject go)
                doomed.Add(go);
        }

        internal static void Kill(GameObject go)
        {
            if (go.destroyed)
                return;
            bool active = go.activeInHierarchy;
            go.active = false;
            if (active)
                Activate(go, false);
            foreach (var child in go.transform.children.ToList())
                Kill(child.gameObject);
            foreach (var b in go.components.OfType<Behaviour>().Where(b => b.awoken).ToList())
                Call(b, "OnDestroy");
            go.destroyed = true;
            go.components.ForEach(c => c.destroyed = true);
            go.transform.parent = null;
            objects.Remove(go);
        }

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator steps)
        {
            var r = new Routine { owner = owner, steps = steps };
            routines.Add(r);
            Step(r);
        }

        internal static void StopRoutines(MonoBehaviour owner)
        {
            routines.RemoveAll(r => r.owner == (object)owner);
        }

        internal static void Invoke(MonoBehaviour owner, string method, float time)
        {
            invokes.Add((owner, method, Time.time + time));
        }

        /// <summary>Runs a coroutine to its next yield: null and WaitForFixedUpdate resume next frame.</summary>
        private static void Step(Routine r)
        {
            bool more = false;
            try
            {
                more = r.steps.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
            if (!more)
            {
                routines.Remove(r);
                return;
            }
            r.frame = frame;
            r.wake = r.steps.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0f;
        }

        /// <summary>
        /// A pushed body strikes the first collider of the scene outside it: every active collider
        /// under the body gets OnCollisionEnter.
        /// </summary>
        private static void Physics()
        {
            var bodies = pushed.Distinct().ToList();
            pushed.Clear();
            foreach (var body in bodies.Where(b => b.gameObject.activeInHierarchy))
            {
                // Nothing here uses geometry or distance. Unlike Unity, which computes contacts
                // and messages both objects, only the scripts on the body's own colliders receive
                // the collision, never the collider that was struck.
                var other = Live<Collider>().FirstOrDefault(c => !Under(c.transform, body.transform));
                if (other == null)
                    continue;
                foreach (var part in body.GetComponentsInChildren<Collider>())
                {
                    foreach (var script in part.gameObject.components.OfType<MonoBehaviour>().ToList())
                        Call(script, "OnCollisionEnter", new Collision { gameObject = other.gameObject });
                }
            }
        }

        private static bool Under(Transform t, Transform root)
        {
            return (object)t == root || (t.parent is not null && Under(t.parent, root));
        }

        /// <summary>Calls a script's method by name at any access level, as the engine's messages do.</summary>
        internal static void Call(object target, string method, params object[] args)
        {
            var key = (target.GetType(), method, args.Length);
            if (!methods.TryGetValue(key, out var m))
            {
                for (var type = key.Item1; type != null && m == null; type = type.BaseType)
                {
                    m = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
                }
                methods[key] = m;
            }
            try
            {
                m?.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }
    }
}
