// Stand-in for the Unity engine: AudioSource and AudioClip. No sound is made: a source plays its clip from Play until
// Stop, Pause or the clip's length (scaled by pitch) has passed in real time (audio ignores timeScale); a looping
// source plays until stopped.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; set; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        bool _playing, _paused;
        float _start;

        public bool isPlaying => _playing && !_paused && clip != null
            && (loop || (Time.realtimeSinceStartup - _start) * Mathf.Abs(pitch) < clip.length);

        public void Play() { _playing = true; _paused = false; _start = Time.realtimeSinceStartup; }
        public void Stop() { _playing = _paused = false; }
        public void Pause() { if (_playing) _paused = true; }
    }
}
