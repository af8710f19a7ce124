// Stand-in for the smaller parts of the Unity engine (UnityEngine) that the game's scripts call:
// time, logging, gizmos (no renderer: they draw nothing), application, cursor, camera, animator,
// sprite, canvas group and the inspector attributes.
using System;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Both are the loop's one fixed step here, unlike Unity, where deltaTime is each frame's
        /// measured time.
        /// </summary>
        public static float deltaTime => Engine.StepTime;
        public static float fixedDeltaTime => Engine.StepTime;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void Log(object message, Object context) => Log(message);

        public static void LogError(object message) => Console.WriteLine("Error: " + message);

        public static void LogError(object message, Object context) => LogError(message);

        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration)
        {
        }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }

        public static void DrawSphere(Vector3 center, float radius)
        {
        }

        public static void DrawWireSphere(Vector3 center, float radius)
        {
        }

        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }

        public static void DrawWireCube(Vector3 center, Vector3 size)
        {
        }
    }

    public static class Application
    {
        public static bool isPlaying => true;

        public static void Quit() => EngineHost.HasQuit = true;
    }

    public enum CursorLockMode
    {
        None,
        Locked
    }

    public static class Cursor
    {
        public static CursorLockMode lockState { get; set; }
    }

    public class Camera : Behaviour
    {
    }

    public class Animator : Behaviour
    {
        /// <summary>
        /// string.GetHashCode may change between runs in .NET, unlike Unity's stable hash;
        /// SetTrigger below does nothing.
        /// </summary>
        public static int StringToHash(string name) => name.GetHashCode();

        public void SetTrigger(int id)
        {
        }
    }

    public class Sprite : Object
    {
    }

    public class CanvasGroup : Behaviour
    {
        private float _alpha = 1;

        public float alpha
        {
            get => _alpha;
            set => _alpha = Mathf.Clamp(value, 0, 1);
        }
    }

    public class SerializeField : Attribute
    {
    }

    public class HideInInspector : Attribute
    {
    }

    public class DisallowMultipleComponent : Attribute
    {
    }

    public class SelectionBase : Attribute
    {
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type)
        {
        }
    }

    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
        public int order { get; set; }
    }
}
