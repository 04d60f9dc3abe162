// Stand-in for the Unity engine's rendering, animation, particles, lights and sound: plain components
// that keep what the game sets and reads, and draw or play nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
        public void SetColor(string property, Color value) { m_Colors[property] = value; }
        public Color GetColor(string property) { Color c; return m_Colors.TryGetValue(property, out c) ? c : Color.white; }
    }

    public class Renderer : Component
    {
        Material m_Material;
        public bool enabled = true;
        public Material material { get { return m_Material ?? (m_Material = new Material()); } set { m_Material = value; } }
        /// <summary>
        /// The bounds here are a box of lossyScale centred on the position, with no mesh and no
        /// rotation, unlike Unity, which bounds what the renderer draws in world space.
        /// </summary>
        public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public bool orthographic;
        public float orthographicSize = 1f;
        float aspect { get { return (float)Screen.width / Screen.height; } }

        /// <summary>Pixels from the bottom left, z the distance in front of the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float h = orthographic ? orthographicSize : l.z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            if (h == 0f) h = 1e-6f;
            return new Vector3((l.x / (h * aspect) + 1f) * 0.5f * Screen.width, (l.y / h + 1f) * 0.5f * Screen.height, l.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float h = orthographic ? orthographicSize : position.z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            Vector3 l = new Vector3((position.x / Screen.width * 2f - 1f) * h * aspect, (position.y / Screen.height * 2f - 1f) * h, position.z);
            return transform.position + transform.rotation * l;
        }

        public static Camera main
        {
            get
            {
                GameObject go = GameObject.FindWithTag("MainCamera");
                return go == null ? null : go.GetComponent<Camera>();
            }
        }
    }

    public class Skybox : Behaviour
    {
        public Material material;
    }

    public class Light : Behaviour
    {
        public Color color = Color.white;
    }

    public class Animation : Behaviour
    {
        /// <summary>The clip last played or faded to.</summary>
        public string m_Clip;
        public void CrossFade(string animation) { m_Clip = animation; }
        /// <summary>
        /// This always returns true, even for a name with no clip, where Unity returns false.
        /// </summary>
        public bool Play(string animation) { m_Clip = animation; return true; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
        /// <summary>
        /// The body is empty, so nothing plays and isPlaying is unchanged; Unity plays the clip
        /// once.
        /// </summary>
        public void PlayOneShot(AudioClip oneShot) { }
    }

    public class TextAsset : Object
    {
        public string text = "";
    }
}
