// Stand-in for the Unity engine (not on these machines, not rebuilt): rendering, sound, animation,
// UI and navigation as plain holders of what the scripts set. Nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object { }
    public class AudioClip : Object { }

    public class Shader : Object
    {
        internal static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
        internal static readonly Dictionary<string, Shader> loaded = new Dictionary<string, Shader>();

        public static int PropertyToID(string name)
        {
            if (!ids.TryGetValue(name, out int id))
            {
                ids[name] = id = ids.Count + 1;
            }
            return id;
        }

        /// <summary>Null for a shader that is not there (see EngineHost.AddShader).</summary>
        public static Shader Find(string name) => loaded.TryGetValue(name, out var shader) ? shader : null;
    }

    public class Material : Object
    {
        readonly Dictionary<int, float> floats = new Dictionary<int, float>();
        public Texture mainTexture;

        public Material(Shader shader) { }

        public void SetFloat(int nameID, float value) { floats[nameID] = value; }
        public float GetFloat(int nameID) => floats.TryGetValue(nameID, out float value) ? value : 0f;
    }

    public class Renderer : Component
    {
        public Material material;
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    public class Light : Component
    {
        public Color color = Color.white;
    }

    public static class RenderSettings
    {
        public static Material skybox;
        public static Color ambientLight;
    }

    public class AudioListener : Behaviour { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// isPlaying stays true once set, because no clip ever ends here. In Unity it turns false
        /// when a non-looping clip finishes.
        /// </summary>
        public void Play() { isPlaying = clip; }
        public void PlayOneShot(AudioClip clip) { }
    }

    public class Animation : Behaviour
    {
        string playing;

        public void Play(string animation) { playing = animation; }
        public bool IsPlaying(string animation) => playing == animation;
    }

    public class Animator : Behaviour { }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        float fill = 1f;

        /// <summary>Kept within 0..1.</summary>
        public float fillAmount
        {
            get { return fill; }
            set { fill = Mathf.Clamp(value, 0f, 1f); }
        }
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public Vector3 destination { get; private set; }

        /// <summary>
        /// Only records the target and returns true, whereas Unity's agent also plans a path and
        /// moves along it.
        /// </summary>
        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }
    }
}
