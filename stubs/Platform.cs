// Stand-in for the Unity engine's platform and scene components (UnityEngine: Screen, Input, Cursor, Application, Debug, QualitySettings,
// SystemInfo, Camera, Canvas, CanvasGroup, CanvasRenderer, Renderer, SpriteRenderer, Collider2D, PolygonCollider2D, Animator), and the
// device stand-ins: Microphone (no device connected) and ScreenCapture (a blank PNG of the screen's size).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Screen
    {
        public static int width = 1920, height = 1080;
    }

    /// <summary>The pointer and axes; the host sets them.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static readonly bool[] mouseButtons = new bool[3];
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0;
    }

    public enum CursorMode { Auto, ForceSoftware }

    public static class Cursor
    {
        public static bool visible = true;
        /// <summary>The system cursor's image: nothing is drawn.</summary>
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode mode) { }
    }

    public static class Application
    {
        /// <summary>The folder named by the UNITY_PERSISTENT_DATA_PATH setting, else one under the system's temp folder.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path)) path = Path.Combine(Path.GetTempPath(), "course-book-data");
                Directory.CreateDirectory(path);
                return path;
            }
        }
        public static int targetFrameRate = -1;
        /// <summary>The addresses the program asked the system to open, in order.</summary>
        public static readonly List<string> openedURLs = new List<string>();
        public static void OpenURL(string url) { openedURLs.Add(url); Debug.Log("OpenURL " + url); }
    }

    public static class Debug
    {
        /// <summary>Where log lines go; the host may point it elsewhere.</summary>
        public static Action<string> logger = s => { };
        public static void Log(object message) => logger(message?.ToString() ?? "Null");
        public static void LogError(object message) => logger("Error: " + message);
        public static void LogException(Exception e) { logger("Exception: " + e); exceptions.Add(e); }
        public static readonly List<Exception> exceptions = new List<Exception>();
    }

    public static class QualitySettings { public static int vSyncCount = 1; }

    public static class SystemInfo { public static string operatingSystem => Environment.OSVersion.ToString(); }

    /// <summary>Device stand-in: this machine has no microphone.</summary>
    public static class Microphone
    {
        public static string[] devices => new string[0];
        public static bool IsRecording(string deviceName) => false;
    }

    /// <summary>Device stand-in: nothing is rendered, so the capture is a blank PNG of the screen's size, written at the end of the frame.</summary>
    public static class ScreenCapture
    {
        public static void CaptureScreenshot(string filename)
        {
            string path = Path.IsPathRooted(filename) ? filename : Path.Combine(Directory.GetCurrentDirectory(), filename);
            Action<float> hook = null;
            hook = dt => { Engine.frameHooks.Remove(hook); File.WriteAllBytes(path, new Texture2D(Screen.width, Screen.height).EncodeToPNG()); };
            Engine.frameHooks.Add(hook);
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5, fieldOfView = 60;
        /// <summary>Screen pixels to world units through an orthographic view centred on the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float unitsPerPixel = 2 * orthographicSize / Screen.height;
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * unitsPerPixel, c.y + (p.y - Screen.height / 2f) * unitsPerPixel, c.z + p.z);
        }
    }

    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

    public class Canvas : Behaviour
    {
        public RenderMode renderMode;
        public static void ForceUpdateCanvases() { }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
        public bool interactable = true, blocksRaycasts = true;
    }

    public class CanvasRenderer : Component
    {
        [NonSerialized] float alphaValue = 1;
        public float GetAlpha() => alphaValue;
        public void SetAlpha(float alpha) => alphaValue = alpha;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Collider2D : Behaviour { }
    public class PolygonCollider2D : Collider2D { }
    public class BoxCollider2D : Collider2D { }

    /// <summary>Holds the parameters the scripts set; no animation clip is played.</summary>
    public class Animator : Behaviour
    {
        [NonSerialized] readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && (bool)v;
    }
}
