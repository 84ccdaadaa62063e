// Stand-in for UnityEngine.Input: the pointer (mouse button 0 or a touch), fed by the host before
// each frame.
namespace UnityEngine
{
    public static class Input
    {
        private static bool pressed;
        private static bool wasPressed;
        private static bool nextPressed;
        private static Vector3 nextPosition;

        public static Vector3 mousePosition { get; private set; }

        /// <summary>
        /// The pointer's state for the next frame.
        /// </summary>
        public static void SetPointer(bool isPressed, Vector3 position)
        {
            nextPressed = isPressed;
            nextPosition = position;
        }

        internal static void NextFrame()
        {
            wasPressed = pressed;
            pressed = nextPressed;
            mousePosition = nextPosition;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && pressed && !wasPressed;
        }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && pressed;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && !pressed && wasPressed;
        }
    }
}
