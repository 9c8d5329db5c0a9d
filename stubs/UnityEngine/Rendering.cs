// Stand-in for the Unity engine (UnityEngine): renderers, colliders, text, particles, audio and
// asset types. They hold their state (enabled, colour, sprite, text, clips played) and render,
// collide and play nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Color color { get; set; } = Color.white;
        public Sprite sprite { get; set; }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class Collider2D : Behaviour
    {
    }

    public class Collision2D
    {
    }

    public class TextMesh : Component
    {
        public string text { get; set; } = "";
    }

    public class ParticleSystem : Component
    {
    }

    public class AudioSource : Behaviour
    {
        /// <summary>Stand-in only (not Unity API): the clips PlayOneShot was given, in order.</summary>
        public List<AudioClip> PlayedClips { get; private set; } = new List<AudioClip>();

        /// <summary>Records the clip as played; a null clip is ignored.</summary>
        public void PlayOneShot(AudioClip clip)
        {
            if (!(clip is null))
            {
                PlayedClips.Add(clip);
            }
        }

        internal override Component CloneComponent()
        {
            var copy = (AudioSource)base.CloneComponent();
            copy.PlayedClips = new List<AudioClip>();
            return copy;
        }
    }

    public class AudioClip : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class Texture2D : Object
    {
    }

    public class Material : Object
    {
    }

    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text ?? "";
        }

        public string text { get; }
    }

    public class ScriptableObject : Object
    {
    }

    public class GUISkin : ScriptableObject
    {
    }

    public class GUIStyle
    {
    }

    public sealed class RenderSettings : Object
    {
        public static Color ambientLight { get; set; } = Color.white;
    }
}
