/*
 * Scans QR codes with the device camera. OpenScanCamera creates the reader and streams the first
 * camera into a RawImage, or requests permission if it lacks it. StartScan then grabs the current
 * frame and tries once to decode it; a success stops the camera. OpenScanCamera must run first,
 * because it creates the reader.
 */
using ZXing;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 注:扫码库已经更新
/// </summary>
public class ScanQRCode
{

    private UnityEngine.Color32[] _data;
    private bool _isScan;
    private WebCamTexture _webCameraTexture;
    private BarcodeReader _barcodeReader;

    public ScanQRCode()
    {
    }

    /// <summary>
    /// 向用户索要相机权限
    /// </summary>
    public void RequestCameraUserAuthorization()
    {
        Application.RequestUserAuthorization(UserAuthorization.WebCam);
    }

    public void OpenScanCamera(int w, int h, RawImage cameraTex)
    {

        _barcodeReader = new BarcodeReader();
        // Without permission only a request is made and no texture exists, so OpenScanCamera must
        // be called again once access is granted.
        if (Application.HasUserAuthorization(UserAuthorization.WebCam))
        {
            //通过相机获取数据进行
            WebCamDevice[] devices = WebCamTexture.devices;
            if (devices.Length > 0)
            {
                // w and h are only requested, so StartScan decodes with the texture's actual width
                // and height.
                _webCameraTexture = new WebCamTexture(devices[0].name, w, h);
                cameraTex.texture = _webCameraTexture;
                _webCameraTexture.Play();

            }
        }

        else
        {
            //没有相机权限，则进行访问请求
            Application.RequestUserAuthorization(UserAuthorization.WebCam);
        }
    }

    public string StartScan()
    {

        // Returns null if the camera was never opened or the frame held no readable code.
        if (_webCameraTexture != null)
        {
            _data = _webCameraTexture.GetPixels32();
            return DecodeQR(_webCameraTexture.width, _webCameraTexture.height);
        }
        return null;
    }

    public void StopScan()
    {
        if (_webCameraTexture != null)
        {
            _webCameraTexture.Stop();

        }
    }

    string DecodeQR(int width, int height)
    {
        // Decodes the frame that StartScan last stored in _data.
        var result = _barcodeReader.Decode(_data, width, height);
        if (result != null)
        {
            string str = result.Text;
            StopScan();
            return str;
        }
        return null;
    }

}
