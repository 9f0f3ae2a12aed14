// Stand-in for the Unity engine (UnityEngine, Unity 4 API): time, screen, application, log, resources,
// layers, text assets and Social (Game Center, a sign-in service: nobody is signed in here, so every
// report answers false; what was reported is kept).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale { get { return 1.0f; } }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1024;
        public static int height { get; private set; } = 768;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public sealed class Application
    {
        /// <summary>The level last asked for with LoadLevel.</summary>
        public static string loadedLevelName { get; private set; }

        public static void LoadLevel(string name) { loadedLevelName = name; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    /// <summary>Loads the file under the program's Resources folder whose path without extension is
    /// the one asked for: a WAV as an AudioClip, an image as a Texture2D, any file as a TextAsset.</summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null) return null;
            string key = systemTypeInstance.Name + ":" + path;
            if (loaded.TryGetValue(key, out Object asset)) return asset;
            string root = Path.Combine(AppContext.BaseDirectory, "Resources");
            string dir = Path.Combine(root, Path.GetDirectoryName(path) ?? "");
            if (!Directory.Exists(dir)) return null;
            foreach (string file in Directory.GetFiles(dir))
            {
                if (Path.GetFileNameWithoutExtension(file) != Path.GetFileName(path)) continue;
                string name = Path.GetFileNameWithoutExtension(file);
                if (systemTypeInstance == typeof(AudioClip)) asset = Wave(name, File.ReadAllBytes(file));
                else if (systemTypeInstance == typeof(Texture2D)) asset = new Texture2D { name = name };
                else if (systemTypeInstance == typeof(TextAsset)) asset = new TextAsset(File.ReadAllText(file)) { name = name };
                return loaded[key] = asset;
            }
            return null;
        }

        // A RIFF WAV: the length is the data chunk's size over the format's bytes per second.
        static AudioClip Wave(string name, byte[] bytes)
        {
            int byteRate = BitConverter.ToInt32(bytes, 28), pos = 12, data = 0;
            while (pos + 8 <= bytes.Length)
            {
                int size = BitConverter.ToInt32(bytes, pos + 4);
                if (bytes[pos] == 'd' && bytes[pos + 1] == 'a' && bytes[pos + 2] == 't' && bytes[pos + 3] == 'a') { data = size; break; }
                pos += 8 + size;
            }
            int channels = BitConverter.ToInt16(bytes, 22), bits = BitConverter.ToInt16(bytes, 34), frequency = BitConverter.ToInt32(bytes, 24);
            int frameBytes = Math.Max(1, channels * bits / 8);
            return AudioClip.Create(name, data / frameBytes, channels, byteRate > 0 ? frequency : 0, false, false);
        }
    }

    /// <summary>Layers by name, from the project's ProjectSettings/TagManager.asset beside the program.</summary>
    public struct LayerMask
    {
        static Dictionary<string, int> layers;

        public static int NameToLayer(string layerName)
        {
            if (layers == null)
            {
                layers = new Dictionary<string, int>();
                string file = Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "TagManager.asset");
                foreach (Match m in Regex.Matches(File.ReadAllText(file), @"Layer (\d+): *(\S[^\r\n]*)"))
                    layers[m.Groups[2].Value.Trim()] = int.Parse(m.Groups[1].Value);
            }
            return layers.TryGetValue(layerName, out int layer) ? layer : -1;
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }

        public string text { get; private set; }
    }

    public interface ILocalUser
    {
        bool authenticated { get; }
    }

    public static class Social
    {
        sealed class LocalUser : ILocalUser { public bool authenticated { get { return false; } } }

        /// <summary>Each report as "id=value", in order.</summary>
        public static readonly List<string> reports = new List<string>();
        public static bool leaderboardShown { get; private set; }

        public static ILocalUser localUser { get; } = new LocalUser();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            reports.Add(board + "=" + score);
            if (callback != null) callback(false);
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            reports.Add(achievementID + "=" + progress);
            if (callback != null) callback(false);
        }

        public static void ShowLeaderboardUI() { leaderboardShown = true; }
    }
}
