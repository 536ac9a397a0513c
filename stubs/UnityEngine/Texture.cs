// Stand-in for UnityEngine.Texture, Texture2D, Sprite and Font: they keep their size, pixels or bytes; nothing is decoded or drawn.
using System;

namespace UnityEngine
{
    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        private Color[] pixels;

        public Texture2D()
        {
        }

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true)
        {
        }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
            format = textureFormat;
        }

        public TextureFormat format { get; private set; } = TextureFormat.RGBA32;

        /// <summary>The encoded image given to LoadImage, kept as is.</summary>
        public byte[] ImageBytes { get; private set; }

        /// <summary>Keeps the bytes; reads the size from a PNG header, other formats keep the current size.</summary>
        public bool LoadImage(byte[] data)
        {
            ImageBytes = data;
            pixels = null;
            if (data != null && data.Length >= 24 && data[0] == 0x89 && data[1] == (byte)'P' && data[2] == (byte)'N' && data[3] == (byte)'G')
            {
                width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
                height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
            }
            // Here any non-empty bytes give true and no pixels are decoded, so later reads give
            // default colors; Unity decodes PNG or JPG data and returns false for data it cannot
            // decode.
            return data != null && data.Length > 0;
        }

        private Color[] Pixels => pixels ??= new Color[Math.Max(0, width * height)];

        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            var block = new Color[blockWidth * blockHeight];
            for (int j = 0; j < blockHeight; j++)
            {
                Array.Copy(Pixels, (y + j) * width + x, block, j * blockWidth, blockWidth);
            }
            return block;
        }

        public void SetPixels(Color[] colors) => Array.Copy(colors, Pixels, Math.Min(colors.Length, Pixels.Length));

        public void Apply()
        {
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Rect textureRect => rect;
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; } = 100f;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f) =>
            new Sprite { texture = texture, rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit, name = texture?.name };
    }

    public class Font : Object
    {
    }
}
