// Stand-in for the Unity engine (UnityEngine), not the engine itself: time, the frame loop the host
// drives (PlayerLoop), a plain physics step for non-kinematic bodies, PlayerPrefs kept in memory,
// Debug to standard output, keyboard input fed by the host, and the plain component types.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        internal static double now;
        internal static int frameCount;
        public static float timeScale = 1f;
        public static float time => (float)now;
        public static float deltaTime { get; private set; }

        internal static void Advance()
        {
            frameCount++;
            // Every frame is a fixed 0.02 s times timeScale, and each FixedUpdate runs once per
            // frame. In Unity, deltaTime in Update follows the real frame time, and FixedUpdate
            // runs zero or more times a frame.
            deltaTime = 0.02f * timeScale;
            now += 0.02 * timeScale;
        }
    }

    /// <summary>The host's side of the engine: one frame is 0.02 s of game time, times the time scale.</summary>
    public static class PlayerLoop
    {
        public static void Frame()
        {
            Time.Advance();
            var scripts = GameObject.scene.ToArray().SelectMany(g => g.Scripts).Where(s => s.on).ToArray();
            foreach (var script in scripts.Where(s => s.on && !s.started))
            {
                script.started = true;
                script.Call("Start");
            }
            Pass(scripts, "FixedUpdate");
            // This only moves bodies by their velocity, with no gravity, drag or collisions,
            // unlike Unity's physics.
            foreach (var body in GameObject.scene.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Rigidbody>()))
                if (body != null && !body.isKinematic)
                    body.transform.position += body.velocity * Time.deltaTime;
            Pass(scripts, "Update");
            Coroutine.ResumeDue();
            Pass(scripts, "LateUpdate");
            Input.EndFrame();
        }

        static void Pass(MonoBehaviour[] scripts, string method)
        {
            foreach (var script in scripts)
                if (script.on && script.started)
                    script.Call(method);
        }

        /// <summary>Runs 50 frames for each second of real time.</summary>
        public static void Run(float seconds)
        {
            for (int frame = (int)Math.Round(seconds * 50); frame > 0; frame--)
                Frame();
        }

        /// <summary>Starts the engine anew: no objects, no scene handlers, time at 0, no saved prefs.</summary>
        public static void Reset()
        {
            SceneManagement.SceneManager.Unload(true);
            Time.now = 0;
            Time.frameCount = 0;
            Time.timeScale = 1f;
            PlayerPrefs.DeleteAll();
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Only ints are kept, and only in memory, while Unity's PlayerPrefs also stores floats and
        /// strings and saves them to disk.
        /// </summary>
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out var value) ? value : defaultValue;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteAll() => ints.Clear();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        /// <summary>
        /// Draws nothing, whereas Unity shows the ray in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public enum KeyCode { None, Return, LeftControl, RightControl }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), pressedThisFrame = new HashSet<KeyCode>();
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => pressedThisFrame.Contains(key);

        public static void Press(KeyCode key)
        {
            if (held.Add(key))
                pressedThisFrame.Add(key);
        }

        public static void Release(KeyCode key) => held.Remove(key);
        internal static void EndFrame() => pressedThisFrame.Clear();
    }

    public class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }
    public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public bool isKinematic { get; set; }
    }

    public class Material
    {
        public Vector2 mainTextureOffset { get; set; }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material[] sharedMaterials { get; set; } = { new Material() };
        public Material sharedMaterial { get => sharedMaterials[0]; set => sharedMaterials[0] = value; }
    }

    public class MeshRenderer : Renderer { }
    public class Collider : Component { }
    public class Animator : Behaviour { }
    public class Camera : Behaviour { }

    public class Collision
    {
        public GameObject gameObject { get; }
        public Collision(GameObject other) { gameObject = other; }
    }
}
