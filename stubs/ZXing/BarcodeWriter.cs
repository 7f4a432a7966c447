// Stand-in for the Unity build of ZXing.Net (ZXing.BarcodeWriter): the ZXing.Net package encodes, and
// the code is rendered to pixel colours laid out as Texture2D.SetPixels32 takes them (bottom row first).
using UnityEngine;
using ZXing.Common;
using ZXing.Rendering;

namespace ZXing
{
    public class BarcodeWriter : BarcodeWriter<Color32[]>
    {
        public BarcodeWriter()
        {
            Renderer = new Color32Renderer();
        }
    }

    public class Color32Renderer : IBarcodeRenderer<Color32[]>
    {
        private static readonly Color32 Black = new Color32(0, 0, 0, 255);
        private static readonly Color32 White = new Color32(255, 255, 255, 255);

        public Color32[] Render(BitMatrix matrix, BarcodeFormat format, string content)
        {
            return Render(matrix, format, content, null);
        }

        public Color32[] Render(BitMatrix matrix, BarcodeFormat format, string content, EncodingOptions options)
        {
            int width = matrix.Width;
            int height = matrix.Height;
            Color32[] pixels = new Color32[width * height];
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    pixels[(height - 1 - y) * width + x] = matrix[x, y] ? Black : White;
                }
            }
            return pixels;
        }
    }
}
