// Stand-in for Unity's Input: keys, mouse and the gyroscope, set by the start through PressKey and SetMouse.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Gyroscope
    {
        public bool enabled { get; set; }
        public Quaternion attitude { get { return Quaternion.identity; } }
    }

    public static class Input
    {
        // The frame in which each pressed key goes down; it is held for that frame and goes up on the next.
        static readonly Dictionary<KeyCode, int> keyDownFrame = new Dictionary<KeyCode, int>();
        static bool mouseDown;
        static int mouseEdgeFrame = -1;
        static readonly Gyroscope gyroscope = new Gyroscope();

        public static Gyroscope gyro { get { return gyroscope; } }
        public static Vector3 mousePosition { get; private set; }

        // Stand-in only: the key goes down on the next frame and up on the frame after.
        public static void PressKey(KeyCode key) { keyDownFrame[key] = Time.frameCount + 1; }

        // Stand-in only: moves the mouse (touch 0) and sets its button; a change is seen from the next frame.
        public static void SetMouse(Vector3 position, bool down)
        {
            mousePosition = position;
            if (down != mouseDown) { mouseDown = down; mouseEdgeFrame = Time.frameCount + 1; }
        }

        public static bool GetKeyDown(KeyCode key) { return keyDownFrame.TryGetValue(key, out int f) && f == Time.frameCount; }
        public static bool GetKeyUp(KeyCode key) { return keyDownFrame.TryGetValue(key, out int f) && f + 1 == Time.frameCount; }

        // No touch screen: no finger is ever down, and asking for one fails as Unity does out of range.
        public static int touchCount { get { return 0; } }
        public static Touch GetTouch(int index) { throw new System.ArgumentException("Index out of bounds."); }

        public static bool GetMouseButton(int button) { return button == 0 && (mouseDown ? Time.frameCount >= mouseEdgeFrame : Time.frameCount < mouseEdgeFrame); }
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown && Time.frameCount == mouseEdgeFrame; }

        static Input() { PlayerLoop.Resetting += Reset; }

        static void Reset()
        {
            keyDownFrame.Clear();
            mouseDown = false; mouseEdgeFrame = -1;
            mousePosition = Vector3.zero;
            gyroscope.enabled = false;
        }
    }
}
