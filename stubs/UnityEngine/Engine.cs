// Stand-in for Unity's engine services that the scripts call: Time, Input, Screen, Resources (files of the
// Resources/ folder beside the build), PlayerPrefs (kept in memory), Debug, Application and WWW (a real GET).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Fixed at 1/30 s in this stub, unlike Unity, which measures each frame's time; Time.time
        /// is the frame count times this value.
        /// </summary>
        public static float deltaTime = 1f / 30f;
        public static float time { get { return Host.frames * deltaTime; } }
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        public static Vector3 mousePosition;
        internal static HashSet<string> down = new HashSet<string>();
        internal static HashSet<string> up = new HashSet<string>();

        public static bool GetKeyDown(string name) { return down.Contains(name); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key.ToString().ToLower()); }
        public static bool GetKeyUp(string name) { return up.Contains(name); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key.ToString().ToLower()); }
    }

    public static class Screen
    {
        public static int width = 1024;
        public static int height = 768;
    }

    // _____________________________________________

    public static class Resources
    {
        public static Object Load(string path)
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            if (file == null) return null;

            byte[] data = File.ReadAllBytes(file);
            switch (Path.GetExtension(file))
            {
                case ".png": return new Texture2D(data) { name = path };
                case ".txt": return new TextAsset { name = path, text = Encoding.UTF8.GetString(data) };
                case ".wav": return new AudioClip { name = Path.GetFileName(path), length = (data.Length - 44) / (float)BitConverter.ToInt32(data, 28) };
                case ".ttf": return new Font { name = path };
            }
            return null;
        }

        /// <summary>
        /// Does nothing in this stub, unlike Unity, which frees assets that nothing references.
        /// </summary>
        public static void UnloadUnusedAssets()
        {
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Kept in memory only, unlike Unity, which stores them on the device; Host.LoadPrefs and
        /// Host.SavePrefs read and write a file instead.
        /// </summary>
        internal static Dictionary<string, string> keys = new Dictionary<string, string>();

        public static int GetInt(string key, int defaultValue) { return keys.TryGetValue(key, out string v) ? int.Parse(v) : defaultValue; }
        public static void SetInt(string key, int value) { keys[key] = value.ToString(); }
        public static string GetString(string key, string defaultValue) { return keys.TryGetValue(key, out string v) ? v : defaultValue; }
        public static void SetString(string key, string value) { keys[key] = value; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    // _____________________________________________

    public enum SystemLanguage { German, English }

    public static class Application
    {
        public static string version = string.Empty;
        public static string bundleIdentifier = string.Empty;
        public static SystemLanguage systemLanguage = SystemLanguage.English;

        public static void LoadLevel(string name) { Host.next_scene = name; }
        /// <summary>
        /// Prints the URL instead of opening it, unlike Unity.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
        public static void Quit() { Host.quit = true; }
    }

    // a GET that is done when it is made, so a yielded WWW is always ready
    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        public string error;
        public string text = string.Empty;
        public Texture2D texture;
        public bool isDone = true;

        /// <summary>
        /// Downloads synchronously in the constructor, so isDone is always true, unlike Unity's
        /// WWW, which downloads in the background.
        /// </summary>
        public WWW(string url)
        {
            try
            {
                HttpResponseMessage answer = client.GetAsync(url).Result;
                byte[] data = answer.Content.ReadAsByteArrayAsync().Result;
                if (!answer.IsSuccessStatusCode) error = (int)answer.StatusCode + " " + answer.ReasonPhrase;
                text = Encoding.UTF8.GetString(data);
                if (data.Length > 24 && data[1] == 'P') texture = new Texture2D(data) { name = url };
            }
            catch (Exception e) { error = e.GetBaseException().Message; }
        }
    }
}
