// Stand-in for the Unity engine: the player loop (scenes, Awake, Start, Update, coroutines, time and
// touches) that the game's scripts rely on, run by the host through Engine. It draws nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// What the Unity player does for a built game: loads the scenes that the host registers, runs the
    /// frames and hands on the touches and the prefs file.
    /// </summary>
    public static class Engine
    {
        /// <summary>
        /// Every frame advances time by exactly 1/30 s, so deltaTime is 1/30 times timeScale,
        /// unlike Unity, where frame length follows real time.
        /// </summary>
        const double FrameTime = 1.0 / 30;

        class Routine
        {
            public IEnumerator steps;
            public Func<bool> ready;
        }

        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static List<GameObject> objects = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        static readonly HashSet<MonoBehaviour> awoken = new HashSet<MonoBehaviour>(), started = new HashSet<MonoBehaviour>();
        static bool building;
        static string nextScene;
        static int frameCount;
        static Touch[] nextTouches;
        internal static Touch[] touches = new Touch[0];
        internal static double realTime, scaledTime;

        public static string SceneName { get; private set; }
        public static IReadOnlyList<GameObject> Objects => objects;

        public static void AddScene(string name, Action build) => builders[name] = build;

        public static void OpenPrefs(string file) => PlayerPrefs.Open(file);

        /// <summary>Sets a finger lifted at this screen point for the next frame.</summary>
        public static void Touch(Vector2 position) => nextTouches = new[] { new Touch { phase = TouchPhase.Ended, position = position } };

        /// <summary>Runs frames of 1/30 s until that much real time has passed, one frame at the least.</summary>
        public static void Run(float seconds)
        {
            double end = realTime + seconds - 1e-6;
            do Frame(); while (realTime < end);
        }

        /// <summary>Replaces the scene at once by the named one, built, with its Awakes run.</summary>
        public static void LoadScene(string name)
        {
            Check(name);
            objects = new List<GameObject>();
            routines.Clear();
            loads.Clear();
            awoken.Clear();
            started.Clear();
            nextScene = null;
            SceneName = name;
            building = true;
            builders[name]();
            building = false;
            AwakeActive();
        }

        internal static void LoadLater(string name)
        {
            Check(name);
            nextScene = name;
        }

        internal static AsyncOperation LoadAsync(string name)
        {
            Check(name);
            AsyncOperation load = new AsyncOperation { scene = name };
            loads.Add(load);
            return load;
        }

        static void Check(string name)
        {
            if (!builders.ContainsKey(name)) throw new ArgumentException("No scene named " + name);
        }

        internal static void Add(GameObject made) => objects.Add(made);

        internal static GameObject Copy(GameObject original)
        {
            GameObject copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            copy.activeSelf = original.activeSelf;
            copy.transform.position = original.transform.position;
            foreach (Component component in original.components)
                if (!(component is Transform)) copy.components.Add(component.CopyTo(copy));
            AwakeActive();
            return copy;
        }

        /// <summary>Awake for each component whose object is active in the hierarchy and has not woken yet.</summary>
        internal static void AwakeActive()
        {
            if (!building) SendOnce("Awake", awoken);
        }

        static void SendOnce(string message, HashSet<MonoBehaviour> sent)
        {
            for (int i = 0; i < objects.Count; i++)
                if (objects[i].activeInHierarchy)
                    foreach (MonoBehaviour behaviour in Behaviours(objects[i]))
                        if (sent.Add(behaviour)) Send(behaviour, message);
        }

        static List<MonoBehaviour> Behaviours(GameObject holder)
        {
            List<MonoBehaviour> found = new List<MonoBehaviour>();
            foreach (Component component in holder.components)
                if (component is MonoBehaviour behaviour) found.Add(behaviour);
            return found;
        }

        static void Send(MonoBehaviour behaviour, string message)
        {
            (Type, string) key = (behaviour.GetType(), message);
            if (!messages.TryGetValue(key, out MethodInfo method))
                messages[key] = method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            // Only parameterless methods are found and any return value is dropped, so a Start
            // written as an IEnumerator never runs its body here, unlike Unity, which runs such a
            // Start as a coroutine.
            method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        static void Frame()
        {
            frameCount++;
            realTime += FrameTime;
            Time.deltaTime = (float)FrameTime * Time.timeScale;
            scaledTime += Time.deltaTime;
            touches = nextTouches ?? new Touch[0];
            nextTouches = null;

            SendOnce("Start", started);
            foreach (GameObject updated in objects.ToArray())
                foreach (MonoBehaviour behaviour in Behaviours(updated))
                    if (updated.activeInHierarchy && started.Contains(behaviour)) Send(behaviour, "Update");
            foreach (Routine routine in routines.ToArray())
                if (routine.ready()) Step(routine);

            touches = new Touch[0];
            foreach (AsyncOperation load in loads)
                if (load.allowSceneActivation)
                {
                    load.isDone = true;
                    nextScene = load.scene;
                }
            if (nextScene != null) LoadScene(nextScene);
        }

        internal static void StartCoroutine(IEnumerator steps)
        {
            // Routines are not tied to their MonoBehaviour, so they keep running after its object
            // is deactivated, unlike Unity, which stops them; only a scene load clears them here.
            Routine routine = new Routine { steps = steps };
            routines.Add(routine);
            Step(routine);
        }

        /// <summary>Runs a routine up to its next yield and sets when it goes on.</summary>
        static void Step(Routine routine)
        {
            if (!routine.steps.MoveNext())
            {
                routines.Remove(routine);
                return;
            }
            switch (routine.steps.Current)
            {
                case WaitForSeconds wait:
                    double time = scaledTime + wait.seconds - 1e-6;
                    routine.ready = () => scaledTime >= time;
                    break;
                case WaitForSecondsRealtime wait:
                    double real = realTime + wait.seconds - 1e-6;
                    routine.ready = () => realTime >= real;
                    break;
                case AsyncOperation load:
                    routine.ready = () => load.isDone;
                    break;
                default:
                    int frame = frameCount;
                    routine.ready = () => frameCount > frame;
                    break;
            }
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
        public static float time => (float)Engine.scaledTime;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForSecondsRealtime
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation
    {
        internal string scene;
        public bool allowSceneActivation = true;
        public bool isDone { get; internal set; }
        /// <summary>
        /// Progress jumps from 0.9 to 1 with no values in between, whereas Unity's progress rises
        /// from 0 towards 0.9 while loading.
        /// </summary>
        public float progress => isDone ? 1f : 0.9f;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }
}
