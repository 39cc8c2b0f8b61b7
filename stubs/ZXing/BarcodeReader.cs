// Stand-in for ZXing's Unity build BarcodeReader: decodes Color32 pixels on ZXing.Net's generic reader.
using System;
using System.Runtime.InteropServices;
using UnityEngine;

namespace ZXing
{
    public class BarcodeReader : BarcodeReaderGeneric
    {
        // Color32 is laid out r, g, b, a: the pixels are read as RGBA32 bytes. Null when no code is found.
        public Result Decode(Color32[] rawColor32, int width, int height)
        {
            byte[] bytes = MemoryMarshal.AsBytes(new Span<Color32>(rawColor32)).ToArray();
            return Decode(bytes, width, height, RGBLuminanceSource.BitmapFormat.RGBA32);
        }
    }
}
