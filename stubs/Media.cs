// Stand-in for the Unity engine's assets and media (UnityEngine: AudioClip, AudioSource, Texture, Texture2D, RenderTexture, Sprite, TextAsset, Resources, AnimationCurve).
// Audio plays in simulated time: a playing source's time advances with each frame and the source stops at the clip's end.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public int samples { get; private set; }
        public int frequency { get; private set; }
        public float length => frequency == 0 ? 0 : (float)samples / frequency;
        /// <summary>
        /// Channels and stream are ignored here; Unity's clip keeps its channel count.
        /// </summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, samples = lengthSamples, frequency = frequency };
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1;
        public bool loop;
        [NonSerialized] bool playing;
        [NonSerialized] float timeValue;
        [NonSerialized] readonly List<float> oneShotsLeft = new List<float>();

        public bool isPlaying => playing || oneShotsLeft.Count > 0;
        public float time { get => timeValue; set => timeValue = clip == null ? 0 : Mathf.Clamp(value, 0, clip.length); }
        /// <summary>Plays from the current time: 0 after Stop or the clip's end, or where time was set.</summary>
        public void Play() { if (clip != null) playing = true; }
        public void Pause() => playing = false;
        public void Stop() { playing = false; timeValue = 0; oneShotsLeft.Clear(); }
        public void PlayOneShot(AudioClip shot) { if (shot != null) oneShotsLeft.Add(shot.length); }

        internal void Advance(float dt)
        {
            for (int i = oneShotsLeft.Count - 1; i >= 0; i--) if ((oneShotsLeft[i] -= dt * pitch) <= 0) oneShotsLeft.RemoveAt(i);
            if (!playing || clip == null) return;
            timeValue += dt * pitch;
            if (timeValue < clip.length) return;
            if (loop) timeValue %= Math.Max(clip.length, 1e-5f);
            else { playing = false; timeValue = 0; }
        }
    }

    public class Texture : Object
    {
        public virtual int width { get; protected set; }
        public virtual int height { get; protected set; }
    }

    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

    /// <summary>A texture that holds its pixels, row 0 at the bottom as in Unity; PNG through the served StbImage packages.</summary>
    public class Texture2D : Texture
    {
        Color32[] pixels;
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }
        /// <summary>
        /// Format and mipChain are ignored and the pixels are always Color32, while Unity allocates
        /// them in the format asked for.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) { this.width = width; this.height = height; pixels = new Color32[width * height]; }
        public Color32[] GetPixels32() => (Color32[])pixels.Clone();
        public void SetPixels32(Color32[] colors)
        {
            if (colors.Length != pixels.Length) throw new ArgumentException("Array size must be at least width*height");
            Array.Copy(colors, pixels, pixels.Length);
        }
        /// <summary>
        /// Out-of-range coordinates always clamp here; Unity clamps or repeats them according to
        /// the texture's wrap mode.
        /// </summary>
        public Color GetPixel(int x, int y) => pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)];
        /// <summary>
        /// Empty in this stub, since reads use the pixel array directly; Unity's Apply uploads the
        /// changed pixels to the graphics card.
        /// </summary>
        public void Apply() { }

        public byte[] EncodeToPNG()
        {
            var rgba = new byte[width * height * 4];
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    Color32 c = pixels[(height - 1 - y) * width + x]; int o = (y * width + x) * 4;
                    rgba[o] = c.r; rgba[o + 1] = c.g; rgba[o + 2] = c.b; rgba[o + 3] = c.a;
                }
            using var ms = new MemoryStream();
            new StbImageWriteSharp.ImageWriter().WritePng(rgba, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, ms);
            return ms.ToArray();
        }

        /// <summary>Replaces the size and content with the decoded PNG or JPEG data.</summary>
        public bool LoadImage(byte[] data)
        {
            StbImageSharp.ImageResult img;
            try { img = StbImageSharp.ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha); }
            catch (Exception) { return false; }
            width = img.Width; height = img.Height; pixels = new Color32[width * height];
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    int o = (y * width + x) * 4;
                    pixels[(height - 1 - y) * width + x] = new Color32(img.Data[o], img.Data[o + 1], img.Data[o + 2], img.Data[o + 3]);
                }
            return true;
        }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
        public void Release() { }
    }

    public sealed class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        /// <summary>
        /// The pivot argument is ignored, while Unity's sprite keeps it.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect, name = texture?.name };
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
    }

    /// <summary>
    /// Assets by path, as the project's Resources folders hold them: the folder "Resources" beside the program (or the one that
    /// UNITY_RESOURCES_PATH names), where a path without its extension finds a .txt as a TextAsset, a .png as a Sprite or a
    /// Texture2D, and a .wav as an AudioClip of the file's length.
    /// </summary>
    public static class Resources
    {
        static string Folder => Environment.GetEnvironmentVariable("UNITY_RESOURCES_PATH") is string s && s != "" ? s : Path.Combine(AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object
        {
            // Only the first file with that base name is read, so if it is of another kind than T
            // the load gives null; Unity picks the asset of the asked type.
            string file = Directory.Exists(Path.GetDirectoryName(Path.Combine(Folder, path)))
                ? Directory.GetFiles(Path.GetDirectoryName(Path.Combine(Folder, path)), Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            return file == null ? null : Read(file, typeof(T)) as T;
        }

        public static T[] LoadAll<T>(string folder) where T : Object
        {
            string dir = Path.Combine(Folder, folder);
            if (!Directory.Exists(dir)) return new T[0];
            return Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal).Select(f => Read(f, typeof(T)) as T).Where(a => a != null).ToArray();
        }

        static Object Read(string file, Type type)
        {
            string name = Path.GetFileNameWithoutExtension(file);
            switch (Path.GetExtension(file).ToLowerInvariant())
            {
                case ".txt": return type.IsAssignableFrom(typeof(TextAsset)) ? new TextAsset(File.ReadAllText(file)) { name = name } : null;
                case ".png":
                    var texture = new Texture2D(1, 1) { name = name };
                    texture.LoadImage(File.ReadAllBytes(file));
                    if (type.IsAssignableFrom(typeof(Texture2D))) return texture;
                    return type.IsAssignableFrom(typeof(Sprite)) ? Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.one / 2) : null;
                case ".wav":
                    if (!type.IsAssignableFrom(typeof(AudioClip))) return null;
                    byte[] wav = File.ReadAllBytes(file);
                    int channels = BitConverter.ToInt16(wav, 22), frequency = BitConverter.ToInt32(wav, 24), bits = BitConverter.ToInt16(wav, 34);
                    int data = 12;
                    while (data + 8 <= wav.Length && System.Text.Encoding.ASCII.GetString(wav, data, 4) != "data") data += 8 + BitConverter.ToInt32(wav, data + 4);
                    int bytes = data + 8 <= wav.Length ? BitConverter.ToInt32(wav, data + 4) : 0;
                    return AudioClip.Create(name, bytes / (channels * bits / 8), channels, frequency, false);
                default: return null;
            }
        }

        /// <summary>
        /// Finishes at once with a full garbage collection, whereas Unity's unloading runs
        /// asynchronously over later frames.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { var op = new AsyncOperation(); op.Complete(); GC.Collect(); return op; }
    }

    public struct Keyframe
    {
        public float time, value;
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    /// <summary>A curve through its keys, straight between neighbours.</summary>
    public class AnimationCurve
    {
        public Keyframe[] keys;
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys.OrderBy(k => k.time).ToArray(); }
        public static AnimationCurve Linear(float t0, float v0, float t1, float v1) => new AnimationCurve(new Keyframe(t0, v0), new Keyframe(t1, v1));
        /// <summary>
        /// Unity shapes each span with the keys' tangents, which this Keyframe lacks.
        /// </summary>
        public float Evaluate(float t)
        {
            if (keys == null || keys.Length == 0) return 0;
            if (t <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
                if (t <= keys[i].time)
                {
                    Keyframe a = keys[i - 1], b = keys[i];
                    return a.value + (b.value - a.value) * (t - a.time) / Math.Max(b.time - a.time, 1e-6f);
                }
            return keys[keys.Length - 1].value;
        }
    }
}
