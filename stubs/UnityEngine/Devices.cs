// Stand-in for the game engine (not the engine itself): time, keyboard, log, screen, GUI,
// PlayerPrefs, inspector attributes, and the devices (colliders, renderers, animator, camera,
// sound) that keep the values set on them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float fixedDeltaTime = 0.02f;

        /// <summary>
        /// 1 / Application.targetFrameRate (1/60 while it is unset); fixedDeltaTime in FixedUpdate.
        /// </summary>
        public static float deltaTime => Engine.inFixedStep ? fixedDeltaTime : 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60);
        public static float fixedTime => (float)Engine.fixedTime;
        public static float realtimeSinceStartup => (float)Engine.clock.Elapsed.TotalSeconds;
    }

    public enum KeyCode
    {
        A, D, M, N, Q, S, W, Z, Space, Return, Keypad0, KeypadPeriod, UpArrow, DownArrow, LeftArrow, RightArrow
    }

    public static class Input
    {
        internal static HashSet<KeyCode> down = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool anyKeyDown => down.Count > 0;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine(message);
    }

    public static class Application
    {
        public static int targetFrameRate = -1;

        public static void Quit() => Engine.quit = true;
    }

    public static class Cursor
    {
        public static bool visible = true;
    }

    public static class Screen
    {
        public static int width => 1920;
        public static int height => 1080;
    }

    public enum TextAnchor
    {
        MiddleCenter
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public int fontSize;
        public TextAnchor alignment;
        public GUIStyleState normal = new GUIStyleState();
    }

    /// <summary>
    /// Records what OnGUI draws. There is no mouse, so no button is ever clicked.
    /// </summary>
    public static class GUI
    {
        public static void Label(Rect position, string text)
        {
            Engine.drawn.Add("label " + position.x + "," + position.y + ": " + text);
        }

        public static void Label(Rect position, string text, GUIStyle style)
        {
            Label(position, text);
        }

        public static bool Button(Rect position, string text, GUIStyle style)
        {
            Engine.drawn.Add(text == string.Empty ? "box " + position.x + "," + position.y + " " + position.width + "x" + position.height : "button " + position.x + "," + position.y + ": " + text);
            return false;
        }
    }

    /// <summary>
    /// Keys and values in a plain file, read at first use and written on each Set.
    /// </summary>
    public static class PlayerPrefs
    {
        public static string path = "PlayerPrefs.txt";
        static Dictionary<string, string> values;
        static string readFrom;

        static Dictionary<string, string> Values
        {
            get
            {
                if (readFrom != path)
                {
                    values = File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('\t', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
                    readFrom = path;
                }
                return values;
            }
        }

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static int GetInt(string key) => int.Parse(Values[key]);
        public static string GetString(string key) => Values[key];
        public static void SetInt(string key, int value) => SetString(key, value.ToString());

        public static void SetString(string key, string value)
        {
            Values[key] = value;
            File.WriteAllLines(path, values.Select(p => p.Key + "\t" + p.Value));
        }
    }

    public class HideInInspector : Attribute
    {
    }

    public class SerializeField : Attribute
    {
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    public enum Space
    {
        World, Self
    }

    public enum SendMessageOptions
    {
        RequireReceiver, DontRequireReceiver
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public class Material
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public struct AnimatorStateInfo
    {
        public float length;
    }

    public class Animator : Behaviour
    {
        public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public string playing;

        public void SetBool(string name, bool value) => bools[name] = value;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo();
        public void Play(string stateName, int layer, float normalizedTime) => playing = stateName;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
        }
    }
}
