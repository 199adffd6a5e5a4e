// Stand-in for Unity's application, settings, saved prefs, sound, animation and rendering types,
// plain: nothing is drawn or heard, what a player would notice is printed as a line. Written from
// the game's callers; not Unity's code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static string version = "1.0";
        public static int targetFrameRate = -1;
        /// <summary>Set by the host's `net off` / `net on`.</summary>
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static string loadedLevelName => Engine.SceneName;

        public static void Quit()
        {
            Engine.Log("app quit");
            Engine.QuitRequested = true;
        }

        public static void OpenURL(string url) => Engine.Log("url opened: " + url);
    }

    public static class Screen
    {
        public static int width => 1080;
        public static int height => 1920;
        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout { public const int NeverSleep = -1; }

    public static class QualitySettings { public static int vSyncCount { get; set; } = 1; }

    public static class RenderSettings
    {
        public static Color ambientSkyColor, ambientEquatorColor, ambientGroundColor;
        public static Material skybox;
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Log(message?.ToString());

        /// <summary>A development build: the host built in its Debug configuration.</summary>
#if DEBUG
        public static bool isDebugBuild { get; internal set; } = true;
#else
        public static bool isDebugBuild { get; internal set; }
#endif
    }

    /// <summary>Editor drawing only: the player never calls it.</summary>
    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }

    /// <summary>Typed keys in memory, kept in the plain text file that the host names.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string path;

        internal static void Load(string file)
        {
            values.Clear();
            path = file;
            if (file == null || !File.Exists(file)) return;
            foreach (string line in File.ReadAllLines(file))
            {
                string[] p = line.Split('\t', 3);
                if (p.Length < 3) continue;
                if (p[1] == "int") values[p[0]] = int.Parse(p[2], CultureInfo.InvariantCulture);
                else values[p[0]] = p[2];
            }
        }

        static void Save()
        {
            if (path == null) return;
            var lines = new List<string>();
            foreach (var kv in values)
                lines.Add(kv.Key + "\t" + (kv.Value is int ? "int" : "string") + "\t" + Convert.ToString(kv.Value, CultureInfo.InvariantCulture));
            File.WriteAllLines(path, lines);
        }

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) { values[key] = value; Save(); }
        public static void SetString(string key, string value) { values[key] = value; Save(); }
        public static void DeleteAll() { values.Clear(); Save(); }
    }

    public class AudioClip : Object
    {
        public float length = 0.2f;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;

        public void Play()
        {
            if (isActiveAndEnabled && clip != null) Engine.Log("sound: " + clip.name);
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            if (isActiveAndEnabled && oneShot != null) Engine.Log("sound: " + oneShot.name);
        }

        public void Stop() { }
        public void Pause() { }
    }

    public struct AnimatorStateInfo
    {
        public float normalizedTime { get; internal set; }
    }

    /// <summary>A state plays over `length` seconds of the time the animator is enabled.</summary>
    public class Animator : Behaviour
    {
        public float length = 1f;
        internal readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        internal string state = "";
        float elapsed;

        public void SetBool(string name, bool value) => bools[name] = value;
        public void Play(string stateName) { state = stateName; elapsed = 0f; }
        public bool IsInTransition(int layerIndex) => false;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) =>
            new AnimatorStateInfo { normalizedTime = length > 0 ? elapsed / length : 1f };

        internal override void Tick(float deltaTime) => elapsed += deltaTime;
    }

    public class Material : Object
    {
        internal readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public void SetFloat(string name, float value) => floats[name] = value;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
    }

    public class MeshRenderer : Renderer { }

    public class Sprite : Object { }

    public class Texture : Object { }

    public class Texture2D : Texture { }
}
