// Stand-in for the Unity engine: Input (mouse, touches, accelerometer set by the host) and the
// physics queries, which hit the object under the player's finger (StandIn.Engine.Pointer) unless a
// screen-covering collider lies in front of it.
using StandIn;

namespace UnityEngine
{
    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

    public struct Touch
    {
        internal int m_FingerId;
        internal Vector2 m_Position;
        internal TouchPhase m_Phase;
        public int fingerId { get { return m_FingerId; } }
        public Vector2 position { get { return m_Position; } }
        public TouchPhase phase { get { return m_Phase; } }
    }

    public static class Input
    {
        internal static bool s_Held, s_Down;
        internal static Vector3 s_MousePosition, s_Acceleration;
        internal static Touch[] s_Touches = new Touch[0];

        public static Vector3 mousePosition { get { return s_MousePosition; } }
        public static bool GetMouseButton(int button) { return button == 0 && s_Held; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && s_Down; }
        public static Touch[] touches { get { return (Touch[])s_Touches.Clone(); } }
        public static int touchCount { get { return s_Touches.Length; } }
        public static Touch GetTouch(int index) { return s_Touches[index]; }
        public static Vector3 acceleration { get { return s_Acceleration; } }

        internal static void EndFrame() { s_Down = false; }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, Mathf.Infinity); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit { m_Collider = Engine.Hit<Collider>() };
            return hitInfo.m_Collider != null;
        }
    }

    public static class Physics2D
    {
        /// <summary>
        /// The point is ignored here, unlike Unity, which tests that point.
        /// </summary>
        public static Collider2D OverlapPoint(Vector2 point) { return Engine.Hit<Collider2D>(); }
    }
}
