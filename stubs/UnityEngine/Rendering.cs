// Stand-in for Unity's rendering types. Nothing is drawn: materials, textures, lights, lines and
// particles keep the values set on them. Renderer visibility is reckoned from the main camera's
// view each frame; Texture2D.LoadImage decodes PNG and JPEG through System.Drawing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        Material shared;
        bool instanced;
        internal bool visible;
        public Material[] sharedMaterials = new Material[0];

        public Material sharedMaterial { get => shared ?? sharedMaterials.FirstOrDefault(); set { shared = value; instanced = false; } }
        /// <summary>As in Unity, the first read makes this renderer's own copy of the material.</summary>
        public Material material
        {
            get
            {
                if (!instanced && sharedMaterial != null) { shared = new Material(sharedMaterial); instanced = true; }
                return shared;
            }
            set { shared = value; instanced = true; }
        }
        public bool isVisible => visible;

        internal static void UpdateVisibility()
        {
            var cam = Camera.main;
            foreach (var r in Host.FindObjects<Renderer>().ToList())
            {
                if (r.destroyed) continue;
                // Only the main camera is considered, with a sphere test around the transform,
                // unlike Unity, where isVisible is true while any camera, including the scene
                // view, renders the object.
                bool now = cam != null && r.enabled && InView(cam, r.transform);
                if (now != r.visible)
                {
                    r.visible = now;
                    Host.SendTo(r.gameObject, now ? "OnBecameVisible" : "OnBecameInvisible");
                }
                if (now)
                {
                    Camera.current = cam;
                    Host.SendTo(r.gameObject, "OnWillRenderObject");
                    Camera.current = null;
                }
            }
        }

        static bool InView(Camera cam, Transform t)
        {
            Vector3 v = cam.WorldToViewportPoint(t.position);
            if (v.z <= cam.nearClipPlane || v.z > cam.farClipPlane) return false;
            Vector3 s = t.lossyScale;
            float r = 0.5f * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
            float h = 2 * v.z * (float)Math.Tan(cam.fieldOfView * Math.PI / 360);
            float mx = r / (h * Screen.width / Screen.height), my = r / h;
            return v.x > -mx && v.x < 1 + mx && v.y > -my && v.y < 1 + my;
        }
    }

    public class MeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class LineRenderer : Renderer
    {
        public int positionCount;
        public Vector3[] positions = new Vector3[0];
        public Color startColor = Color.white, endColor = Color.white;
        public float startWidth = 1, endWidth = 1;
        public void SetPositions(Vector3[] points) => positions = (Vector3[])points.Clone();
    }

    public class Shader : Object
    {
        /// <summary>
        /// A new shader comes back for any name, unlike Unity, which returns null when no shader
        /// has that name.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Shader shader;
        public Texture mainTexture;
        public int renderQueue = 2000;
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source)
        {
            name = source.name;
            color = source.color;
            shader = source.shader;
            mainTexture = source.mainTexture;
            renderQueue = source.renderQueue;
        }
    }

    public enum TextureFormat { RGBA32 = 4 }
    public enum RenderTextureFormat { ARGB32 }
    public enum TextureWrapMode { Repeat, Clamp }
    public enum ColorSpace { Gamma, Linear }

    public class Texture : Object
    {
        public virtual int width { get; protected set; }
        public virtual int height { get; protected set; }
        public TextureWrapMode wrapMode;
    }

    public class Texture2D : Texture
    {
        static Texture2D white;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }
        public static Texture2D whiteTexture => white ?? (white = new Texture2D(4, 4) { name = "white" });

        /// <summary>Decodes PNG or JPEG bytes and takes their size; other bytes give false.</summary>
        public bool LoadImage(byte[] data, bool markNonReadable = false)
        {
            bool png = data.Length > 8 && data[0] == 0x89 && data[1] == 0x50 && data[2] == 0x4E && data[3] == 0x47;
            bool jpg = data.Length > 3 && data[0] == 0xFF && data[1] == 0xD8;
            if (!png && !jpg) return false;
            try
            {
                using (var image = System.Drawing.Image.FromStream(new MemoryStream(data)))
                {
                    width = image.Width;
                    height = image.Height;
                }
                return true;
            }
            catch (ArgumentException) { return false; }
        }

        /// <summary>
        /// ReadPixels, Apply, Graphics.Blit and ReleaseTemporary do nothing here, so no pixel data
        /// is ever copied or kept.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) { }
        public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }
    }

    public class Cubemap : Texture { }

    public class RenderTexture : Texture
    {
        public static RenderTexture active;
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format) =>
            new RenderTexture { width = width, height = height };
        public static void ReleaseTemporary(RenderTexture temp) { }
    }

    public static class GL
    {
        public static bool sRGBWrite;
    }

    public static class Graphics
    {
        public static void Blit(Texture source, RenderTexture dest, Vector2 scale, Vector2 offset) { }
    }

    public static class QualitySettings
    {
        public static ColorSpace activeColorSpace = ColorSpace.Gamma;
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, name = texture?.name };
    }

    public class Mesh : Object
    {
        public Bounds bounds = new Bounds(Vector3.zero, Vector3.one);
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
        /// <summary>
        /// Reading mesh gives the shared mesh itself, unlike Unity, which makes and assigns an
        /// instance copy on first read.
        /// </summary>
        public Mesh mesh { get => sharedMesh; set => sharedMesh = value; }
    }

    public class Light : Behaviour
    {
        public Color color = Color.white;
        public Texture cookie;
    }

    public class ParticleSystem : Component
    {
        public int playCount;
        public void Play() => playCount++;
        public void Stop() { }
    }

    public static class ScreenCapture
    {
        /// <summary>Nothing is rendered, so the capture is a blank PNG of the screen's size.</summary>
        public static void CaptureScreenshot(string filename)
        {
            // The file is written at once, unlike Unity, which captures at the end of the frame,
            // so the file may not exist right after the call there.
            using (var bmp = new System.Drawing.Bitmap(Screen.width, Screen.height))
                bmp.Save(filename, System.Drawing.Imaging.ImageFormat.Png);
        }
    }

    public class CullingGroup { }
}

namespace UnityEngine.Rendering
{
    public enum GraphicsDeviceType { Null = 4 }
}
