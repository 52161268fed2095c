// Stand-in for what the Unity player does around the scripts: the player loop (Awake, Start, Update,
// coroutines, OnGUI, found by name), scenes, and the host's side: frames, mouse, keys, typed text,
// the drawn list and the PlayerPrefs file. The example and the tests drive the game through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static bool quit;
        public static List<string> Drawn = new List<string>();

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<MonoBehaviour> scripts = new List<MonoBehaviour>();
        internal static List<(MonoBehaviour owner, IEnumerator routine)> routines = new List<(MonoBehaviour, IEnumerator)>();
        internal static string next_scene;
        internal static int frames;

        // _____________________________________________ player loop

        public static void Frame()
        {
            foreach (MonoBehaviour m in Live()) if (!m.started) { m.started = true; Call(m, "Start"); }
            foreach (MonoBehaviour m in Live()) Call(m, "Update");

            foreach (var r in routines.ToArray())
            {
                // Only WaitForSeconds holds a routine back, and any other yielded value resumes it
                // on the next frame, whereas Unity also waits on values such as a nested
                // coroutine.
                if (r.routine.Current is WaitForSeconds w && Time.time < w.until) continue;
                routines.Remove(r);
                if (!r.owner.destroyed) Step(r.owner, r.routine);
            }

            GUI.drawn = new List<string>();
            foreach (MonoBehaviour m in Live()) Call(m, "OnGUI");
            Drawn = GUI.drawn;
            GUI.typed = string.Empty;
            Input.down.Clear();
            Input.up.Clear();

            foreach (GameObject o in objects.ToArray()) if (o.destroy_at >= 0 && Time.time >= o.destroy_at) Object.DestroyImmediate(o);

            if (next_scene != null)
            {
                // Every object is destroyed on a scene change; Unity keeps objects marked with
                // DontDestroyOnLoad, which this stub has no way to mark.
                foreach (GameObject o in objects.ToArray()) Object.DestroyImmediate(o);
                routines.Clear();
                Console.WriteLine("scene " + next_scene);
                Action build = scenes[next_scene];
                next_scene = null;
                build();
            }
            frames++;
        }

        public static void Run(float seconds)
        {
            // Runs about seconds × 30 frames at the fixed deltaTime, so 2 s gives about 60 frames,
            // and stops early on quit.
            for (int i = 0; i < seconds / Time.deltaTime && !quit; i++) Frame();
        }

        // _____________________________________________ the host's input

        public static void Click(float x, float y)
        {
            Input.mousePosition = new Vector3(x, Screen.height - y, 0);
            Press("mouse 0");
        }

        public static void Key(string name)
        {
            Press(name);
        }

        public static void Type(string text)
        {
            GUI.typed = text;
            Frame();
        }

        // a message to every script, as the phone sends OnApplicationPause
        public static void Send(string message, object arg)
        {
            foreach (MonoBehaviour m in Live()) Call(m, message, arg);
        }

        public static T Find<T>() where T : MonoBehaviour
        {
            return Live().OfType<T>().FirstOrDefault();
        }

        // _____________________________________________ PlayerPrefs file

        public static void LoadPrefs(string file)
        {
            PlayerPrefs.keys.Clear();
            if (!File.Exists(file)) return;
            foreach (string line in File.ReadAllLines(file))
            {
                string[] kv = line.Split('\t', 2);
                PlayerPrefs.keys[kv[0]] = kv[1];
            }
        }

        public static void SavePrefs(string file)
        {
            File.WriteAllLines(file, PlayerPrefs.keys.Select(kv => kv.Key + "\t" + kv.Value));
        }

        // _____________________________________________

        static void Press(string name)
        {
            Input.down.Add(name);
            Frame();
            Input.up.Add(name);
            Frame();
        }

        static MonoBehaviour[] Live()
        {
            scripts.RemoveAll(m => m.destroyed);
            return scripts.ToArray();
        }

        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            try
            {
                if (routine.MoveNext()) routines.Add((owner, routine));
            }
            catch (Exception e) { Console.WriteLine("Exception: " + e); }
        }

        internal static void Call(MonoBehaviour m, string message, params object[] args)
        {
            MethodInfo method = m.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null || m.destroyed) return;
            try
            {
                method.Invoke(m, args);
            }
            catch (TargetInvocationException e) { Console.WriteLine("Exception: " + e.InnerException); }
        }
    }
}
