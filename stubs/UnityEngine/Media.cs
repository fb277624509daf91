// Stand-in for Unity's animation, audio, particles and rendering (Animator, AudioClip,
// AudioSource, ParticleSystem, Renderer, Material): nothing is drawn or heard; each keeps what it
// is told so a run can read it back.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        // Read back by the host: every trigger set, in order, and the parameters' values.
        public readonly List<string> triggers = new List<string>();
        public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetTrigger(string name) { triggers.Add(name); }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float pitch = 1f;
        public float time;
        bool playing;
        static bool ticking;

        // Read back by the host: every clip this source started, PlayOneShot included.
        public readonly List<AudioClip> played = new List<AudioClip>();

        public bool isPlaying { get { return playing; } }

        public void Play()
        {
            playing = false;
            if (clip == null) return;
            if (!ticking) { ticking = true; Host.frameTick += Tick; }
            playing = true; time = 0f; played.Add(clip);
        }
        public void Stop() { playing = false; time = 0f; }
        public void PlayOneShot(AudioClip oneShot) { played.Add(oneShot); }

        // A clip that is not looping stops once its length has played.
        static void Tick()
        {
            foreach (GameObject go in Host.Objects())
                foreach (AudioSource s in go.GetComponents<AudioSource>())
                {
                    if (!s.playing) continue;
                    s.time += Time.deltaTime * s.pitch;
                    if (s.time >= s.clip.length)
                    {
                        if (s.loop) s.time -= s.clip.length; else { s.playing = false; s.time = 0f; }
                    }
                }
        }
    }

    public class ParticleSystem : Component
    {
        float rate = 10f;

        public EmissionModule emission { get { return new EmissionModule(this); } }

        public struct MinMaxCurve
        {
            public float constant;
            public MinMaxCurve(float constant) { this.constant = constant; }
            public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve(constant); }
        }

        // Like Unity's, a handle: setting it on a copy changes the system.
        public struct EmissionModule
        {
            readonly ParticleSystem system;
            internal EmissionModule(ParticleSystem system) { this.system = system; }
            public MinMaxCurve rateOverTime { get { return system.rate; } set { system.rate = value.constant; } }
        }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Vector2 mainTextureOffset;
    }

    public class Renderer : Component
    {
        Material instance;
        public Material material
        {
            get { if (instance == null) instance = new Material(); return instance; }
        }
    }

    public class MeshRenderer : Renderer { }
}
