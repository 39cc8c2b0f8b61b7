using UnityEngine;

/// <summary>
/// Screen and world positions in the UI space of Define.UI_WIDTH x Define.UI_HEIGHT, origin bottom-left, so the
/// screen centre is (640, 360) on any screen size.
/// </summary>
public class PositionUtil
{
    public static Vector2 WorldPos2UIPosWithScale(Vector3 worldPos)
    {
        return ScreenPos2UIPosWithScale(Camera.main.WorldToScreenPoint(worldPos));
    }

    public static Vector2 ScreenPos2UIPosWithScale(Vector2 screenPos)
    {
        return new Vector2(screenPos.x * Define.UI_WIDTH / Screen.width, screenPos.y * Define.UI_HEIGHT / Screen.height);
    }
}
