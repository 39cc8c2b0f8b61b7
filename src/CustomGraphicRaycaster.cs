using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A GraphicRaycaster whose event camera is the shared _camera when one is set. Raycast is the base's.
/// </summary>
public class CustomGraphicRaycaster : GraphicRaycaster
{
    public static Camera _camera;

    public override Camera eventCamera
    {
        get { return null != _camera ? _camera : base.eventCamera; }
    }
}
