// Stand-in for the Unity engine (not Unity's code): time, screen, input, the application, the
// player log and PlayerPrefs, as the host program sets and the scripts read them. See README.md.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    /// <summary>A fixed screen: there is no window here.</summary>
    public static class Screen
    {
        public static int width => 1920;
        public static int height => 1080;
    }

    public struct Touch
    {
        public Vector2 position;
    }

    public static class Input
    {
        internal static Vector3 pointer;
        internal static bool down, wasDown, pressed;
        public static Vector3 mousePosition => pointer;
        /// <summary>True only in the frame the button went down.</summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && pressed;
        public static bool GetMouseButton(int button) => button == 0 && down;
        public static int touchCount => 0;
        public static Touch[] touches => new Touch[0];

        internal static void NextFrame()
        {
            pressed = down && !wasDown;
            wasDown = down;
        }
    }

    public enum RuntimePlatform { OSXPlayer, WindowsPlayer, Android, LinuxPlayer }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        /// <summary>A desktop player.</summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        /// <summary>No network here.</summary>
        public static NetworkReachability internetReachability => NetworkReachability.NotReachable;
        /// <summary>Loads the scene at the end of the frame.</summary>
        public static void LoadLevel(string name) => Player.pendingScene = name;
        /// <summary>No browser or store app here: the address is printed.</summary>
        public static void OpenURL(string url) => Player.Output.WriteLine("open " + url);
        public static void Quit() => Player.Quitting = true;
    }

    /// <summary>Writes to the player log, a file, as Unity's player does.</summary>
    public static class Debug
    {
        public static void Log(object message)
        {
            Directory.CreateDirectory(Player.DataFolder);
            File.AppendAllText(Path.Combine(Player.DataFolder, "Player.log"), message + Environment.NewLine);
        }
    }

    /// <summary>Keeps its keys in a file in Player.DataFolder, so a restart keeps them.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string file;

        static Dictionary<string, string> Values
        {
            get
            {
                string path = Path.Combine(Player.DataFolder, "PlayerPrefs.txt");
                if (path != file)
                {
                    file = path;
                    values = File.Exists(path)
                        ? File.ReadAllLines(path).Select(l => l.Split('=', 2)).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1])
                        : new Dictionary<string, string>();
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue) =>
            Values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue;
        public static void SetInt(string key, int value) => Values[key] = value.ToString();
        public static void Save()
        {
            Dictionary<string, string> current = Values;
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllLines(file, current.Select(p => p.Key + "=" + p.Value));
        }
    }
}
