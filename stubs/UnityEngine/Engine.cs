// Stand-in for the Unity engine's player loop, the part that the engine does and example/ drives:
// the scene's objects, the frames that call the scripts' messages, coroutines and level loading.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float Step = 0.02f;
        public static readonly List<GameObject> Objects = new List<GameObject>();
        // Builds a level's scene; registered by the host, called by Application.LoadLevel.
        public static System.Action<int> LevelLoader;

        class Routine { public MonoBehaviour owner; public IEnumerator body; public float resumeAt; }
        static readonly List<Routine> routines = new List<Routine>();

        // Runs the frames of that many real seconds.
        public static void Run(float seconds)
        {
            for (int i = (int)System.Math.Round(seconds / Step); i > 0; i--) Frame();
        }

        // A fresh start: no scene, time at zero, no PlayerPrefs in memory.
        public static void Reset()
        {
            foreach (GameObject o in Objects.ToArray()) Object.Destroy(o);
            routines.Clear();
            Time.time = 0;
            Time.timeScale = 1;
            PlayerPrefs.DeleteAll();
        }

        static void Frame()
        {
            // Each frame is a fixed 0.02 s, where Unity's frame length varies.
            Time.unscaledDeltaTime = Step;
            Time.deltaTime = Step * Time.timeScale;
            Time.time += Time.deltaTime;
            var live = new List<Component>();
            foreach (GameObject o in Objects.ToArray()) live.AddRange(o.components);
            // Unlike Unity, frames send only Awake, OnEnable, Start and Update; FixedUpdate and
            // LateUpdate never come, nor OnDisable when an object is deactivated.
            foreach (Component c in live)
            {
                if (!Active(c)) { c.enabledNow = false; continue; }
                if (!c.awoken) { c.awoken = true; Send(c, "Awake"); }
                if (!c.enabledNow && Active(c)) { c.enabledNow = true; Send(c, "OnEnable"); }
            }
            foreach (Component c in live)
                if (!c.started && Active(c)) { c.started = true; Send(c, "Start"); }
            foreach (Component c in live)
                if (c.started && Active(c)) Send(c, "Update");
            foreach (Routine r in routines.ToArray())
            {
                if (!Active(r.owner)) routines.Remove(r);
                else if (Time.time >= r.resumeAt) Resume(r);
            }
        }

        static bool Active(Component c) { return !c.destroyed && c.gameObject.activeInHierarchy; }

        static void Send(Component c, string message)
        {
            MethodInfo m = c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null);
            if (m != null) m.Invoke(c, null);
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Resume(r);
        }

        static void Resume(Routine r)
        {
            if (!r.body.MoveNext()) { routines.Remove(r); return; }
            r.resumeAt = Time.time + (r.body.Current is WaitForSeconds w ? w.seconds : 0);
        }

        internal static void LoadLevel(int level)
        {
            foreach (GameObject o in Objects.ToArray()) Object.Destroy(o);
            Application.loadedLevel = level;
            LevelLoader(level);
        }
    }
}
