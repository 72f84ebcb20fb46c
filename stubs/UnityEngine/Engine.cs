// Stand-in for the Unity engine (the engine itself is not rebuilt): the frame loop the host runs,
// time, joysticks, logging and coroutine waits.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>What the host calls: Frame once a frame, Clear before it builds a scene.</summary>
    public static class Engine
    {
        /// <summary>The scene index asked for by SceneManager.LoadScene, which ends the scene.</summary>
        public static int? loadedScene;
        internal const BindingFlags members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static double time;
        internal static int frameCount;
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public static void Clear()
        {
            foreach (var o in objects.ToList()) Object.Destroy(o);
            loadedScene = null;
        }

        /// <summary>
        /// Wakes new scripts, sends trigger messages, updates the scripts, resumes coroutines, enters
        /// animator states and shows newly visible objects, in that order.
        /// </summary>
        public static void Frame()
        {
            frameCount++;
            time += Time.deltaTime;
            List<MonoBehaviour> fresh;
            // Objects made by an Awake wake in the same frame.
            while ((fresh = Scripts().Where(s => !s.awake).ToList()).Count > 0)
                foreach (var script in fresh)
                {
                    script.awake = true;
                    Call(script, "Awake");
                    Call(script, "OnEnable");
                }
            foreach (var script in Scripts().Where(s => !s.started))
            {
                script.started = true;
                Call(script, "Start");
            }
            Physics();
            foreach (var script in Scripts().Where(s => s.started)) Call(script, "Update");
            foreach (var script in Scripts())
                foreach (var routine in script.routines.ToList())
                    // A routine stopped, or its object deactivated, earlier in this loop is no longer listed.
                    if (script.routines.Contains(routine) && routine.frame != frameCount && time >= routine.resumeAt - 1e-4)
                        script.Resume(routine);
            foreach (var animator in Components<Animator>()) animator.Enter();
            foreach (var o in Active().Where(o => !o.visible))
            {
                o.visible = true;
                Send(o, "OnBecameVisible");
            }
        }

        /// <summary>Colliders overlap as spheres; OnTriggerEnter goes to both on the first frame they do.</summary>
        static void Physics()
        {
            var colliders = Components<Collider>();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (Vector3.Distance(a.transform.position, b.transform.position) >= a.radius + b.radius) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    Send(a.gameObject, "OnTriggerEnter", b);
                    Send(b.gameObject, "OnTriggerEnter", a);
                }
            touching = now;
        }

        internal static List<GameObject> Active() => objects.Where(o => o.activeInHierarchy).ToList();

        internal static List<T> Components<T>() => Active().SelectMany(o => o.components.OfType<T>()).ToList();
        static List<MonoBehaviour> Scripts() => Components<MonoBehaviour>().FindAll(s => s.enabled);

        static void Send(GameObject o, string message, params object[] args)
        {
            foreach (var script in o.components.OfType<MonoBehaviour>().ToList()) Call(script, message, args);
        }

        /// <summary>Sends a message to a script of an active object; an exception is printed and the frame goes on.</summary>
        internal static void Call(MonoBehaviour script, string message, params object[] args)
        {
            var method = script.GetType().GetMethod(message, members);
            if (method == null || !script.gameObject.activeInHierarchy) return;
            try { method.Invoke(script, method.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { Report(script, e.InnerException); }
        }

        internal static void Report(MonoBehaviour script, Exception e) =>
            Console.WriteLine($"{e.GetType().Name} in {script.GetType().Name}: {e.Message}");

        internal static void Show(Component component, string what) =>
            Console.WriteLine($"{what} at {component.transform.position}");
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Input
    {
        /// <summary>The connected joysticks, set by the host.</summary>
        public static string[] joystickNames = new string[0];
        public static string[] GetJoystickNames() => joystickNames;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }
}
