// Stand-in for Unity's audio, microphone, system information, web access (WWW, UnityWebRequest)
// and video player. Nothing is heard or shown; microphones and the web come from the start's
// settings (EYEMOT_MICROPHONES, EYEMOT_WEB_ROOT), and nothing leaves the machine.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public int playCount;
        public void Play() => playCount++;
        public void PlayOneShot(AudioClip shot) => playCount++;
    }

    public static class Microphone
    {
        public static string[] devices =>
            (Environment.GetEnvironmentVariable("EYEMOT_MICROPHONES") ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
        /// <summary>
        /// Every device reports 0 and 0 here, which in Unity means the device supports any
        /// frequency.
        /// </summary>
        public static void GetDeviceCaps(string deviceName, out int minFreq, out int maxFreq) { minFreq = 0; maxFreq = 0; }
        /// <summary>
        /// A null or empty name gives null here, while Unity then records from the default
        /// microphone.
        /// </summary>
        public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency) =>
            devices.Contains(deviceName) ? new AudioClip { name = deviceName } : null;
        public static void End(string deviceName) { }
    }

    public static class SystemInfo
    {
        public static string operatingSystem => Environment.OSVersion.ToString();
        public static string processorType =>
            File.Exists("/proc/cpuinfo") ? File.ReadLines("/proc/cpuinfo").FirstOrDefault(l => l.StartsWith("model name"))?.Split(':')[1].Trim() ?? "" : "";
        public static string graphicsDeviceName => "Null Device";
        public static Rendering.GraphicsDeviceType graphicsDeviceType => Rendering.GraphicsDeviceType.Null;
        public static int systemMemorySize
        {
            get
            {
                var line = File.Exists("/proc/meminfo") ? File.ReadLines("/proc/meminfo").FirstOrDefault(l => l.StartsWith("MemTotal")) : null;
                return line == null ? 0 : (int)(long.Parse(new string(line.Where(char.IsDigit).ToArray())) / 1024);
            }
        }
    }

    /// <summary>Reads a local file (a path or a file:// address).</summary>
    public class WWW : IDisposable
    {
        readonly byte[] bytes;
        public WWW(string url)
        {
            string path = url.StartsWith("file://") ? new Uri(url).LocalPath : url;
            bytes = File.Exists(path) ? File.ReadAllBytes(path) : new byte[0];
        }
        /// <summary>The file is read in the constructor.</summary>
        public bool isDone => true;
        public Texture2D texture
        {
            get
            {
                var t = new Texture2D(8, 8);
                t.LoadImage(bytes);
                return t;
            }
        }
        public void Dispose() { }
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public string text { get; internal set; }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation { }

    /// <summary>Answers from the local web folder EYEMOT_WEB_ROOT: host/path under it, 200 or 404.</summary>
    public class UnityWebRequest
    {
        readonly string url;
        public long responseCode { get; private set; }
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();
        UnityWebRequest(string url) { this.url = url; }
        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri);

        public UnityWebRequestAsyncOperation Send()
        {
            string root = Environment.GetEnvironmentVariable("EYEMOT_WEB_ROOT");
            if (!string.IsNullOrEmpty(root))
            {
                var uri = new Uri(url);
                string path = Path.Combine(root, uri.Host, uri.AbsolutePath.TrimStart('/'));
                responseCode = File.Exists(path) ? 200 : 404;
                if (responseCode == 200) downloadHandler.text = File.ReadAllText(path);
            }
            return new UnityWebRequestAsyncOperation { isDone = true };
        }
    }
}

namespace UnityEngine.Video
{
    public class VideoClip : Object { }

    public class VideoPlayer : Behaviour
    {
        public VideoClip clip;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }
}
