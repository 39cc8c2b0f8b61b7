using UnityEngine;
using UnityEngine.UI;
using Xunit;
using ZXing;

public class QRTests
{
    static string Decode(Color32[] pixels, int width, int height)
    {
        Result result = new BarcodeReader().Decode(pixels, width, height);
        return null == result ? null : result.Text;
    }

    // The scanner opened on a RawImage, with the user's answer to the permission request and the host's cameras.
    static ScanQRCode Open(bool allowed, out RawImage image, params WebCamDevice[] devices)
    {
        EngineLoop.Reset();
        Application.ResetUserAuthorization();
        Application.userAnswer = allowed;
        if (allowed) Application.RequestUserAuthorization(UserAuthorization.WebCam);
        WebCamTexture.devices = devices;
        Texture2D code = TwoDimesionCode.GetTowDimesionSprite("scan me", 200, 200).texture;
        WebCamTexture.SetFrame(code.GetPixels32(), 200, 200);
        ScanQRCode scan = new ScanQRCode();
        image = new GameObject("cam").AddComponent<RawImage>();
        scan.OpenScanCamera(640, 480, image);
        return scan;
    }

    [Fact]
    public void MakesACodeThatDecodesBack()
    {
        Sprite sprite = TwoDimesionCode.GetTowDimesionSprite("hello 世界", 256, 256);
        Assert.Equal(256, sprite.texture.width);
        Assert.Equal(256, sprite.texture.height);
        Assert.Equal("hello 世界", Decode(sprite.texture.GetPixels32(), 256, 256));

        Texture2D blank = TwoDimesionCode.GetTowDimesionSprite(null, 64, 32).texture;
        Assert.Equal(64, blank.width);
        Assert.Equal(32, blank.height);
        Assert.Null(Decode(blank.GetPixels32(), 64, 32));
    }

    [Fact]
    public void ScansACodeThroughTheCamera()
    {
        ScanQRCode scan = Open(true, out RawImage image, new WebCamDevice("back"));
        WebCamTexture camera = (WebCamTexture)image.texture;
        Assert.Equal("back", camera.deviceName);
        Assert.True(camera.isPlaying);
        Assert.Equal("scan me", scan.StartScan());
        Assert.False(camera.isPlaying);
    }

    [Fact]
    public void WithoutPermissionItAsksAndScansNothing()
    {
        ScanQRCode scan = Open(false, out RawImage image, new WebCamDevice("back"));
        Assert.Equal(1, Application.authorizationRequests);
        Assert.Null(image.texture);
        Assert.Null(scan.StartScan());
    }

    [Fact]
    public void NoCodeOrNoCameraScansNothing()
    {
        ScanQRCode scan = Open(true, out RawImage image, new WebCamDevice("back"));
        WebCamTexture camera = (WebCamTexture)image.texture;
        WebCamTexture.SetFrame(new Color32[64 * 64], 64, 64);
        Assert.Null(scan.StartScan());
        WebCamTexture.SetFrame(new Color32[0], 0, 0); // no frame delivered yet: 16x16 and blank
        Assert.Null(scan.StartScan());
        Assert.True(camera.isPlaying);
        scan.StopScan();
        Assert.False(camera.isPlaying);

        ScanQRCode none = Open(true, out RawImage other);
        Assert.Null(other.texture);
        Assert.Null(none.StartScan());
    }
}
