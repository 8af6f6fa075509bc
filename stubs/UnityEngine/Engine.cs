// A plain stand-in for the Unity engine, not Unity itself: the player loop, scene loading, input,
// prefs and the camera, with the few hooks that host/ drives. No physics and no renderer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The host's hooks: run steps, register a prefab, set scene 0's builder, set the pointer and
    /// deliver a collision.
    /// </summary>
    public static class Engine
    {
        public const float StepTime = 0.02f;
        public static Action SceneBuilder;
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static bool loadPending;
        internal static int steps;
        static readonly List<Timer> timers = new List<Timer>();

        /// <summary>
        /// A prefab is no scene object: it gets no messages and FindObjectOfType does not see it.
        /// </summary>
        public static void RegisterPrefab(string name, GameObject prefab)
        {
            foreach (GameObject g in GameObject.Tree(prefab))
                scene.Remove(g);
            prefabs[name] = prefab;
        }

        public static void SetPointer(Vector3 position, bool pressed)
        {
            Input.down = pressed && !Input.held;
            Input.up = !pressed && Input.held;
            Input.held = pressed;
            Input.mousePosition = position;
        }

        /// <summary>
        /// Sends OnCollisionEnter2D to both objects, each told of the other.
        /// </summary>
        public static void Collide(GameObject a, GameObject b, Vector2 point)
        {
            foreach (MonoBehaviour m in a.GetComponents<MonoBehaviour>())
                Call(m, "OnCollisionEnter2D", new Collision2D(b, point));
            foreach (MonoBehaviour m in b.GetComponents<MonoBehaviour>())
                Call(m, "OnCollisionEnter2D", new Collision2D(a, point));
        }

        public static void Run(float seconds)
        {
            for (int n = Math.Max(1, (int)Math.Round(seconds / StepTime)); n > 0; n--)
                Step();
        }

        static void Step()
        {
            Each("FixedUpdate");
            Each("Update");
            foreach (Timer t in timers.Where(t => t.at <= Time.time + 0.001f).ToArray())
                if (timers.Contains(t))
                    t.Fire();
            Flush();
            Input.down = Input.up = false;
            steps++;
        }

        /// <summary>
        /// Start before a behaviour's first step, then the message.
        /// </summary>
        static void Each(string message)
        {
            foreach (MonoBehaviour b in FindLive())
            {
                if (!b.started)
                {
                    b.started = true;
                    Call(b, "Start");
                }
                Call(b, message);
            }
        }

        static MonoBehaviour[] FindLive()
        {
            return Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.awoken && b.enabled).ToArray();
        }

        /// <summary>
        /// Destroys what was doomed in the step, then loads scene 0 when it was asked for.
        /// </summary>
        static void Flush()
        {
            while (doomed.Count > 0)
            {
                Object o = doomed[0];
                doomed.RemoveAt(0);
                if (o is GameObject g)
                {
                    g.transform.parent = null;
                    foreach (GameObject d in GameObject.Tree(g))
                    {
                        scene.Remove(d);
                        d.components.ForEach(c => c.destroyed = true);
                        d.destroyed = true;
                    }
                }
                else if (o is Component c)
                {
                    c.gameObject.components.Remove(c);
                    c.destroyed = true;
                }
            }
            timers.RemoveAll(t => t.owner.destroyed);
            if (loadPending)
            {
                loadPending = false;
                doomed.AddRange(scene.Where(g => g.transform.parent == null && !g.kept));
                Flush();
                SceneBuilder();
                Awaken(scene, false);
                Flush();
            }
        }

        /// <summary>
        /// Awake, the first time, and OnEnable for the active behaviours among objects; again
        /// tells whether those already awake get OnEnable too.
        /// </summary>
        internal static void Awaken(IEnumerable<GameObject> objects, bool again)
        {
            foreach (GameObject g in objects.Where(g => g.activeInHierarchy).ToArray())
                foreach (MonoBehaviour b in g.GetComponents<MonoBehaviour>())
                {
                    bool fresh = !b.awoken;
                    b.awoken = true;
                    if (fresh)
                        Call(b, "Awake");
                    if ((fresh || again) && b.enabled)
                        Call(b, "OnEnable");
                }
        }

        /// <summary>
        /// Calls a message by name, public or private; like Unity, a script's exception is logged
        /// and the game goes on.
        /// </summary>
        internal static void Call(MonoBehaviour b, string name, params object[] args)
        {
            MethodInfo m = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                m?.Invoke(b, m.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
        }

        internal static void Schedule(Timer t)
        {
            timers.Add(t);
            if (t.routine != null)
                t.Fire();
        }

        /// <summary>
        /// An Invoke, an InvokeRepeating or a coroutine; they stop when their object is destroyed,
        /// and a coroutine also when its object is made inactive.
        /// </summary>
        internal class Timer
        {
            internal readonly MonoBehaviour owner;
            internal readonly IEnumerator routine;
            internal float at;
            readonly float repeat;
            readonly string method;

            internal Timer(MonoBehaviour owner, float delay, float repeat, string method)
            {
                this.owner = owner;
                at = Time.time + delay;
                this.repeat = repeat;
                this.method = method;
            }

            internal Timer(MonoBehaviour owner, IEnumerator routine)
            {
                this.owner = owner;
                this.routine = routine;
            }

            internal void Fire()
            {
                if (routine == null)
                    Call(owner, method);
                else if (owner.gameObject.activeInHierarchy && routine.MoveNext())
                {
                    at = Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? StepTime);
                    return;
                }
                if (routine == null && repeat > 0)
                    at += repeat;
                else
                    timers.Remove(this);
            }
        }
    }

    public static class Input
    {
        internal static bool down, held, up;

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
    }

    public static class Screen
    {
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main { get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.gameObject.tag == "MainCamera"); } }

        /// <summary>
        /// For an orthographic camera at its position, looking along z.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            float aspect = (float)Screen.width / Screen.height;
            return new Vector3(c.x + (position.x / Screen.width * 2 - 1) * orthographicSize * aspect,
                c.y + (position.y / Screen.height * 2 - 1) * orthographicSize, c.z + position.z);
        }
    }

    /// <summary>
    /// Kept in memory while the program runs.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return ints.TryGetValue(key, out int value) ? value : defaultValue; }
        public static void SetInt(string key, int value) { ints[key] = value; }
        public static bool HasKey(string key) { return ints.ContainsKey(key); }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// At the end of the step, every object that DontDestroyOnLoad does not keep goes, and
        /// the host's builder makes scene 0 again.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) { Engine.loadPending = true; }
    }
}
