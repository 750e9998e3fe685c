// Stand-in for Unity: the host's part. It runs frames of FrameTime (0.02 s unless set) with a
// physics step for each 0.02 s they pass, builds the scene registered for a build index, holds
// the keys and the mouse that the player gives, and starts afresh.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Each Frame advances time by FrameTime times timeScale, runs Start once per component, then
    /// FixedUpdate and a physics step per 0.02 s elapsed, then Update, coroutines, due destroys and
    /// any pending load; Load and Reset first wipe all objects.
    /// </summary>
    public static class Host
    {
        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        internal static readonly Dictionary<Object, double> destroys = new Dictionary<Object, double>();
        internal static int frame;
        internal static int? pending;
        const float FixedStep = 0.02f;
        static double fixedDue;

        public static float FrameTime { get; set; } = 0.02f;

        public static int Scene { get; private set; } = -1;
        public static IEnumerable<GameObject> Objects => GameObject.all.Where(g => g.activeSelf);

        public static void Register(int buildIndex, Action build) => scenes[buildIndex] = build;

        public static void Hold(params KeyCode[] keys) => Input.held = new HashSet<KeyCode>(keys);

        public static void Mouse(float x, float y) => Input.mousePosition = new Vector3(x, y);

        public static void Reset()
        {
            Clear();
            Time.now = 0;
            Time.timeScale = 1;
            Input.held.Clear();
            Input.last.Clear();
            pending = null;
            Scene = -1;
            FrameTime = 0.02f;
            fixedDue = 0;
        }

        public static void Load(int buildIndex)
        {
            Clear();
            Scene = buildIndex;
            scenes[buildIndex]();
        }

        // Start where due, FixedUpdate and the physics step as often as due, Update, coroutines,
        // destroys, a load.
        public static void Frame()
        {
            frame++;
            float delta = FrameTime * Time.timeScale;
            Time.deltaTime = delta;
            Time.now += delta;
            Each("Start");
            for (fixedDue += delta; fixedDue > FixedStep - 1e-5; fixedDue -= FixedStep)
            {
                Time.deltaTime = FixedStep;
                Each("FixedUpdate");
                Physics2D.Step();
            }
            Time.deltaTime = delta;
            Each("Update");
            Coroutine.Resume();
            foreach (KeyValuePair<Object, double> due in destroys.Where(d => d.Value <= Time.now + 1e-4).ToList())
            {
                destroys.Remove(due.Key);
                due.Key.Remove();
            }
            Input.last = new HashSet<KeyCode>(Input.held);
            if (pending is int next)
            {
                pending = null;
                Load(next);
            }
        }

        static void Each(string message)
        {
            foreach (GameObject g in GameObject.all.ToList())
            {
                foreach (Component c in g.components.ToList())
                {
                    if (g.activeSelf && !c.destroyed && c.On && c.started != (message == "Start"))
                    {
                        c.started = true;
                        c.Send(message);
                    }
                }
            }
        }

        /// <summary>
        /// This stub only flags objects and components as destroyed and sends them no message,
        /// whereas Unity sends OnDestroy when a scene unloads.
        /// </summary>
        static void Clear()
        {
            foreach (GameObject g in GameObject.all)
            {
                g.destroyed = true;
                g.components.ForEach(c => c.destroyed = true);
            }
            GameObject.all.Clear();
            Coroutine.running.Clear();
            Physics2D.touching.Clear();
            destroys.Clear();
        }
    }
}
