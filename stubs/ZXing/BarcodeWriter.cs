// Stand-in for ZXing's Unity build BarcodeWriter: encodes on ZXing.Net's generic writer and gives Color32 pixels.
using UnityEngine;

namespace ZXing
{
    public class BarcodeWriter : BarcodeWriterGeneric
    {
        // One pixel per matrix cell, row by row: black for a set cell, white otherwise.
        public Color32[] Write(string contents)
        {
            Common.BitMatrix matrix = Encode(contents);
            var pixels = new Color32[matrix.Width * matrix.Height];
            for (int y = 0; y < matrix.Height; y++)
            {
                for (int x = 0; x < matrix.Width; x++)
                {
                    byte v = matrix[x, y] ? (byte)0 : (byte)255;
                    pixels[y * matrix.Width + x] = new Color32(v, v, v, 255);
                }
            }
            return pixels;
        }
    }
}
