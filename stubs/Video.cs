// Stand-in for the Unity engine's video playback (UnityEngine.Video: VideoPlayer, VideoClip). No picture is decoded: the player's time
// advances with the frames while it plays and it reports the end of the clip.
using System;

namespace UnityEngine.Video
{
    public sealed class VideoClip : Object
    {
        public ulong frameCount { get; private set; }
        public double frameRate { get; private set; }
        public double length => frameRate == 0 ? 0 : frameCount / frameRate;
        /// <summary>Host side: a clip of that many frames at that rate.</summary>
        public static VideoClip Create(string name, ulong frameCount, double frameRate) => new VideoClip { name = name, frameCount = frameCount, frameRate = frameRate };
    }

    public class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);
        public event EventHandler loopPointReached;
        public event EventHandler prepareCompleted;
        public VideoClip clip;
        public RenderTexture targetTexture;
        public float playbackSpeed = 1;
        [NonSerialized] bool playing, prepared;
        [NonSerialized] double timeValue;
        [NonSerialized] readonly float[] volumes = new float[8];

        public bool isPlaying => playing;
        public bool isPrepared => prepared && clip != null;
        public double time { get => timeValue; set => timeValue = Math.Clamp(value, 0, clip?.length ?? 0); }
        public long frame { get => clip == null ? -1 : (long)Math.Floor(timeValue * clip.frameRate); set => time = clip == null ? 0 : value / clip.frameRate; }
        public ulong frameCount => clip?.frameCount ?? 0;
        public double length => clip?.length ?? 0;
        /// <summary>
        /// Preparing finishes at once and raises prepareCompleted before returning, and Play
        /// prepares through it; in Unity preparation is asynchronous and the event arrives on a
        /// later frame.
        /// </summary>
        public void Prepare() { if (clip != null && !prepared) { prepared = true; prepareCompleted?.Invoke(this); } }
        public void Play() { if (clip == null) return; Prepare(); playing = true; }
        public void Pause() => playing = false;
        public void Stop() { playing = false; prepared = false; timeValue = 0; }
        public void SetDirectAudioVolume(ushort track, float volume) => volumes[track] = volume;

        internal void Advance(float dt)
        {
            if (!playing || clip == null) return;
            timeValue += dt * playbackSpeed;
            if (timeValue < clip.length) return;
            timeValue = clip.length; playing = false;
            loopPointReached?.Invoke(this);
        }
    }
}
