// Stand-in for the Unity engine: its frame loop, clock, keys, log, quit and resources, written from
// the calls of the scripts in src/. Not Unity's code; Engine is the host's (example/ and tests/).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>(host) The scene and its frames.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<(MonoBehaviour target, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public static IReadOnlyList<GameObject> Objects => scene;

        /// <summary>A template kept out of the scene: never found, never run; its clones are live.</summary>
        public static GameObject Prefab(string name)
        {
            var prefab = new GameObject(name);
            scene.Remove(prefab);
            return prefab;
        }

        /// <summary>Presses the key for the next frame.</summary>
        public static void Press(KeyCode key)
        {
            keys.Add(key);
        }

        public static void Clear()
        {
            scene.Clear();
            invokes.Clear();
            keys.Clear();
            touching.Clear();
            Time.now = 0;
        }

        public static void Frame(float deltaTime)
        {
            Time.now += deltaTime;
            Time.deltaTime = deltaTime;
            foreach (var behaviour in Behaviours().Where(b => !b.started))
            {
                behaviour.started = true;
                // Only Start and Update are called by this loop; unlike Unity, no Awake or
                // OnEnable runs before Start.
                Call(behaviour, "Start");
            }
            Physics();
            foreach (var behaviour in Behaviours().Where(b => b.started))
            {
                Call(behaviour, "Update");
            }
            while (invokes.Count > 0)
            {
                var next = invokes.MinBy(pending => pending.due);
                if (next.due > Time.now)
                {
                    break;
                }
                invokes.Remove(next);
                Call(next.target, next.method);
            }
            foreach (var gameObject in scene.Where(Destroyed).ToList())
            {
                gameObject.destroyed = true;
            }
            scene.RemoveAll(g => g.destroyed);
            invokes.RemoveAll(pending => pending.target.gameObject.destroyed);
            keys.Clear();
        }

        internal static bool Active(GameObject g)
        {
            return g.activeSelf && (g.transform.parent == null || Active(g.transform.parent.gameObject));
        }

        static bool Destroyed(GameObject g)
        {
            return g.destroyed || (g.transform.parent != null && Destroyed(g.transform.parent.gameObject));
        }

        static List<MonoBehaviour> Behaviours()
        {
            return scene.Where(Active).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
        }

        /// <summary>Calls the method if the behaviour has it; an exception it throws is logged.</summary>
        internal static bool Call(MonoBehaviour behaviour, string method, object argument = null)
        {
            var info = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (info == null)
            {
                return false;
            }
            try
            {
                info.Invoke(behaviour, info.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
            return true;
        }

        /// <summary>Moves the bodies, then tells both objects of each pair of colliders that began to overlap.</summary>
        static void Physics()
        {
            var live = scene.Where(g => Active(g) && !g.destroyed).ToList();
            foreach (var body in live.Select(g => g.GetComponent<Rigidbody>()).Where(b => b != null))
            {
                // Bodies move only by their velocity, with no gravity, unlike Unity, where
                // rigidbodies fall under gravity by default.
                body.transform.position += body.velocity * Time.deltaTime;
            }
            var colliders = live.Select(g => g.GetComponent<Collider>()).Where(c => c != null).ToList();
            var bodies = colliders.Where(c => c.GetComponent<Rigidbody>() != null).ToList();
            var others = colliders.Except(bodies).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < bodies.Count; i++)
            {
                foreach (var other in bodies.Skip(i + 1).Concat(others).Where(c => Overlap(bodies[i], c)))
                {
                    now.Add((bodies[i], other));
                    if (!touching.Contains((bodies[i], other)))
                    {
                        // Every collider acts as a trigger here, so each new overlap is reported
                        // as OnTriggerEnter. Unity would keep solid colliders apart and report
                        // OnCollisionEnter instead.
                        bodies[i].gameObject.Receive("OnTriggerEnter", other);
                        other.gameObject.Receive("OnTriggerEnter", bodies[i]);
                    }
                }
            }
            touching = now;
        }

        static bool Overlap(Collider a, Collider b)
        {
            Vector3 d = a.transform.position - b.transform.position, s = a.transform.localScale, t = b.transform.localScale;
            return Math.Abs(d.x) * 2 <= Math.Abs(s.x) + Math.Abs(t.x)
                && Math.Abs(d.y) * 2 <= Math.Abs(s.y) + Math.Abs(t.y)
                && Math.Abs(d.z) * 2 <= Math.Abs(s.z) + Math.Abs(t.z);
        }
    }

    public static class Time
    {
        internal static double now;

        public static float time => (float)now;
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode
    {
        Escape,
        P,
        R,
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key)
        {
            return Engine.keys.Contains(key);
        }

        /// <summary>"r" names KeyCode.R.</summary>
        public static bool GetKeyDown(string name)
        {
            // An unknown key name gives false here, whereas Unity throws an ArgumentException.
            return Enum.TryParse(name, true, out KeyCode key) && GetKeyDown(key);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    public static class Application
    {
        public static event Action quitting;

        public static void Quit()
        {
            quitting?.Invoke();
        }
    }

    public static class Resources
    {
        /// <summary>Reads Resources/&lt;path&gt;.&lt;any extension&gt; beside the running program; null when there is none.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            var file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            var folder = Path.GetDirectoryName(file);
            var found = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(file) + ".*").FirstOrDefault() : null;
            // The requested type is ignored and any match comes back as a TextAsset, whereas Unity
            // returns null for an asset of another type.
            return found == null ? null : new TextAsset { name = Path.GetFileName(file), text = File.ReadAllText(found) };
        }
    }
}
