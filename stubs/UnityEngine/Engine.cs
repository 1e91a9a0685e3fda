// A plain stand-in for the Unity engine, not the engine: the frame loop, scenes, input, time, resources and log.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>What the engine does for the host: the objects of the loaded scene, its frames and its loading.</summary>
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        /// <summary>The host's builder of the scene with a build index.</summary>
        public static Action<int> build;
        internal static int scene;
        internal static int? sceneToLoad;
        static double now;
        static readonly List<(MonoBehaviour script, string method, double due)> timers = new List<(MonoBehaviour, string, double)>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>Clears the scene's objects and has the host build the scene of that index.</summary>
        public static void Load(int index)
        {
            objects.Clear();
            timers.Clear();
            touching.Clear();
            scene = index;
            sceneToLoad = null;
            build(index);
        }

        /// <summary>One frame, which is one physics step: Start, FixedUpdate, trigger contacts, Update, due
        /// Invokes, then what ends the frame: destroyed objects go and a scene to load is loaded.</summary>
        public static void Frame()
        {
            foreach (var script in Scripts().Where(s => !s.started))
            {
                script.started = true;
                Send(script, "Start");
            }
            foreach (var script in Scripts()) Send(script, "FixedUpdate");
            Contacts();
            foreach (var script in Scripts()) Send(script, "Update");
            now += Time.deltaTime;
            foreach (var timer in timers.Where(t => t.due <= now + 1e-4).ToList())
            {
                timers.Remove(timer);
                if (objects.Contains(timer.script.gameObject)) Send(timer.script, timer.method);
            }
            foreach (var gone in objects.Where(Gone).ToList())
            {
                objects.Remove(gone);
                gone.transform.SetParent(null);
            }
            Input.axes["Mouse ScrollWheel"] = 0;
            Input.keyDown = null;
            if (sceneToLoad is int index) Load(index);
        }

        internal static void Later(MonoBehaviour script, string method, float time) => timers.Add((script, method, now + time));

        static bool Gone(GameObject o) => o.destroyed || o.transform.parent != null && Gone(o.transform.parent.gameObject);

        static List<MonoBehaviour> Scripts() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList();

        /// <summary>Sends OnTriggerEnter2D to every script on both objects when two colliders of different
        /// hierarchies first overlap.</summary>
        static void Contacts()
        {
            var colliders = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<Collider2D>()).ToList();
            var overlapping = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var (a, b) = (colliders[i], colliders[j]);
                    if (Root(a.transform) != Root(b.transform)
                        && Vector2.Distance(a.transform.position, b.transform.position) < a.radius + b.radius)
                        overlapping.Add((a, b));
                }
            foreach (var (a, b) in overlapping.Except(touching))
            {
                foreach (var script in a.gameObject.GetComponents<MonoBehaviour>()) Send(script, "OnTriggerEnter2D", b);
                foreach (var script in b.gameObject.GetComponents<MonoBehaviour>()) Send(script, "OnTriggerEnter2D", a);
            }
            touching = overlapping;
        }

        static Transform Root(Transform t) => t.parent == null ? t : Root(t.parent);

        /// <summary>Calls a script's method of that name, of any visibility, if it has one; what it throws is
        /// logged and the frame goes on.</summary>
        static void Send(MonoBehaviour script, string method, params object[] args)
        {
            try
            {
                script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, args);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
            }
        }
    }

    public static class Time
    {
        public const float deltaTime = 0.02f, fixedDeltaTime = 0.02f;
    }

    public enum KeyCode { Alpha1, Alpha2, Alpha3 }

    /// <summary>Input as the host sets it for each frame; a scroll and a key down last one frame.</summary>
    public static class Input
    {
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static KeyCode? keyDown;
        public static bool leftButton;
        public static Vector3 mousePosition;
        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
        public static float GetAxisRaw(string axisName) => axes.GetValueOrDefault(axisName);
        public static bool GetKeyDown(KeyCode key) => keyDown == key;
        public static bool GetMouseButton(int button) => button == 0 && leftButton;
    }

    /// <summary>One screen unit is one world unit.</summary>
    public class Camera
    {
        public static Camera main = new Camera();
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    /// <summary>The assets that the host keeps by name.</summary>
    public static class Resources
    {
        public static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        public static Object Load(string path) => assets.GetValueOrDefault(path);
        public static Object Load(string path, Type systemTypeInstance) => systemTypeInstance.IsInstanceOfType(Load(path)) ? Load(path) : null;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static bool quitting;
        public static void Quit() => quitting = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { buildIndex = Engine.scene };
        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(int sceneBuildIndex) => Engine.sceneToLoad = sceneBuildIndex;
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}
