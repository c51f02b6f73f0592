// Stand-in for the Unity engine: the sound, animation and rendering components the scripts touch.
using System.Collections.Immutable;

namespace UnityEngine {
    /// <summary>A speaker: each Play of a clip is told to the host (Host.Played).</summary>
    public sealed class AudioSource : Behaviour {
        bool playing;
        double startedAt;

        public AudioClip clip { get; set; }

        public bool loop { get; set; }

        /// <summary>A Play is on and its clip's length has not passed in game time.</summary>
        public bool isPlaying => playing && clip != null && (loop || Host.now + Host.Eps < startedAt + clip.length);

        public void Play() {
            if (clip == null) {
                return;
            }
            playing = true;
            startedAt = Host.now;
            Host.OnPlayed(this, clip);
        }

        public void Stop() {
            playing = false;
        }
    }

    public sealed class Animator : Behaviour {
        // Immutable, so that an instantiated copy never shares its state with the original.
        ImmutableDictionary<string, bool> bools = ImmutableDictionary<string, bool>.Empty;

        public void SetBool(string name, bool value) {
            bools = bools.SetItem(name, value);
        }

        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
    }

    public sealed class Material : Object {
        public Material(string name) {
            this.name = name;
        }
    }

    public sealed class MeshRenderer : Component {
        public Material material { get; set; }
    }

    public sealed class TextMesh : Component {
        public string text { get; set; } = string.Empty;
    }
}
