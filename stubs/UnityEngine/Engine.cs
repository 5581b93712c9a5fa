// Stand-in for the Unity engine: the frame loop, coroutines and scene loading, plus the host-side calls
// the player makes (build a scene by name, run frames). Plain code, written from what the scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly List<GameObject> Objects = new List<GameObject>();
        public static Action<string> Builder;
        public static string Scene;
        internal static string next;
        internal static int frames;
        static readonly List<(MonoBehaviour owner, IEnumerator steps)> routines = new List<(MonoBehaviour, IEnumerator)>();

        public static void Load(string name)
        {
            foreach (var g in Objects) g.destroyed = true;
            Objects.Clear();
            routines.Clear();
            next = null;
            Scene = name;
            Builder(name);
            Wake();
        }

        // Takes an object and its children out of the scene: a prefab, kept as an asset is, or a destroyed object.
        public static void Prefab(GameObject g)
        {
            Objects.Remove(g);
            foreach (Transform k in g.transform) Prefab(k.gameObject);
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / 0.02); i++) Frame();
        }

        public static void Frame()
        {
            frames++;
            Wake();
            // Each frame lasts a fixed 0.02 seconds scaled by timeScale, so Run(1) steps 50
            // frames. Unity instead measures deltaTime from the real time between frames.
            Time.deltaTime = 0.02f * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (var c in Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).ToList())
                if (!c.dead && c is Behaviour b && b.enabled) b.Tick();
            foreach (var r in routines.ToList())
                if (r.owner.dead) routines.Remove(r);
                else if (!(r.steps.Current is YieldInstruction y && y.keepWaiting)) Step(r);
            if (next != null) Load(next);
        }

        // Awake, then Start, once for each component of the active objects.
        static void Wake()
        {
            var live = Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
            foreach (var m in live.Where(m => !m.awoken)) { m.awoken = true; Call(m, "Awake"); }
            foreach (var m in live.Where(m => m.enabled && !m.started)) { m.started = true; Call(m, "Start"); }
        }

        internal static void Start(MonoBehaviour owner, IEnumerator steps)
        {
            routines.Add((owner, steps));
            Step((owner, steps));
        }

        static void Step((MonoBehaviour owner, IEnumerator steps) r)
        {
            try { if (r.steps.MoveNext()) return; }
            catch (Exception e) { Report(e); }
            routines.Remove(r);
        }

        internal static void Call(object o, string method)
        {
            try { o.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(o, null); }
            catch (TargetInvocationException e) { Report(e.InnerException); }
        }

        // As Unity's console does: the error is printed and the game goes on.
        public static void Report(Exception e)
        {
            Console.WriteLine(e.GetType().Name + ": " + e.Message);
        }
    }

    public static class Time
    {
        public static float time, deltaTime, timeScale = 1;
    }

    public static class Screen
    {
        /// <summary>
        /// These are plain fields that the player sets from its arguments. In Unity, Screen.width
        /// and Screen.height are read-only and report the real window size.
        /// </summary>
        public static int width = 1080, height = 1920;
    }

    public static class Application
    {
        /// <summary>
        /// This is always 1.0 here, whereas Unity returns the version set in the project's Player
        /// Settings.
        /// </summary>
        public static string version => "1.0";
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class YieldInstruction
    {
        internal virtual bool keepWaiting => false;
    }

    public class WaitForSeconds : YieldInstruction
    {
        readonly float until;
        public WaitForSeconds(float seconds) => until = Time.time + seconds;
        internal override bool keepWaiting => Time.time < until;
    }

    public class AsyncOperation : YieldInstruction
    {
    }

    public class SerializeField : Attribute
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string name) => Engine.next = name;
    }
}
