// Stand-in for the Unity engine's audio (AudioSource, AudioClip); nothing is heard, the sources
// keep what the scripts set and EngineLoop advances the time of those playing.
namespace UnityEngine
{
    /// <summary>
    /// A recorded sound; the engine scripts name each clip by the RPM it was recorded at.
    /// </summary>
    public class AudioClip : Object
    {
    }

    /// <summary>
    /// Plays clips. time is the seconds since it last started a sound, so a restart shows.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public bool playOnAwake = true;
        public float time;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            time = 0f;
        }

        public void Stop()
        {
            isPlaying = false;
            time = 0f;
        }

        /// <summary>
        /// Starts a sound beside the source's own clip; clip and volume stay as they are.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
            Play();
        }
    }
}
