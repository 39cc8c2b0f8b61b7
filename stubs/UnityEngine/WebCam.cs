// Stand-in for Unity's web camera (WebCamTexture, WebCamDevice) and user authorization: the host sets the
// devices, the frame the camera shows and the user's answer to an authorization request.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct WebCamDevice
    {
        public WebCamDevice(string name) { this.name = name; }
        public string name { get; private set; }
    }

    public class WebCamTexture : Texture
    {
        static Color32[] _frame = new Color32[0];
        static int _frameWidth;
        static int _frameHeight;

        // Host side: the cameras present and the frame they show.
        public static WebCamDevice[] devices { get; set; } = new WebCamDevice[0];
        public static void SetFrame(Color32[] pixels, int width, int height)
        {
            _frame = pixels;
            _frameWidth = width;
            _frameHeight = height;
        }

        public WebCamTexture(string deviceName, int requestedWidth, int requestedHeight)
        {
            this.deviceName = deviceName;
        }

        public string deviceName { get; private set; }
        public bool isPlaying { get; private set; }
        // As in Unity, the size is the camera's own (here the frame's), not the requested one; before the
        // first frame (no pixels yet) it is 16x16 and blank.
        public override int width { get { return _frame.Length > 0 ? _frameWidth : 16; } }
        public override int height { get { return _frame.Length > 0 ? _frameHeight : 16; } }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public Color32[] GetPixels32() { return _frame.Length > 0 ? (Color32[])_frame.Clone() : new Color32[16 * 16]; }
    }

    public enum UserAuthorization { WebCam = 1, Microphone = 2 }

    public static partial class Application
    {
        static readonly HashSet<UserAuthorization> _authorized = new HashSet<UserAuthorization>();

        // Host side: what the user answers the next requests, how many were made, and a fresh start.
        public static bool userAnswer { get; set; }
        public static int authorizationRequests { get; private set; }
        public static void ResetUserAuthorization()
        {
            _authorized.Clear();
            authorizationRequests = 0;
            userAnswer = false;
        }

        public static AsyncOperation RequestUserAuthorization(UserAuthorization mode)
        {
            authorizationRequests++;
            if (userAnswer) _authorized.Add(mode);
            return new AsyncOperation();
        }

        public static bool HasUserAuthorization(UserAuthorization mode) { return _authorized.Contains(mode); }
    }
}
