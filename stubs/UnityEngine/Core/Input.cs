// Stand-in for UnityEngine's Input (Unity engine is not served by any registry): the mouse buttons and position, set by the
// host; the down and up flags last one frame.
namespace UnityEngine
{
    public static class Input
    {
        private static readonly bool[] held = new bool[3];
        private static readonly bool[] down = new bool[3];
        private static readonly bool[] up = new bool[3];

        public static Vector3 mousePosition = Vector3.zero;

        public static bool GetMouseButton(int button) { return held[button]; }
        public static bool GetMouseButtonDown(int button) { return down[button]; }
        public static bool GetMouseButtonUp(int button) { return up[button]; }

        // Host side: presses or releases a button before the next frame.
        public static void SetMouseButton(int button, bool isHeld)
        {
            if (held[button] == isHeld)
            {
                return;
            }
            held[button] = isHeld;
            if (isHeld)
            {
                down[button] = true;
            }
            else
            {
                up[button] = true;
            }
        }

        internal static void EndFrame()
        {
            for (int i = 0; i < down.Length; i++)
            {
                down[i] = false;
                up[i] = false;
            }
        }

        internal static void Reset()
        {
            EndFrame();
            for (int i = 0; i < held.Length; i++)
            {
                held[i] = false;
            }
            mousePosition = Vector3.zero;
        }
    }
}
