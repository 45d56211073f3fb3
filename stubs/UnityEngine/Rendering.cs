// Stand-in for the Unity engine, written for this project. Nothing is drawn: textures hold real
// pixels (PNG through BigGustave), materials and compute shaders record what they are given.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using BigGustave;

namespace UnityEngine
{
    public enum TextureFormat
    {
        RGBA32
    }

    public enum FilterMode
    {
        Point,
        Bilinear,
        Trilinear
    }

    public enum TextureWrapMode
    {
        Repeat,
        Clamp
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
        public FilterMode filterMode = FilterMode.Bilinear;
        public TextureWrapMode wrapMode;
    }

    /// <summary>
    /// Pixels row by row from the bottom; out-of-range coordinates are clamped.
    /// </summary>
    public class Texture2D : Texture
    {
        private Color[] pixels;

        public Texture2D(int width, int height)
        {
            Resize(width, height);
        }
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height)
        {
        }

        private void Resize(int newWidth, int newHeight)
        {
            width = newWidth;
            height = newHeight;
            pixels = new Color[newWidth * newHeight];
        }
        /// <summary>
        /// Unity's GetPixel clamps or repeats according to wrapMode; this stub always clamps,
        /// whatever wrapMode holds, and SetPixel clamps the same way.
        /// </summary>
        private int Index(int x, int y)
        {
            return Math.Clamp(y, 0, height - 1) * width + Math.Clamp(x, 0, width - 1);
        }

        public void SetPixel(int x, int y, Color color)
        {
            pixels[Index(x, y)] = color;
        }
        public Color GetPixel(int x, int y)
        {
            return pixels[Index(x, y)];
        }
        public void SetPixels(Color[] colors)
        {
            Array.Copy(colors, pixels, pixels.Length);
        }
        public Color[] GetPixels()
        {
            return (Color[])pixels.Clone();
        }
        /// <summary>
        /// In Unity this uploads the pixels to the GPU; nothing is drawn here, so it does nothing.
        /// </summary>
        public void Apply()
        {
        }

        public byte[] EncodeToPNG()
        {
            PngBuilder builder = PngBuilder.Create(width, height, true);
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    Color c = GetPixel(x, y);
                    builder.SetPixel(new Pixel(Byte(c.r), Byte(c.g), Byte(c.b), Byte(c.a), false), x, height - 1 - y);
                }
            }
            return builder.Save();
        }
        private static byte Byte(float channel)
        {
            return (byte)Mathf.RoundToInt(Mathf.Clamp01(channel) * 255);
        }

        /// <summary>
        /// Takes the PNG's size and pixels.
        /// </summary>
        public bool LoadImage(byte[] data)
        {
            Png png = Png.Open(data);
            Resize(png.Width, png.Height);
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    Pixel p = png.GetPixel(x, height - 1 - y);
                    SetPixel(x, y, new Color(p.R / 255f, p.G / 255f, p.B / 255f, p.A / 255f));
                }
            }
            // Unity returns false for data it cannot read as an image; this stub always returns
            // true once the pixels are read.
            return true;
        }
    }

    public class RenderTexture : Texture
    {
        public bool enableRandomWrite;

        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
        }
        public bool Create()
        {
            return true;
        }
    }

    /// <summary>
    /// Keeps its textures and keywords.
    /// </summary>
    public class Material : Object
    {
        private readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        private readonly HashSet<string> keywords = new HashSet<string>();

        public Material()
        {
        }
        public Material(Material source)
        {
            textures = new Dictionary<string, Texture>(source.textures);
            keywords = new HashSet<string>(source.keywords);
        }

        public void SetTexture(string name, Texture value)
        {
            textures[name] = value;
        }
        public Texture GetTexture(string name)
        {
            return textures.TryGetValue(name, out Texture value) ? value : null;
        }
        /// <summary>
        /// Unlike Unity, the value is not kept.
        /// </summary>
        public void SetFloat(string name, float value)
        {
        }
        public void EnableKeyword(string keyword)
        {
            keywords.Add(keyword);
        }
        public bool IsKeywordEnabled(string keyword)
        {
            return keywords.Contains(keyword);
        }
    }

    /// <summary>
    /// As in Unity, reading material gives this renderer its own copy of the shared one.
    /// </summary>
    public class Renderer : Component
    {
        public bool enabled = true;
        [SerializeField]
        private Material sharedMaterial;
        private bool ownMaterial;

        public Material material
        {
            get
            {
                if (!ownMaterial)
                {
                    sharedMaterial = sharedMaterial == null ? new Material() : new Material(sharedMaterial);
                    ownMaterial = true;
                }
                return sharedMaterial;
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class MeshFilter : Component
    {
    }

    /// <summary>
    /// Made from a .compute file's text. Knows the file's kernels; records what it is set and
    /// dispatched, and runs nothing.
    /// </summary>
    public class ComputeShader : Object
    {
        private readonly List<string> kernels = new List<string>();
        public readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public readonly List<(int kernel, int x, int y, int z)> dispatches = new List<(int, int, int, int)>();

        public ComputeShader(string source)
        {
            foreach (Match m in Regex.Matches(source, @"^\s*#pragma\s+kernel\s+(\w+)", RegexOptions.Multiline))
            {
                kernels.Add(m.Groups[1].Value);
            }
        }

        public int FindKernel(string name)
        {
            int index = kernels.IndexOf(name);
            if (index < 0)
            {
                throw new ArgumentException("Kernel '" + name + "' not found.");
            }
            return index;
        }
        public void SetTexture(int kernelIndex, string name, Texture texture)
        {
            // The kernel index is ignored, so a name set for one kernel is seen by all of them,
            // where Unity binds textures and buffers for each kernel separately.
            values[name] = texture;
        }
        public void SetBuffer(int kernelIndex, string name, ComputeBuffer buffer)
        {
            values[name] = buffer;
        }
        public void SetInt(string name, int value)
        {
            values[name] = value;
        }
        public void SetFloat(string name, float value)
        {
            values[name] = value;
        }
        public void Dispatch(int kernelIndex, int threadGroupsX, int threadGroupsY, int threadGroupsZ)
        {
            dispatches.Add((kernelIndex, threadGroupsX, threadGroupsY, threadGroupsZ));
        }
    }

    /// <summary>
    /// Keeps its size only: the kernel never runs, so the data is not needed.
    /// </summary>
    public class ComputeBuffer
    {
        public int count { get; }

        /// <summary>
        /// Unity also rejects a stride that is zero, not a multiple of four, or above 2048; this
        /// stub does not check the stride.
        /// </summary>
        public ComputeBuffer(int count, int stride)
        {
            // As in Unity, a buffer needs at least one element.
            if (count <= 0)
            {
                throw new ArgumentException("A compute buffer needs a count above zero, not " + count);
            }
            this.count = count;
        }
        public void SetData(Array data)
        {
        }
        public void Dispose()
        {
        }
    }

    public static class GUI
    {
        public static Color color = Color.white;

        public static void DrawTexture(Rect position, Texture image)
        {
        }
    }
}
