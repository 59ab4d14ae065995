// Stand-in for Unity's static services: Time, Application, Screen, Input, Debug, PlayerPrefs,
// QualitySettings, WaitForSeconds and SceneManager. Nothing is rendered; input comes from the start.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime = 0.02f;
    }

    public class WaitForSeconds
    {
        public float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Application
    {
        public static int loadedLevel;

        public static void LoadLevel(int index) { Engine.Load(index); }

        public static void Quit() { Environment.Exit(0); }
    }

    public static class Screen
    {
        public static bool lockCursor;
    }

    /// <summary>
    /// Keys and axes are set by the start; a key is down in the first frame that it is held.
    /// </summary>
    public static class Input
    {
        public static Dictionary<string, float> axes = new Dictionary<string, float>();
        public static HashSet<string> held = new HashSet<string>();
        public static HashSet<string> down = new HashSet<string>();

        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0; }
        public static bool GetKey(string name) { return held.Contains(name); }
        public static bool GetKeyDown(string name) { return down.Contains(name); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class QualitySettings
    {
        public static void SetQualityLevel(int index) { }
    }

    /// <summary>
    /// Each value keeps its type, as in Unity; every change is written at once to a file in the
    /// working directory, which the next start reads.
    /// </summary>
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";
        internal static SortedDictionary<string, object> values = Read();

        static SortedDictionary<string, object> Read()
        {
            SortedDictionary<string, object> read = new SortedDictionary<string, object>();
            if (File.Exists(FileName))
                foreach (string[] line in File.ReadAllLines(FileName).Select(l => l.Split('\t')))
                    read[line[0]] = line[1] == "int" ? (object)int.Parse(line[2]) : float.Parse(line[2], CultureInfo.InvariantCulture);
            return read;
        }

        static void Write()
        {
            File.WriteAllLines(FileName, values.Select(p => p.Key + "\t" + (p.Value is int ? "int\t" : "float\t") + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
        }

        public static bool HasKey(string key) { return values.ContainsKey(key); }

        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0) { return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }

        public static void SetInt(string key, int value) { values[key] = value; Write(); }
        public static void SetFloat(string key, float value) { values[key] = value; Write(); }

        public static void DeleteAll() { values.Clear(); Write(); }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene { name = Engine.scenes[Application.loadedLevel].name }; }
    }
}
