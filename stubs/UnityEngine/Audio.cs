// Stand-in for Unity's AudioSource and AudioClip: keeps what the game sets and whether a clip is playing; plays no sound.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        bool playing;
        float startedAt;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1f;
        public bool playOnAwake { get; set; } = true;
        public AudioRolloffMode rolloffMode { get; set; }
        public float minDistance { get; set; } = 1f;
        public float maxDistance { get; set; } = 500f;
        public float dopplerLevel { get; set; } = 1f;

        // A clip of known length stops by itself unless it loops; a placeholder clip plays until stopped.
        public bool isPlaying
        {
            get
            {
                if (playing && !loop && clip != null && clip.length > 0f && Time.realtimeSinceStartup - startedAt >= clip.length)
                    playing = false;
                return playing;
            }
        }

        public void Play() { playing = true; startedAt = Time.realtimeSinceStartup; }
        public void Stop() { playing = false; }
        public void Pause() { playing = false; }
    }

    public class AudioClip : Object
    {
        public float length { get; set; }
    }

    public enum AudioRolloffMode { Logarithmic, Linear, Custom }
}
