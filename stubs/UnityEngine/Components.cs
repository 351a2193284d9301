// A plain stand-in for the Unity engine's built-in components and services (colliders, sprites, sound,
// Animator, Input, PlayerPrefs, Application, Debug): only the members the game's scripts call, plus
// what a scene builder needs to set them up. Not Unity's code; nothing is drawn or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public Vector2 offset;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    /// <summary>Art is a blank placeholder that only carries its name.</summary>
    public class Sprite : Object
    {
        public Sprite() { }
        public Sprite(string name) { this.name = name; }
    }

    /// <summary>Sound is a blank placeholder that only carries its name.</summary>
    public class AudioClip : Object
    {
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name };
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        public bool isPlaying;

        public void Play() { isPlaying = true; }
        public void Pause() { isPlaying = false; }
        public void Stop() { isPlaying = false; }
    }

    public class AnimationEvent
    {
        public float time;
        public string functionName;
    }

    /// <summary>One state of an Animator: the scale its clip leaves the object at, and its events.</summary>
    public class AnimatorState
    {
        public string name;
        public bool setsScale;
        public Vector3 scale;
        public List<AnimationEvent> events = new List<AnimationEvent>();
    }

    /// <summary>
    /// Records the state a trigger moves to and fires that state's animation events after their time
    /// (SendMessage to the object's scripts); the default state plays whenever the object is activated.
    /// </summary>
    public class Animator : Behaviour
    {
        public string defaultState = "Idle";
        public List<AnimatorState> states = new List<AnimatorState>();
        internal int generation;
        string current;

        public string currentState { get { return current ?? defaultState; } }

        public AnimatorState AddState(string stateName)
        {
            AnimatorState s = new AnimatorState { name = stateName };
            states.Add(s);
            return s;
        }

        public void SetTrigger(string name) { Play(name); }

        internal void PlayDefault() { Play(defaultState); }

        void Play(string stateName)
        {
            current = stateName;
            generation++;
            AnimatorState s = states.Find(st => st.name == stateName);
            if (s == null) return;
            if (s.setsScale) transform.localScale = s.scale;
            foreach (AnimationEvent e in s.events) Engine.ScheduleAnimationEvent(this, e.time, e.functionName);
        }
    }

    public enum KeyCode { None, Space }

    public static class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        public static Vector3 mousePosition;

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static void PressKey(KeyCode key) { down.Add(key); }
        internal static void EndFrame() { down.Clear(); }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue)
        {
            string v;
            return values.TryGetValue(key, out v) ? v : defaultValue;
        }
        public static void SetString(string key, string value) { values[key] = value; }
    }

    public static class Application
    {
        /// <summary>Opens the named scene at the end of the frame.</summary>
        public static void LoadLevel(string name) { Engine.RequestScene(name); }

        public static void Quit() { Engine.quitRequested = true; }
    }

    public static class Debug
    {
        public static void LogError(object message) { Engine.log("Error: " + message); }
        public static void LogException(Exception e) { Engine.LogException(e); }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Application.LoadLevel(sceneName); }
    }
}
