// Stand-in for the Unity engine's rendering and sound. Nothing is drawn or heard: renderers,
// texts, textures, cameras, lights and particle emitters keep the state the scripts set, and an
// audio source's time runs on while it plays.
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width = 1, height = 1;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        /// <summary>
        /// Empty here, so the texture's pixels never change, whereas Unity copies the given screen
        /// area into the texture.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active { get; set; }
    }

    public class MovieTexture : Texture
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Material : Object
    {
        public Texture mainTexture;
        public Vector2 mainTextureOffset;
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
        public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }

        internal override Component Clone()
        {
            Renderer r = (Renderer)base.Clone();
            r.material = new Material { mainTexture = material.mainTexture, mainTextureOffset = material.mainTextureOffset, color = material.color };
            return r;
        }
    }

    public class MeshRenderer : Renderer { }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class GUIElement : Behaviour { }

    public class GUIText : GUIElement
    {
        public string text = "";
        public Material material = new Material();
        public Color color { get { return material.color; } set { material.color = value; } }
    }

    public class GUITexture : GUIElement
    {
        public Texture texture;
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        public Rect pixelInset;
    }

    public class GUISkin : Object { }

    public class Camera : Behaviour
    {
        public Color backgroundColor = Color.black;

        // The enabled camera tagged MainCamera.
        public static Camera main
        {
            get
            {
                return Scene.objects.Where(go => go.tag == "MainCamera" && go.activeInHierarchy)
                    .Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
            }
        }

        /// <summary>
        /// The screen position is ignored and the ray always runs along the transform's forward
        /// from its position, whereas Unity casts the ray through the given screen point.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 position) { return new Ray(transform.position, transform.forward); }
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
    }

    public class ParticleEmitter : Component
    {
        public bool emit = true;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void Clear() { }
    }

    public class AudioClip : Object
    {
        public float length { get; internal set; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float time;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            time = 0;
            isPlaying = clip != null;
        }

        public void Stop()
        {
            isPlaying = false;
            time = 0;
        }

        // Run by the frame loop: a clip plays for its length, then stops or loops.
        internal void Advance()
        {
            if (!isPlaying || !enabled || !gameObject.activeInHierarchy) return;
            time += Time.deltaTime;
            if (time < clip.length) return;
            if (loop) time -= clip.length;
            else Stop();
        }
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1f;
    }
}
