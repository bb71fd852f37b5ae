// A stand-in for the Unity engine: the frame loop that the host drives, scenes and the application.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>The host's side of the stand-in: it steps frames, resets, and reads the records.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<GameObject, double> dueDestroys = new Dictionary<GameObject, double>();
        internal static double time;
        internal static int activeScene;
        internal static int? sceneToLoad;
        const double slack = 1e-6;

        public static float StepSeconds = 0.02f;

        /// <summary>The scenes in build order.</summary>
        public static List<string> Scenes { get; } = new List<string>();

        /// <summary>The errors the engine has written, as its console would show them.</summary>
        public static List<string> Errors { get; } = new List<string>();

        public static IEnumerable<GameObject> Objects => objects;

        /// <summary>Awake and Start, time, FixedUpdate, physics, Update, coroutines, end of frame.</summary>
        public static void Step()
        {
            // Awake runs here, at the start of the next step, rather than when the object or
            // component is created as in Unity, and no OnEnable or OnDisable is ever sent.
            Broadcast("Awake", c => !c.awoken, c => c.awoken = true);
            Broadcast("Start", c => c.awoken && !c.started && c.enabled, c => c.started = true);
            time += StepSeconds;
            Broadcast("FixedUpdate", c => c.started && c.enabled);
            Physics2D.Step(StepSeconds);
            Broadcast("Update", c => c.started && c.enabled);
            foreach (var coroutine in coroutines.ToList().Where(c => !c.done))
            {
                if (!coroutine.owner.gameObject.activeInHierarchy)
                    coroutine.done = true;
                else if (time + slack >= coroutine.resumeAt)
                    coroutine.MoveNext();
            }
            coroutines.RemoveAll(c => c.done);

            foreach (var (obj, due) in dueDestroys.ToList().Where(d => d.Value <= time + slack))
            {
                dueDestroys.Remove(obj);
                DestroyNow(obj);
            }
            // Loading only destroys the objects that are not kept; unlike Unity, it builds nothing
            // from the new scene.
            if (sceneToLoad is int index)
            {
                foreach (var obj in objects.Where(o => !Kept(o)).ToList())
                    DestroyNow(obj);
                activeScene = index;
                sceneToLoad = null;
            }
            Input.ClearEdges();
        }

        /// <summary>Steps until that much time has passed, or the application quit.</summary>
        public static void Run(float seconds)
        {
            var end = time + seconds;
            while (time + slack < end && !Application.QuitRequested)
                Step();
        }

        /// <summary>Clears objects, time, input, scenes and records.</summary>
        public static void Reset()
        {
            foreach (var obj in objects.ToList())
                DestroyNow(obj);
            coroutines.Clear();
            dueDestroys.Clear();
            time = 0;
            activeScene = 0;
            sceneToLoad = null;
            Scenes.Clear();
            Errors.Clear();
            Input.Reset();
            Physics2D.Reset();
            Gizmos.Drawings.Clear();
            Application.QuitRequested = false;
        }

        /// <summary>The editor's gizmo pass: OnDrawGizmos everywhere, OnDrawGizmosSelected on the selected object.</summary>
        public static void DrawGizmos(GameObject selected = null)
        {
            foreach (var obj in objects.ToList())
                Send(obj, "OnDrawGizmos");
            if (selected != null)
                Send(selected, "OnDrawGizmosSelected");
        }

        static void Broadcast(string message, Func<MonoBehaviour, bool> when, Action<MonoBehaviour> before = null)
        {
            foreach (var behaviour in objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList())
                if (behaviour.gameObject.activeInHierarchy && when(behaviour))
                {
                    before?.Invoke(behaviour);
                    behaviour.Send(message);
                }
        }

        internal static void Send(GameObject target, string message, params object[] args)
        {
            foreach (var behaviour in target.components.OfType<MonoBehaviour>().ToList())
                if (target.activeInHierarchy)
                    behaviour.Send(message, args);
        }

        internal static void RequestDestroy(GameObject obj, float delay)
        {
            if (obj == null)
                return;
            var due = time + delay;
            dueDestroys[obj] = dueDestroys.TryGetValue(obj, out var earlier) ? Math.Min(earlier, due) : due;
        }

        static void DestroyNow(GameObject obj)
        {
            foreach (var child in objects.Where(o => o.transform.parent == obj.transform).ToList())
                DestroyNow(child);
            // Unlike Unity, no OnDestroy message is sent to the destroyed behaviours.
            obj.destroyed = true;
            obj.components.ForEach(c => c.destroyed = true);
            objects.Remove(obj);
        }

        static bool Kept(GameObject obj) =>
            obj.dontDestroyOnLoad || (obj.transform.parent != null && Kept(obj.transform.parent.gameObject));

        internal static void LogError(string message)
        {
            Errors.Add(message);
            Console.Error.WriteLine(message);
        }
    }

    public static class Application
    {
        public static bool QuitRequested { get; internal set; }

        /// <summary>
        /// Only sets the flag that Run checks; Unity's Application.Quit ends the player.
        /// </summary>
        public static void Quit() => QuitRequested = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public readonly record struct Scene(int buildIndex, string name);

    /// <summary>Loads at the end of the frame; an index or name outside the build order loads nothing.</summary>
    public static class SceneManager
    {
        public static Scene GetActiveScene() =>
            new Scene(Engine.activeScene, Engine.activeScene < Engine.Scenes.Count ? Engine.Scenes[Engine.activeScene] : null);

        public static void LoadScene(int sceneBuildIndex)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= Engine.Scenes.Count)
                Engine.LogError($"Cannot load scene: Invalid scene build index {sceneBuildIndex}.");
            else
                Engine.sceneToLoad = sceneBuildIndex;
        }

        public static void LoadScene(string sceneName)
        {
            if (Engine.Scenes.Contains(sceneName))
                LoadScene(Engine.Scenes.IndexOf(sceneName));
            else
                Engine.LogError($"Scene '{sceneName}' couldn't be loaded because it has not been added to the build settings.");
        }
    }
}
