// Stand-in for the Unity engine: saved settings, the application, sound, animation and physics
// parts, each keeping what the game sets so that the example and the tests can read it.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory until the process ends; Unity saves them to disk.
        /// </summary>
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static IEnumerable<KeyValuePair<string, object>> All
        {
            get { return values; }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            object value;
            return values.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static string GetString(string key)
        {
            object value;
            return values.TryGetValue(key, out value) && value is string ? (string)value : "";
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
        }

        public static void DeleteAll()
        {
            values.Clear();
        }
    }

    public static class Application
    {
        /// <summary>Every address the game asked to open, in order.</summary>
        public static readonly List<string> openedURLs = new List<string>();
        public static bool quitRequested;

        public static void OpenURL(string url)
        {
            openedURLs.Add(url);
        }

        public static void Quit()
        {
            quitRequested = true;
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;
        /// <summary>How many one-shot sounds it has played.</summary>
        public int shots;

        public void Play()
        {
            // Stays true until Stop is called; Unity turns isPlaying off when the clip ends.
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip clip)
        {
            shots++;
        }
    }

    public class Animator : Behaviour
    {
        public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            bool value;
            return bools.TryGetValue(name, out value) && value;
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class Collider : Component
    {
    }
}
