// A plain stand-in for Unity's static classes and frame, not Unity: only what src/ and its host
// call, with the rules the scripts rest on.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Vector = System.Numerics.Vector3;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new();
        internal static readonly List<GameObject> destroyed = new();
        static HashSet<(Collider, Collider)> touching = new();

        internal static List<T> Active<T>() =>
            objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<T>()).ToList();

        // The messages are found by name, as Unity does.
        static void Call(MonoBehaviour behaviour, string message, params object[] args) =>
            behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(behaviour, args);

        /// <summary>
        /// Unlike Unity, FixedUpdate runs once per frame with this frame's deltaTime rather than on
        /// its own fixed step. Bodies move by velocity alone, with no gravity.
        /// </summary>
        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            var behaviours = Active<MonoBehaviour>();
            foreach (var behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            behaviours.ForEach(b => Call(b, "Update"));
            if (Time.timeScale > 0)
            {
                behaviours.ForEach(b => Call(b, "FixedUpdate"));
                foreach (var body in Active<Rigidbody>()) body.transform.position += body.velocity * Time.deltaTime;
            }

            // A contact starts where two boxes begin to overlap and one of them has a Rigidbody.
            var colliders = Active<Collider>();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var (a, b) = (colliders[i], colliders[j]);
                    var gap = Vector.Abs(a.transform.position.Numerics - b.transform.position.Numerics) - (a.size.Numerics + b.size.Numerics) / 2;
                    if (gap.X >= 0 || gap.Y >= 0 || gap.Z >= 0) continue;
                    if (a.GetComponent<Rigidbody>() == null && b.GetComponent<Rigidbody>() == null) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    Touch(a, b);
                    Touch(b, a);
                }
            touching = now;

            foreach (var gameObject in destroyed)
            {
                gameObject.transform.parent = null;
                objects.Remove(gameObject);
            }
            destroyed.Clear();
            Input.down = null;
        }

        static void Touch(Collider self, Collider other)
        {
            foreach (var behaviour in self.gameObject.components.OfType<MonoBehaviour>().ToList())
                if (self.isTrigger || other.isTrigger) Call(behaviour, "OnTriggerEnter", other);
                else Call(behaviour, "OnCollisionEnter", new Collision { transform = other.transform });
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    public static class Input
    {
        internal static string down;
        static string held;

        // Host side: the key is down during the next frame only, and held until another is pressed.
        public static void Press(string key) => down = held = key;

        public static bool GetKeyDown(string name) => name == down;

        public static float GetAxisRaw(string axisName) =>
            held == (axisName == "Horizontal" ? "d" : "w") ? 1 : held == (axisName == "Horizontal" ? "a" : "s") ? -1 : 0;
    }

    public static class Random
    {
        static readonly System.Random random = new();

        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    public static class Application
    {
        // Host side: the host's loop ends once quit was asked.
        public static bool quitRequested;

        public static void Quit() => quitRequested = true;
    }

    public static class Debug
    {
        /// <summary>
        /// Draws nothing here; Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
    }

    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) =>
            Raycast(origin, direction, out _, maxDistance);

        // The nearest active, non-trigger box within maxDistance, never one holding the origin.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            if (direction.Numerics == Vector.Zero) return false;
            Vector start = origin.Numerics, step = Vector.Normalize(direction.Numerics);
            // Triggers are always skipped here, while Unity's Raycast hits them by default.
            foreach (var collider in Engine.Active<Collider>().Where(c => !c.isTrigger))
            {
                var low = collider.transform.position.Numerics - collider.size.Numerics / 2;
                var high = low + collider.size.Numerics;
                if (Vector.Clamp(start, low, high) == start) continue;
                Vector toLow = (low - start) / step, toHigh = (high - start) / step;
                Vector enter = Vector.Min(toLow, toHigh), leave = Vector.Max(toLow, toHigh);
                float near = MathF.Max(MathF.Max(enter.X, enter.Y), enter.Z);
                if (near >= 0 && near <= MathF.Min(MathF.Min(leave.X, leave.Y), leave.Z) && near <= maxDistance)
                {
                    maxDistance = near;
                    hitInfo.collider = collider;
                }
            }
            return hitInfo.collider != null;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Host side: the scenes in build order, each with the code that builds it.
        public static (string name, Action build)[] scenesInBuild = { };
        public static string activeScene;

        public static void LoadScene(string sceneName) =>
            LoadScene(Array.FindIndex(scenesInBuild, scene => scene.name == sceneName));

        /// <summary>
        /// Loads at once, within the call, whereas Unity completes LoadScene in the next frame.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            // Old objects are dropped with no OnDestroy call, which Unity makes.
            Engine.objects.Clear();
            activeScene = scenesInBuild[sceneBuildIndex].name;
            scenesInBuild[sceneBuildIndex].build();
        }
    }
}
