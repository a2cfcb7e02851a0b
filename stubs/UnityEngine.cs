// Stand-in for the Unity engine: only the members that the scripts in src/ and Program.cs call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        /// <summary>
        /// Only null counts as false here, unlike Unity, where a destroyed object also counts as
        /// false.
        /// </summary>
        public static implicit operator bool(Object o) => o is not null;
    }

    public class Component : Object
    {
        public GameObject gameObject;
    }

    public class MonoBehaviour : Component
    {
        /// <summary>
        /// Waits in real time on a new thread and calls the method there, unlike Unity, which waits
        /// in scaled time on the main thread.
        /// </summary>
        public void Invoke(string methodName, float time) =>
            new Thread(() => { Thread.Sleep((int)(time * 1000)); Call(methodName); }).Start();

        internal void Call(string methodName) =>
            GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
    }

    public class GameObject : Object
    {
        public string name;
        public bool activeSelf { get; private set; } = true;
        readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            SceneManager.loaded.Add(this);
        }

        /// <summary>
        /// Only sets the flag, unlike Unity, which also calls OnEnable or OnDisable on the object's
        /// scripts.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public static GameObject Find(string name) => SceneManager.loaded.Find(o => o.activeSelf && o.name == name);

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        // Calls the named method, private ones included, on every script of this object.
        public void SendMessage(string methodName)
        {
            foreach (var script in components.OfType<MonoBehaviour>()) script.Call(methodName);
        }
    }

    public class AudioSource : Component
    {
        public bool isPlaying;

        // No sound device here: playing only marks the source.
        public void Play() => isPlaying = true;
    }

    public class RectTransform : Component
    {
        public Vector2 sizeDelta;
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    // Kept in a file in the working folder, so that settings last from one launch to the next.
    public static class PlayerPrefs
    {
        const string file = "playerprefs.txt";

        static Dictionary<string, int> Read() => File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static bool HasKey(string key) => Read().ContainsKey(key);

        public static int GetInt(string key) => Read().GetValueOrDefault(key);

        public static void SetInt(string key, int value)
        {
            var prefs = Read();
            prefs[key] = value;
            File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static event Action quitting;

        public static void OpenURL(string url) => Debug.Log("open url " + url);

        public static void Quit() => quitting?.Invoke();
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public static class Time
    {
        public static float timeScale = 1f;
    }

    public enum KeyCode { None = 0, Escape = 27 }

    public static class Input
    {
        // The key that the player presses in the current frame.
        public static KeyCode keyDown;

        public static bool GetKeyDown(KeyCode key) => keyDown == key;
    }
}

namespace UnityEngine.UI { }

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal static readonly List<GameObject> loaded = new List<GameObject>();

        // Unloads the objects of the scene loaded before; new objects go into the scene loaded now.
        public static void LoadScene(string sceneName)
        {
            Debug.Log("load scene " + sceneName);
            // Clears at once, unlike Unity, which finishes the load in a later frame.
            loaded.Clear();
        }
    }
}
