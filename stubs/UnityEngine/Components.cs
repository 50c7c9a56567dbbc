// Stand-in for the Unity engine: colliders, renderers, camera, light, animation, particles, text mesh
// and the assets they point at. Nothing is drawn; each keeps the state the game sets and reads.
using StandIn;

namespace UnityEngine
{
    public class Collider : Component
    {
        internal bool m_Enabled = true;
        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
    }
    public sealed class BoxCollider : Collider { }

    public class Collider2D : Behaviour { }
    public sealed class BoxCollider2D : Collider2D { }

    public class Renderer : Component
    {
        bool m_Enabled = true;
        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        public Bounds bounds
        {
            // Bounds here is an empty box at the object's position, while Unity gives the
            // world-space box around what the renderer draws.
            get { Vector3 p = transform.position; return new Bounds { min = p, max = p }; }
        }
        Material m_Material;
        public Material material { get { return m_Material ?? (m_Material = new Material()); } }
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; }
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public sealed class LineRenderer : Renderer
    {
        public void SetPosition(int index, Vector3 position) { }
    }

    public sealed class Camera : Behaviour
    {
        /// <summary>MainCamera のタグが付いた有効なカメラ</summary>
        public static Camera main
        {
            get
            {
                foreach (Camera c in Object.FindObjectsOfType<Camera>())
                    if (c.enabled && c.gameObject.tag == "MainCamera") return c;
                return null;
            }
        }
        // 画面の座標とワールドの座標は同じにしておく
        public Ray ScreenPointToRay(Vector3 pos) { return new Ray(pos, new Vector3(0, 0, 1)); }
        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
        public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
    }

    public sealed class Light : Behaviour
    {
        public float spotAngle { get; set; } = 30f;
    }

    public sealed class AnimationClip : Object { }

    public sealed class Animation : Behaviour
    {
        /// <summary>クリップの長さは分からないので、再生は 1 秒かかることにする</summary>
        const float Length = 1f;
        float m_Until = -1f;
        AnimationClip m_Clip;

        public AnimationClip clip { get { return m_Clip ?? (m_Clip = new AnimationClip { name = name }); } }
        public bool isPlaying { get { return Time.time < m_Until; } }
        public bool Play() { return Play(clip.name); }
        /// <summary>
        /// The name is ignored and the call always returns true, while Unity plays the named clip
        /// and returns false when there is no such clip.
        /// </summary>
        public bool Play(string animation)
        {
            m_Until = Time.time + Length;
            return true;
        }
        public void Stop() { m_Until = -1f; }
    }

    public class Animator : Behaviour
    {
        public string State { get; private set; }
        public void Play(string stateName) { State = stateName; }
        /// <summary>
        /// This stub records the parameter as the current state text, while Unity's SetBool only
        /// sets an animator parameter and leaves the state to transitions.
        /// </summary>
        public void SetBool(string name, bool value) { State = name + "=" + value; }
        public void Stop() { State = null; }
    }

    public sealed class ParticleSystem : Component
    {
        public struct EmissionModule
        {
            internal ParticleSystem m_System;
            public bool enabled { get { return m_System.m_Emitting; } set { m_System.m_Emitting = value; } }
        }
        internal bool m_Emitting = true;
        public bool isPlaying { get; private set; }
        public EmissionModule emission { get { return new EmissionModule { m_System = this }; } }
        public float duration { get { return 1f; } }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void Simulate(float t) { }
    }

    public sealed class TextMesh : Component
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.white;
    }

    public sealed class Sprite : Object { }

    public class Material : Object
    {
        public Color color { get; set; } = Color.white;
        public void SetTextureOffset(string name, Vector2 value) { }
    }
}
