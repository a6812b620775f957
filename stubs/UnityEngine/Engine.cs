// A stand-in for the Unity engine: the frame loop, time, keys and the log. Engine, Input.Press and
// the frame loop are stand-in only: the host calls them where Unity's player would run.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Stand-in only: runs one frame as Unity does.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(GameObject target, float due)> destroys = new List<(GameObject, float)>();
        internal static float clock;
        internal static bool running;
        static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>
        /// Start on what is new, Update on everything, then triggers, animation events, destroys
        /// and a scene load.
        /// </summary>
        public static void RunFrame(float deltaTime)
        {
            running = true;

            try
            {
                Frame(deltaTime);
            }
            finally
            {
                running = false;
            }

            SceneManager.LoadPending();
        }

        static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            clock += deltaTime;
            Input.NextFrame();

            // This loop sends Start and Update only. Unity also calls FixedUpdate and LateUpdate
            // each frame, which no step here does.
            List<MonoBehaviour> behaviours = Active<MonoBehaviour>();

            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (Running(behaviour) && started.Add(behaviour))
                {
                    Send(behaviour, "Start");
                }
            }

            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (Running(behaviour) && started.Contains(behaviour))
                {
                    Send(behaviour, "Update");
                }
            }

            Triggers();

            foreach (Animator animator in Active<Animator>())
            {
                string function = animator.enabled ? animator.Play(deltaTime) : null;

                if (function != null)
                {
                    SendAll(animator.gameObject, function);
                }
            }

            foreach ((GameObject target, float due) in destroys.ToArray())
            {
                if (due <= clock)
                {
                    destroys.Remove((target, due));
                    target.transform.Attach(null);
                    Remove(target);
                }
            }

            objects.RemoveAll(o => o.destroyed);
        }

        /// <summary>
        /// Forgets every object, as a scene load does.
        /// </summary>
        internal static void Clear()
        {
            objects.Clear();
            destroys.Clear();
            started.Clear();
            touching.Clear();
        }

        internal static List<T> Active<T>()
        {
            List<T> found = new List<T>();

            foreach (GameObject obj in objects)
            {
                if (obj.activeInHierarchy)
                {
                    foreach (Component component in obj.components)
                    {
                        if (component is T match)
                        {
                            found.Add(match);
                        }
                    }
                }
            }

            return found;
        }

        static bool Running(MonoBehaviour behaviour)
        {
            return behaviour.enabled && behaviour.gameObject.activeInHierarchy;
        }

        static void Remove(GameObject target)
        {
            target.destroyed = true;

            foreach (Transform child in target.transform.children)
            {
                Remove(child.gameObject);
            }
        }

        /// <summary>
        /// OnTriggerEnter on the first frame that a trigger overlaps another collider, then
        /// OnTriggerStay, to the scripts of both objects.
        /// </summary>
        static void Triggers()
        {
            List<Collider> colliders = Active<Collider>();
            Bounds[] bounds = colliders.ConvertAll(c => c.bounds).ToArray();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();

            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i];
                    Collider b = colliders[j];

                    // In this stub overlap is a test of axis-aligned bounds rather than the
                    // colliders' real shapes as in Unity. Also, no OnTriggerExit is sent when a
                    // pair separates, whereas Unity sends one.
                    if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && bounds[i].Intersects(bounds[j]))
                    {
                        string message = touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter";

                        now.Add((a, b));
                        SendAll(a.gameObject, message, b);
                        SendAll(b.gameObject, message, a);
                    }
                }
            }

            touching = now;
        }

        static void SendAll(GameObject target, string name, params object[] args)
        {
            foreach (Component component in target.components.ToArray())
            {
                if (component is MonoBehaviour behaviour)
                {
                    Send(behaviour, name, args);
                }
            }
        }

        /// <summary>
        /// Calls the script's method of that name, public or not, as Unity's messages do.
        /// </summary>
        static void Send(MonoBehaviour target, string name, params object[] args)
        {
            if (!methods.TryGetValue((target.GetType(), name), out MethodInfo method))
            {
                for (Type type = target.GetType(); method == null && type != typeof(MonoBehaviour); type = type.BaseType)
                {
                    foreach (MethodInfo candidate in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (candidate.Name == name && candidate.GetParameters().Length == args.Length)
                        {
                            method = candidate;
                        }
                    }
                }

                methods[(target.GetType(), name)] = method;
            }

            method?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode
    {
        /// <summary>
        /// Only two keys exist here, valued 0 and 1. Unity's KeyCode has many more, with Space at
        /// 32 and E at 101.
        /// </summary>
        Space,
        E
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        /// <summary>
        /// True during the one frame after the key was pressed.
        /// </summary>
        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }

        /// <summary>
        /// Stand-in only: the host presses a key for the next frame.
        /// </summary>
        public static void Press(KeyCode key)
        {
            pressed.Add(key);
        }

        internal static void NextFrame()
        {
            down.Clear();
            down.UnionWith(pressed);
            pressed.Clear();
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            // This writes to standard output, where Unity writes to its console and log file.
            Console.WriteLine(message);
        }
    }
}
