/*
 * Turns a string into a QR-code sprite. Encode has ZXing write a width-by-height pixel array using
 * UTF-8. GetTowDimesionSprite copies that array into a new texture and wraps the texture in a
 * sprite pivoted at its centre.
 */
using ZXing;
using ZXing.QrCode;
using UnityEngine;
/// <summary>
/// 注:二维码库已经更新
/// </summary>
public class TwoDimesionCode
{

    public TwoDimesionCode() { }

    public static Sprite GetTowDimesionSprite(string content, int width, int height)
    {

        Texture2D encoded = new Texture2D(width, height);
        // With null content, the sprite wraps a texture that holds no encoded pixels.
        if (content != null)
        {
            var color32 = Encode(content, encoded.width, encoded.height);
            // SetPixels32 needs width times height colours; the writer is built with the texture's
            // own dimensions to match.
            encoded.SetPixels32(color32);
            encoded.Apply();
        }

        return encoded == null ? null : Sprite.Create(encoded, new Rect(0f, 0f, encoded.width, encoded.height), new Vector2(0.5f, 0.5f));
    }

    private static Color32[] Encode(string textForEncoding, int width, int height)
    {
        var writer = new BarcodeWriter
        {
            Format = BarcodeFormat.QR_CODE,
            Options = new QrCodeEncodingOptions
            {
                Height = height,
                Width = width,
                CharacterSet = "UTF-8"
            }
        };
        return writer.Write(textForEncoding);

    }
}
