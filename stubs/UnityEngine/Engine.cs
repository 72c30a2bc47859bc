// Stand-in for the Unity engine's player loop and static services: the frame the host runs, and
// only the statics the scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    // host: builds nothing itself; the host adds objects, then runs frames
    public static class Engine
    {
        internal class Repeat { public MonoBehaviour owner; public string method; public double next; public float rate; }
        class Routine { public MonoBehaviour owner; public IEnumerator body; public double at; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> fresh = new List<Component>();
        internal static readonly List<Object> destroying = new List<Object>();
        internal static readonly List<Repeat> invokes = new List<Repeat>();
        static readonly List<Routine> routines = new List<Routine>();
        internal static double time;

        internal static List<Component> Components()
        {
            List<Component> list = new List<Component>();
            foreach (GameObject o in objects)
                foreach (Component c in o.components)
                    if (c.alive) list.Add(c);
            return list;
        }

        internal static object Call(MonoBehaviour target, string method, params object[] args)
        {
            MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return null;
            try { return m.Invoke(target, m.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
        }

        static void Message(Component c, string method, params object[] args)
        {
            if (c is MonoBehaviour mb && mb.enabled && mb.alive) Call(mb, method, args);
        }

        internal static void Send(GameObject target, string method, object arg)
        {
            foreach (Component c in target.components.ToArray()) Message(c, method, arg);
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator body)
        {
            if (body != null && body.MoveNext())
                routines.Add(new Routine { owner = owner, body = body, at = time + (body.Current is WaitForSeconds w ? w.seconds : 0) });
        }

        // host: one frame of Time.deltaTime
        public static void Frame()
        {
            // Each frame is a fixed 0.02 seconds, and FixedUpdate runs exactly once per frame. In
            // Unity, frame time varies and FixedUpdate may run zero or several times in one frame.
            time += 0.02;
            List<Component> added = new List<Component>(fresh);
            fresh.Clear();
            foreach (Component c in added) Message(c, "Awake");
            foreach (Component c in added) Message(c, "Start");
            foreach (Component c in Components()) Message(c, "FixedUpdate");
            Physics.Step();
            foreach (Component c in Components()) Message(c, "Update");
            foreach (Routine r in routines.ToArray())
                if (r.at <= time + 1e-6 && routines.Remove(r) && r.owner.alive) Resume(r.owner, r.body);
            foreach (Repeat r in invokes.ToArray())
                while (r.owner.alive && r.next <= time + 1e-6) { r.next += r.rate; Call(r.owner, r.method); }
            foreach (Object o in destroying)
            {
                o.destroyed = true;
                if (o is Component c) c.gameObject.components.Remove(c);
                if (o is GameObject g) objects.Remove(g);
            }
            destroying.Clear();
            Input.touches.Clear();
            if (Application.pending != null)
            {
                Clear();
                Application.loadedLevelName = Application.pending;
                Application.pending = null;
            }
        }

        // host: empties the scene, as a level load does
        public static void Clear()
        {
            foreach (GameObject o in objects) o.destroyed = true;
            objects.Clear();
            fresh.Clear();
            invokes.Clear();
            routines.Clear();
        }
    }

    public static class Time
    {
        public static float deltaTime { get { return 0.02f; } }
    }

    public static class Random
    {
        static readonly System.Random rng = new System.Random();
        public static int Range(int min, int max) { return rng.Next(min, max); }
        public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
        public static float value { get { return (float)rng.NextDouble(); } }
        public static Vector3 onUnitSphere
        {
            get
            {
                Vector3 v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                return v.sqrMagnitude > 1e-4f ? v.normalized : Vector3.forward;
            }
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine(message); }
        /// <summary>
        /// Both draw calls do nothing here, unlike Unity, which draws the line in the scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 800 by 480 here, unlike Unity, which reports the real screen or
        /// window size.
        /// </summary>
        public static int width { get { return 800; } }
        public static int height { get { return 480; } }
    }

    public static class Application
    {
        internal static string pending;
        // host: the level the last load brought in
        public static string loadedLevelName;
        public static void LoadLevel(string name) { pending = name; }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory for this run and only ints are kept, unlike Unity, which
        /// saves PlayerPrefs between runs.
        /// </summary>
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key) { return ints.GetValueOrDefault(key); }
        public static void SetInt(string key, int value) { ints[key] = value; }
        public static void DeleteAll() { ints.Clear(); }
    }

    public enum TouchPhase { Began }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public static class Input
    {
        internal static readonly List<Touch> touches = new List<Touch>();
        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        // host: a touch that begins in the next frame
        public static void Press(Vector2 position) { touches.Add(new Touch { phase = TouchPhase.Began, position = position }); }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
