// A plain stand-in for the Unity engine: renderers, materials, text, animation and audio keep their
// state; nothing is drawn or heard.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object { }

    public class Material : Object
    {
        public Texture mainTexture;
        public Material(string name) { this.name = name; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
        public Vector3 size = Vector3.one;
        public Bounds bounds => new Bounds(transform.position, size);
    }

    public class MeshRenderer : Renderer { }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class AnimationEvent
    {
        public string functionName;
        public int intParameter;
        public float time;
    }

    public class AnimationClip : Object
    {
        public float length;
        internal readonly List<AnimationEvent> events = new List<AnimationEvent>();
        public void AddEvent(AnimationEvent evt) => events.Add(evt);
    }

    public class AnimationState
    {
        internal AnimationClip clip;
        internal bool playing;
        public float speed = 1.0f;
        public float time;
        public string name => clip.name;
        public float length => clip.length;
    }

    public class Animation : Behaviour
    {
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        /// <summary>A clip that was never added is a blank placeholder of length 0.</summary>
        public AnimationState this[string name]
        {
            get
            {
                if (!states.TryGetValue(name, out AnimationState s)) states[name] = s = new AnimationState { clip = new AnimationClip { name = name } };
                return s;
            }
        }

        public void AddClip(AnimationClip clip, string newName) => states[newName] = new AnimationState { clip = clip };

        public bool isPlaying => states.Values.Any(s => s.playing);
        public string playing => states.Values.FirstOrDefault(s => s.playing)?.name;

        /// <summary>
        /// A clip that was never added still plays as a placeholder, and Play returns true, where
        /// Unity returns false.
        /// </summary>
        public bool Play(string animation)
        {
            foreach (AnimationState s in states.Values) s.playing = false;
            this[animation].playing = true;
            return true;
        }

        public void Rewind()
        {
            foreach (AnimationState s in states.Values) s.time = 0.0f;
        }

        /// <summary>Moves the playing clips on and sends the events they pass; a clip stops at its end.</summary>
        internal void Advance(float deltaTime)
        {
            foreach (AnimationState s in states.Values.Where(s => s.playing).ToList())
            {
                float from = s.time;
                s.time += deltaTime * s.speed;
                foreach (AnimationEvent e in s.clip.events.Where(e => e.time > from && e.time <= s.time).ToList())
                    gameObject.SendMessage(e.functionName, e.intParameter, SendMessageOptions.DontRequireReceiver);
                if (s.time >= s.length)
                {
                    s.playing = false;
                    s.time = 0.0f;
                }
            }
        }

        internal override Component Copy()
        {
            var copy = (Animation)base.Copy();
            copy.states = states.ToDictionary(kv => kv.Key, kv => new AnimationState { clip = kv.Value.clip, speed = kv.Value.speed });
            return copy;
        }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1.0f;
        public bool isPlaying;

        /// <summary>
        /// Play only sets the flag, so isPlaying never turns false at the clip's end, unlike Unity.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Pause() => isPlaying = false;
        public void UnPause() => isPlaying = clip != null;
        /// <summary>
        /// This does nothing, where Unity plays the clip.
        /// </summary>
        public void PlayOneShot(AudioClip oneShot) { }
    }
}
