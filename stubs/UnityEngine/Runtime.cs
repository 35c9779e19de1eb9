/*
 * Stand-in for Unity's runtime services (no Unity here): frame time, held keys, the log,
 * PlayerPrefs kept in a plain text file, application quit and scene loading, and the camera,
 * sprite, animator, audio and tilemap components as plain values. Nothing is drawn or played.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime;
        public static float time;
    }

    public enum KeyCode
    {
        UpArrow,
        DownArrow
    }

    public static class Input
    {
        public static bool GetKey(KeyCode key)
        {
            return Engine.Keys.Contains(key);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    /// <summary>
    /// Ints, floats and strings by key, with Unity's defaults (0, 0 and ""); Save and Load use a
    /// text file of lines "type key value", such as "int coins 500".
    /// </summary>
    public static class PlayerPrefs
    {
        public static readonly SortedDictionary<string, object> Values = new SortedDictionary<string, object>(StringComparer.Ordinal);
        public static string FilePath = "playerprefs.txt";

        static T Get<T>(string key, T defaultValue)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
        }

        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { Values[key] = value; }
        public static void SetFloat(string key, float value) { Values[key] = value; }
        public static void SetString(string key, string value) { Values[key] = value; }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteAll() { Values.Clear(); }

        public static IEnumerable<string> Lines()
        {
            return Values.Select(kv => string.Format(CultureInfo.InvariantCulture, "{0} {1} {2}",
                kv.Value is int ? "int" : kv.Value is float ? "float" : "string", kv.Key, kv.Value));
        }

        public static void Save()
        {
            File.WriteAllLines(FilePath, Lines());
        }

        public static void Load()
        {
            Values.Clear();
            foreach (string line in File.ReadAllLines(FilePath).Where(l => l.Trim().Length > 0))
            {
                string[] p = line.Split(' ', 3);
                string value = p.Length > 2 ? p[2] : "";
                if (p[0] == "int")
                    SetInt(p[1], int.Parse(value, CultureInfo.InvariantCulture));
                else if (p[0] == "float")
                    SetFloat(p[1], float.Parse(value, CultureInfo.InvariantCulture));
                else
                    SetString(p[1], value);
            }
        }
    }

    public class AsyncOperation
    {
        internal string scene;
        public bool allowSceneActivation = true;
        internal bool loaded;

        /// <summary>
        /// Loading goes on between frames: 0 until a frame ends, then 0.9 while activation is held
        /// back; 1 once it is allowed.
        /// </summary>
        public float progress { get { return allowSceneActivation ? 1f : loaded ? 0.9f : 0f; } }
    }

    public static class Application
    {
        public static void Quit()
        {
            Engine.Quit = true;
        }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            return SceneManagement.SceneManager.LoadSceneAsync(name);
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public bool flipX;
        public int sortingOrder;
    }

    public class Animator : Behaviour
    {
        public readonly Dictionary<string, bool> Bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            Bools[name] = value;
        }
    }

    public class AudioSource : Behaviour
    {
        public void Play()
        {
        }
    }

    namespace SceneManagement
    {
        public enum LoadSceneMode
        {
            Single
        }

        /// <summary>
        /// A load takes effect when Engine settles it: at the end of the frame, or right after the
        /// host's command that asked for it.
        /// </summary>
        public static class SceneManager
        {
            public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
            {
                LoadSceneAsync(sceneName);
            }

            public static AsyncOperation LoadSceneAsync(string sceneName)
            {
                Engine.pending = new AsyncOperation { scene = sceneName };
                return Engine.pending;
            }
        }
    }

    namespace Audio
    {
        public class AudioMixer : Object
        {
            public readonly SortedDictionary<string, float> Values = new SortedDictionary<string, float>(StringComparer.Ordinal);

            public bool SetFloat(string name, float value)
            {
                Values[name] = value;
                return true;
            }
        }
    }

    namespace Tilemaps
    {
        public class Tile : Object
        {
        }

        public class Tilemap : Component
        {
            readonly Dictionary<Vector3Int, Tile> tiles = new Dictionary<Vector3Int, Tile>();

            public void SetTile(Vector3Int position, Tile tile)
            {
                if (tile == null)
                    tiles.Remove(position);
                else
                    tiles[position] = tile;
            }

            public Tile GetTile(Vector3Int position)
            {
                Tile tile;
                return tiles.TryGetValue(position, out tile) ? tile : null;
            }
        }
    }

    namespace Rendering
    {
        /// <summary>
        /// Only here so that the namespace, which LevelGenerator names, exists.
        /// </summary>
        public enum ShadowCastingMode
        {
            Off
        }
    }
}
