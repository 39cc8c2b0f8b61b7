/*
 * Pins a UI RectTransform over a world-space target on each LateUpdate. The world offset is added
 * before PositionUtil turns the point into a UI position, and the UI offset after. Two flags
 * decide visibility: the object is active only while it is visible and not hidden. While it is not
 * visible, positioning is skipped.
 */
using UnityEngine;

public class ObjectFollower2D : MonoBehaviour
{
    public RectTransform _rt;
    public GameObject _go;
    public Transform _targetTr;
    public Vector3 _worldOffset;
    public Vector2 _uiOffset;
    public System.Action _targetMissCallback;

    public bool _isFollowing;
    public bool _hide;
    public bool _visible = true;

    /// <summary>
    /// Margin beyond the Define.UI_WIDTH by Define.UI_HEIGHT area; at 0 a position counts as
    /// off-screen as soon as it leaves that area.
    /// </summary>
    static int OUT_SCREEN_OFFSET = 0;

    public static ObjectFollower2D Begin(RectTransform rt, Transform target)
    {
        ObjectFollower2D of = rt.gameObject.GetComponent<ObjectFollower2D>();
        if (null == of)
        {
            of = rt.gameObject.AddComponent<ObjectFollower2D>();
        }
        of._targetTr = target;
        of._rt = rt;
        of._go = rt.gameObject;
        of._isFollowing = true;
        return of;
    }

    public void SetWorldOffset(float x, float y, float z)
    {
        _worldOffset = new Vector3(x, y, z);
    }

    public void SetUIOffset(float x, float y)
    {
        _uiOffset = new Vector2(x, y);
    }

    public void SetTargetMissingCallback(System.Action callback)
    {
        _targetMissCallback = callback;
    }

    /// <summary>
    /// Resets _hide without calling SetActive, so the object's active state stays as it was.
    /// </summary>
    public void Stop()
    {
        _targetTr = null;
        _isFollowing = false;
        _targetMissCallback = null;
        _hide = false;
    }

    /// <summary>
    /// Returns early on an unchanged value, so SetActive is not called again.
    /// </summary>
    public void SetVisible(bool value)
    {
        if (value == _visible)
        {
            return;
        }

        _visible = value;
        _go.SetActive(!_hide && _visible);
    }

    public void SetHide(bool value)
    {
        if (_hide == value)
        {
            return;
        }

        _hide = value;
        _go.SetActive(!_hide && _visible);
    }

    /// <summary>
    /// Returns true when the position is outside the area; for example, x = -1 with a margin of 0
    /// is outside.
    /// </summary>
    private bool CheckPosInVisible(Vector2 uiPos)
    {
        if (uiPos.x < -OUT_SCREEN_OFFSET ||
            uiPos.y < -OUT_SCREEN_OFFSET ||
            uiPos.x > Define.UI_WIDTH + OUT_SCREEN_OFFSET ||
            uiPos.y > Define.UI_HEIGHT + OUT_SCREEN_OFFSET)
        {
            return true;
        }

        return false;
    }

    void LateUpdate()
    {
        if (!_isFollowing || !_visible)
        {
            return;
        }

        // Without a miss callback the follower keeps running and checks the target again next
        // frame.
        if (_targetTr == null)
        {
            if (_targetMissCallback != null)
            {
                _targetMissCallback();
                this.Stop();
            }
            return;
        }

        Vector3 worldPos = _targetTr.position;
        Vector2 uiPos = PositionUtil.WorldPos2UIPosWithScale(worldPos);

        // The world offset moves the point in world units before conversion, and the UI offset
        // then shifts it in UI units.
        uiPos = PositionUtil.WorldPos2UIPosWithScale(worldPos + _worldOffset);
        uiPos += _uiOffset;

        _rt.anchoredPosition = uiPos;
    }
}
