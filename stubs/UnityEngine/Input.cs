// Stand-in for UnityEngine.Input: keys, mouse and touches are state the host or a test sets;
// a Down/Up is seen only during the frame (Time.frameCount) in which it was set.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        private static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        private static readonly Dictionary<KeyCode, int> downFrame = new Dictionary<KeyCode, int>();
        private static readonly Dictionary<KeyCode, int> upFrame = new Dictionary<KeyCode, int>();
        private static readonly List<Touch> touchList = new List<Touch>();

        public static Vector3 mousePosition { get; set; }

        public static int touchCount => touchList.Count;

        public static Touch GetTouch(int index) => touchList[index];

        /// <summary>Replaces the current touches.</summary>
        public static void SetTouches(params Touch[] touches)
        {
            touchList.Clear();
            touchList.AddRange(touches);
        }

        /// <summary>Presses or releases a key; the change shows in GetKeyDown/GetKeyUp during the current frame,
        /// or the next one when set between frames.</summary>
        public static void SetKey(KeyCode key, bool pressed)
        {
            int frame = Engine.InFrame ? Time.frameCount : Time.frameCount + 1;
            if (pressed && held.Add(key))
            {
                downFrame[key] = frame;
            }
            else if (!pressed && held.Remove(key))
            {
                upFrame[key] = frame;
            }
        }

        public static void SetMouseButton(int button, bool pressed) => SetKey(KeyCode.Mouse0 + button, pressed);

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => downFrame.TryGetValue(key, out int f) && f == Time.frameCount;
        public static bool GetKeyUp(KeyCode key) => upFrame.TryGetValue(key, out int f) && f == Time.frameCount;
        public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonUp(int button) => GetKeyUp(KeyCode.Mouse0 + button);

        /// <summary>Clean state (Engine.Reset).</summary>
        public static void ResetState()
        {
            held.Clear();
            downFrame.Clear();
            upFrame.Clear();
            touchList.Clear();
            mousePosition = Vector3.zero;
        }
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
    }
}
