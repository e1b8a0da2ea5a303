// Stand-in for the Unity engine: audio clips and sources. It plays no sound; a source only keeps
// track of what it would be playing.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public readonly float length;

        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool mute, loop;
        bool playing, paused;
        double startedAt;

        /// <summary>From Play until Stop, or until an unlooped clip's length has played.</summary>
        public bool isPlaying => playing && !paused && (loop || Engine.realTime - startedAt < clip.length);

        public void Play()
        {
            playing = true;
            paused = false;
            startedAt = Engine.realTime;
        }

        public void Pause() => paused = true;
        public void UnPause() => paused = false;
        public void Stop() => playing = false;
    }
}
