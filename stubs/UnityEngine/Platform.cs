// Stand-in for the Unity engine's platform side: Application (settable paths), Screen (settable size),
// Debug (to standard error), Input (a tap from Engine.Tap reads as a mouse press in the next frame),
// inspector attributes, and the scene components Canvas, Camera, AudioSource, Animator (with AnimatorStateInfo),
// plus ICanvasRaycastFilter and RectTransformUtility for a screen-space overlay canvas (world == screen).
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        static string _dataPath, _persistentDataPath, _streamingAssetsPath;
        public static string dataPath
        {
            get => _dataPath ?? Path.Combine(Directory.GetCurrentDirectory(), "Assets");
            set => _dataPath = value;
        }
        public static string persistentDataPath
        {
            get
            {
                if (_persistentDataPath != null) return _persistentDataPath;
                var p = Path.Combine(Path.GetTempPath(), "unity-persistent");
                Directory.CreateDirectory(p);
                return p;
            }
            set => _persistentDataPath = value;
        }
        public static string streamingAssetsPath
        {
            get => _streamingAssetsPath ?? dataPath + "/StreamingAssets";
            set => _streamingAssetsPath = value;
        }
        public static void Quit() => Engine.QuitRequested = true;
        /// <summary>
        /// Unity opens the address in the system browser; this stub only writes it to standard
        /// output.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("[url] " + url);
    }

    public static class Screen
    {
        /// <summary>
        /// Unity's Screen.width and Screen.height are read-only and report the real window, while
        /// this stub's are settable and start at fixed values.
        /// </summary>
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 2340;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message ?? "Null");
        public static void LogWarning(object message) => Console.Error.WriteLine("Warning: " + (message ?? "Null"));
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + (message ?? "Null"));
        public static void LogException(Exception exception) => Console.Error.WriteLine("Exception: " + exception);
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase { get; set; }
        public Vector2 position { get; set; }
    }

    public static class Input
    {
        internal static int pressFrame = -1;
        internal static bool Pressed => Engine.frameCount == pressFrame;
        public static bool GetMouseButtonDown(int button) => button == 0 && Pressed;
        /// <summary>
        /// In this stub no touches ever exist: touchCount is always 0, and a tap arrives only as a
        /// left mouse press.
        /// </summary>
        public static int touchCount => 0;
        public static Touch GetTouch(int index) => default;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class PropertyAttribute : Attribute { }

    public class HeaderAttribute : PropertyAttribute
    {
        public readonly string header;
        public HeaderAttribute(string header) { this.header = header; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    public interface ICanvasRaycastFilter
    {
        bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
    }

    public static class RectTransformUtility
    {
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            var c = new Vector3[4];
            rect.GetWorldCorners(c);
            return screenPoint.x >= c[0].x && screenPoint.x <= c[2].x && screenPoint.y >= c[0].y && screenPoint.y <= c[2].y;
        }

        /// <summary>local = point - the rect's world position.</summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = screenPoint - (Vector2)rect.position;
            return true;
        }
    }

    public sealed class Canvas : Behaviour { }

    public sealed class Camera : Behaviour { }

    /// <summary>Play makes the named state the current one; the stand-in has no clips to evaluate.</summary>
    public sealed class Animator : Behaviour
    {
        string state = "";
        public void Play(string stateName, int layer, float normalizedTime) { state = stateName; }
        /// <summary>
        /// Unity's Animator.Update advances the state machine by deltaTime; this stub's body is
        /// empty, so only Play changes the state.
        /// </summary>
        public void Update(float deltaTime) { }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo(state); }
    }

    public struct AnimatorStateInfo
    {
        readonly string state;
        public AnimatorStateInfo(string state) { this.state = state; }
        public bool IsName(string name) { return state == name; }
    }

    /// <summary>Play marks it playing for the clip's length in game time.</summary>
    public sealed class AudioSource : Behaviour
    {
        [SerializeField] AudioClip m_Clip;
        [SerializeField] float m_Volume = 1;
        double playEnd = -1;
        public AudioClip clip { get => m_Clip; set => m_Clip = value; }
        public float volume { get => m_Volume; set => m_Volume = Mathf.Clamp(value, 0, 1); }
        public bool isPlaying => Engine.time < playEnd;
        public void Play() { if (m_Clip != null) playEnd = Engine.time + m_Clip.length; }
    }
}
