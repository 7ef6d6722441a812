// Stand-in for the Unity engine's built-in components and assets: Camera (a plain perspective camera
// over Screen's size), Physics.Raycast against box colliders, Animation (clips play for their length
// of simulated time), AudioSource, ParticleSystem, Renderer/Material, TextMesh, Texture2D and WWW.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float aspect => (float)Screen.width / Screen.height;

        public static Camera main => Engine.AllObjects()
            .Where(g => g.activeInHierarchy && g.tag == "MainCamera")
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        float TanHalf => (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);

        /// <summary>
        /// The ray starts at the camera's position, while Unity starts it on the near clip plane;
        /// the camera is always perspective, with no orthographic mode or viewport rect.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 pos)
        {
            float x = (pos.x / Screen.width * 2 - 1) * TanHalf * aspect;
            float y = (pos.y / Screen.height * 2 - 1) * TanHalf;
            return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1));
        }

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            return new Vector3((l.x / (l.z * TanHalf * aspect) + 1) / 2, (l.y / (l.z * TanHalf) + 1) / 2, l.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = WorldToViewportPoint(p);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }
    }

    /// <summary>
    /// Only the collider, and through it the transform, is set; Unity's hit also reports point,
    /// normal and distance, which this stub lacks.
    /// </summary>
    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Transform transform => collider?.transform;
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask = ~0) => Raycast(ray.origin, ray.direction, out hit, maxDistance, layerMask);
        /// <summary>
        /// The default mask here takes every layer, including Ignore Raycast (2), which Unity's
        /// default leaves out; every collider is tested as a box.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask = ~0)
        {
            hit = default;
            float best = maxDistance;
            foreach (Collider c in Engine.AllObjects().Where(g => g.activeInHierarchy && (layerMask & 1 << g.layer) != 0).SelectMany(g => g.GetComponents<Collider>()))
            {
                if (!c.enabled) continue;
                float d = c.Intersect(origin, direction.normalized);
                if (d >= 0 && d <= best) { best = d; hit = new RaycastHit { collider = c }; }
            }
            return hit.collider != null;
        }
    }

    // A collider is a box: its transform's position, rotation and scale, times center and size. A ray
    // that starts inside it does not hit it, as in Unity.
    public class Collider : Behaviour
    {
        internal virtual Vector3 Center => Vector3.zero;
        internal virtual Vector3 Size => Vector3.one;

        internal float Intersect(Vector3 origin, Vector3 dir)
        {
            Vector3 o = transform.InverseTransformPoint(origin) - Center;
            Vector3 far = transform.InverseTransformPoint(origin + dir) - Center;
            Vector3 d = far - o;
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float half = Size[i] / 2;
                if (Math.Abs(d[i]) < 1e-9f) { if (o[i] < -half || o[i] > half) return -1; continue; }
                float t1 = (-half - o[i]) / d[i], t2 = (half - o[i]) / d[i];
                tmin = Math.Max(tmin, Math.Min(t1, t2));
                tmax = Math.Min(tmax, Math.Max(t1, t2));
            }
            if (tmax < tmin || tmin < 0) return -1;
            return tmin;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;
        internal override Vector3 Center => center;
        internal override Vector3 Size => size;
    }

    public class Renderer : Behaviour
    {
        Material mat;
        public Material material { get => mat ?? (mat = new Material()); set => mat = value; }
        internal override void CopiedFrom(Component source) { if (mat != null) mat = new Material(mat); }
    }
    public class MeshRenderer : Renderer { }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
        public Material() { }
        public Material(Material source) { name = source.name; color = source.color; mainTexture = source.mainTexture; }
    }

    public class TextMesh : Component
    {
        public string text = string.Empty;
        public Color color = Color.white;
        public int fontSize;
    }

    public class Font : Object { }
    public class GUISkin : Object { }
    public class Sprite : Object { }

    public enum TextureFormat { RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

    public class Texture : Object
    {
        public virtual int width { get; protected set; }
        public virtual int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        Color[] pixels;
        byte[] encoded;
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }
        /// <summary>
        /// The format and mip chain are ignored: every texture keeps float RGBA pixels, and
        /// EncodeToPNG always writes 8-bit RGBA.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width; this.height = height;
            pixels = new Color[width * height];
        }

        public Color[] GetPixels() => (Color[])pixels.Clone();
        public void SetPixels(Color[] colors) => SetPixels(0, 0, width, height, colors);
        public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
        {
            for (int j = 0; j < blockHeight; j++)
                for (int i = 0; i < blockWidth; i++)
                    pixels[(y + j) * width + x + i] = colors[j * blockWidth + i];
            encoded = null;
        }
        /// <summary>
        /// Empty in this stub: Unity uploads the pixels to the GPU here, and nothing is drawn.
        /// </summary>
        public void Apply() { }

        // Keeps the image's bytes and reads its size from a PNG or JPEG header.
        public bool LoadImage(byte[] data)
        {
            int w = 0, h = 0;
            if (data.Length > 24 && data[0] == 0x89 && data[1] == 'P')
            {
                w = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
                h = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
            }
            else if (data.Length > 4 && data[0] == 0xFF && data[1] == 0xD8)
            {
                for (int i = 2; i + 8 < data.Length;)
                {
                    if (data[i] != 0xFF) break;
                    byte marker = data[i + 1];
                    int len = data[i + 2] << 8 | data[i + 3];
                    if (marker >= 0xC0 && marker <= 0xC3) { h = data[i + 5] << 8 | data[i + 6]; w = data[i + 7] << 8 | data[i + 8]; break; }
                    i += 2 + len;
                }
            }
            if (w <= 0 || h <= 0) return false;
            width = w; height = h;
            // Unlike Unity, the image is not decoded: after a load every pixel is clear (all
            // zero), so GetPixels sees a blank image and a loaded JPEG re-encodes to a blank PNG.
            pixels = new Color[w * h];
            encoded = data;
            return true;
        }

        public byte[] EncodeToPNG()
        {
            if (encoded != null && encoded[0] == 0x89) return encoded;
            var raw = new MemoryStream();
            for (int y = height - 1; y >= 0; y--)
            {
                raw.WriteByte(0);
                for (int x = 0; x < width; x++)
                {
                    Color c = pixels[y * width + x];
                    foreach (float f in new[] { c.r, c.g, c.b, c.a }) raw.WriteByte((byte)Mathf.Clamp(Mathf.RoundToInt(f * 255), 0, 255));
                }
            }
            var z = new MemoryStream();
            using (var zs = new ZLibStream(z, CompressionLevel.Optimal, true)) raw.WriteTo(zs);
            var png = new MemoryStream();
            png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A });
            var ihdr = new List<byte>();
            ihdr.AddRange(BigEndian(width)); ihdr.AddRange(BigEndian(height));
            ihdr.AddRange(new byte[] { 8, 6, 0, 0, 0 });
            Chunk(png, "IHDR", ihdr.ToArray());
            Chunk(png, "IDAT", z.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static byte[] BigEndian(int v) => new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v };
        static void Chunk(Stream s, string type, byte[] data)
        {
            s.Write(BigEndian(data.Length));
            byte[] head = System.Text.Encoding.ASCII.GetBytes(type);
            s.Write(head); s.Write(data);
            uint crc = 0xFFFFFFFF;
            foreach (byte b in head.Concat(data))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            s.Write(BigEndian((int)~crc));
        }
    }

    public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    public class AnimationClip : Object
    {
        public float length = 1f;
        public WrapMode wrapMode;
    }

    public class AnimationState
    {
        internal bool playing;
        public AnimationClip clip { get; internal set; }
        public string name { get; internal set; }
        public float speed = 1f;
        public float time;
        public WrapMode wrapMode;
        public bool enabled => playing;
        public float length => clip.length;
    }

    // Legacy Animation: a played clip counts as playing for its length of simulated time (at its speed).
    public class Animation : Behaviour, IEnumerable
    {
        List<AnimationState> states = new List<AnimationState>();
        public AnimationClip clip;
        public WrapMode wrapMode;

        public AnimationState this[string name] => states.FirstOrDefault(s => s.name == name);
        public IEnumerator GetEnumerator() => states.GetEnumerator();
        public bool isPlaying => states.Any(s => s.playing);
        public bool IsPlaying(string name) => this[name]?.playing ?? false;

        public void AddClip(AnimationClip c, string name)
        {
            states.RemoveAll(s => s.name == name);
            states.Add(new AnimationState { clip = c, name = name, wrapMode = c.wrapMode });
        }

        public bool Play() => clip != null && Play(State(clip).name);
        public bool Play(string name)
        {
            AnimationState s = this[name];
            if (s == null) { Debug.Log("The animation state " + name + " could not be played because it couldn't be found!"); return false; }
            foreach (AnimationState o in states) o.playing = false;
            s.time = 0;
            s.playing = true;
            return true;
        }
        public void Stop() { foreach (AnimationState s in states) { s.playing = false; s.time = 0; } }
        public void Stop(string name) { AnimationState s = this[name]; if (s != null) { s.playing = false; s.time = 0; } }

        AnimationState State(AnimationClip c)
        {
            AnimationState s = states.FirstOrDefault(x => x.clip == c);
            if (s == null) { AddClip(c, c.name); s = states.Last(); }
            return s;
        }

        /// <summary>
        /// Only state time advances: no curves are sampled, so unlike Unity nothing on the object
        /// moves or changes while a clip plays.
        /// </summary>
        internal override void Tick(float dt)
        {
            if (!enabled) return;
            foreach (AnimationState s in states.Where(s => s.playing))
            {
                s.time += dt * Math.Abs(s.speed);
                WrapMode w = s.wrapMode != WrapMode.Default ? s.wrapMode : wrapMode;
                if (s.time >= s.length && w != WrapMode.Loop && w != WrapMode.PingPong && w != WrapMode.ClampForever) s.playing = false;
            }
        }

        internal override void CopiedFrom(Component source)
        {
            states = ((Animation)source).states.Select(s => new AnimationState { clip = s.clip, name = s.name, speed = s.speed, wrapMode = s.wrapMode }).ToList();
        }
    }

    public class AudioClip : Object
    {
        public float length = 1f;
    }

    // An audio source plays for its clip's length (until stopped when it loops or has no clip).
    public class AudioSource : Behaviour
    {
        float playingFor = -1, delay;
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        public int timesPlayed { get; private set; }
        public bool isPlaying => playingFor >= 0 && delay <= 0;

        public void Play() => PlayDelayed(0);
        public void PlayDelayed(float seconds) { delay = seconds; playingFor = 0; timesPlayed++; }
        /// <summary>
        /// The given clip and volume are ignored and the source's own clip restarts, while Unity
        /// plays the given clip on top without stopping what the source plays.
        /// </summary>
        public void PlayOneShot(AudioClip c) => Play();
        public void PlayOneShot(AudioClip c, float volumeScale) => Play();
        public void Stop() => playingFor = -1;
        /// <summary>
        /// Same as Stop here: Unity's Pause keeps the play position for UnPause, which this stub
        /// lacks.
        /// </summary>
        public void Pause() => playingFor = -1;

        internal override void Tick(float dt)
        {
            if (playingFor < 0) return;
            if (delay > 0) { delay -= dt; return; }
            playingFor += dt;
            if (!loop && clip != null && playingFor >= clip.length) playingFor = -1;
        }
    }

    public static class AudioListener
    {
        public static float volume = 1f;
        public static bool pause;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void Clear() { }
    }

    // WWW: a real GET. Addresses can be pointed elsewhere (the game-news server on this machine) with
    // UnityHost-side Redirect. The request is waited for when the script first asks whether it is done,
    // so that runs on the simulated clock repeat exactly.
    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        static readonly Dictionary<string, string> redirects = new Dictionary<string, string>();
        readonly Task<(byte[] body, string error)> request;

        public static void Redirect(string fromPrefix, string toPrefix) => redirects[fromPrefix] = toPrefix;
        internal static void ClearRedirects() => redirects.Clear();

        public WWW(string url)
        {
            this.url = url;
            foreach (var r in redirects) if (url.StartsWith(r.Key)) { url = r.Value + url.Substring(r.Key.Length); break; }
            string target = url;
            request = Task.Run(async () =>
            {
                try
                {
                    using HttpResponseMessage resp = await client.GetAsync(target);
                    byte[] body = await resp.Content.ReadAsByteArrayAsync();
                    return resp.IsSuccessStatusCode ? (body, (string)null) : (body, (int)resp.StatusCode + " " + resp.ReasonPhrase);
                }
                catch (Exception e) { return (new byte[0], e.Message); }
            });
        }

        public string url { get; }
        /// <summary>
        /// Blocks the calling thread until the request ends or 15 seconds pass, unlike Unity, whose
        /// isDone returns at once; after a timeout, error stays null and bytes stay empty.
        /// </summary>
        public bool isDone => request.Wait(TimeSpan.FromSeconds(15));
        public string error => isDone ? request.Result.error : null;
        public byte[] bytes => isDone ? request.Result.body : new byte[0];
        public string text => System.Text.Encoding.UTF8.GetString(bytes);
        public Texture2D texture { get { var t = new Texture2D(2, 2); LoadImageIntoTexture(t); return t; } }
        public void LoadImageIntoTexture(Texture2D tex) => tex.LoadImage(bytes);
        public override bool keepWaiting => !isDone;
        /// <summary>
        /// Empty: Unity's Dispose cancels a download still running, while here the request runs on.
        /// </summary>
        public void Dispose() { }
    }
}
