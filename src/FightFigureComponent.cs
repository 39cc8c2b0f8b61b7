/*
 * Moves a UI element along a timed arc and ends itself after a set duration. The arc starts from
 * the screen centre or from a target's world position, turned into a UI position by PositionUtil.
 * Callers take the component from Get, configure it with SetParams and the offset and target
 * setters, then call Run. LateUpdate then places the RectTransform each frame from the real time
 * elapsed since Run. When time runs out the dispose callback fires and Stop clears the motion; a
 * lost target fires the miss callback and also stops.
 */
using UnityEngine;

public class FightFigureComponent : MonoBehaviour
{
    public Vector2 _speed = Vector2.zero;
    public float _gravity;
    public float _upTime;
    public float _totalTime;
    public Vector3 _worldOffset = Vector3.zero;
    public Vector2 _uiOffset = Vector2.zero;

    public Transform _targetTr;
    public RectTransform _rt;
    public bool _isScreenCenter;
    public System.Action _disposeCallback;

    public float _createTime;
    public bool _isRunning;

    public System.Action _targetMissCallback;

    /// <summary>
    /// Reuses a component already on the object, so values from an earlier use remain until
    /// SetParams or Stop replace them; only _rt is set here.
    /// </summary>
    public static FightFigureComponent Get(RectTransform rt)
    {
        FightFigureComponent ffc = rt.gameObject.GetComponent<FightFigureComponent>();
        if (null == ffc)
        {
            ffc = rt.gameObject.AddComponent<FightFigureComponent>();
        }
        ffc._rt = rt;
        return ffc;
    }

    public void SetParams(float totalTime, float speedX, float speedY, float gravity, float uptime,
       bool isScreenCenter, System.Action disposeCallback)
    {
        _totalTime = totalTime;
        _speed = new Vector2(speedX, speedY);
        _gravity = gravity;
        _upTime = uptime;
        _isScreenCenter = isScreenCenter;
        _disposeCallback = disposeCallback;
    }

    public void SetUIOffset(float x, float y)
    {
        _uiOffset = new Vector2(x, y);
    }

    public void SetWorldOffsetY(float y)
    {
        _worldOffset.y = y;
    }

    public void SetTarget(Transform tr)
    {
        _targetTr = tr;
    }

    public void SetWorldOffsetXZ(float x, float z)
    {
        _worldOffset.x = x;
        _worldOffset.z = z;
    }

    /// <summary>
    /// Run must come after SetParams because it only records the start time. With _totalTime still
    /// 0, as after Stop, the first LateUpdate ends the run at once.
    /// </summary>
    public void Run()
    {
        _isRunning = true;
        _createTime = Time.realtimeSinceStartup;
    }

    /// <summary>
    /// Clears the motion and the dispose callback, but leaves _rt and _targetMissCallback in place.
    /// </summary>
    public void Stop()
    {
        _isRunning = false;

        _speed = Vector2.zero;
        _gravity = 0.0f;
        _upTime = 0.0f;
        _totalTime = 0.0f;
        _targetTr = null;
        _isScreenCenter = false;
        _disposeCallback = null;
        _worldOffset = Vector3.zero;
        _uiOffset = Vector2.zero;
        _createTime = 0.0f;
    }

    private void LateUpdate()
    {
        if (!_isRunning)
        {
            return;
        }

        // Real time since startup is used, so the arc ignores Time.timeScale.
        float runTime = Time.realtimeSinceStartup - _createTime;

        if (runTime >= _totalTime)
        {
            // The callback runs before Stop, so it still sees the figure's settings.
            if (_disposeCallback != null)
            {
                _disposeCallback();
            }
            Stop();
            return;
        }

        UpdatePosition(runTime);
    }

    private void UpdatePosition(float runTime)
    {
        Vector2 pos;
        if (_isScreenCenter)
        {
            Vector2 center = new Vector2(Screen.width * 0.5f, Screen.height * 0.5f);
            pos = PositionUtil.ScreenPos2UIPosWithScale(center);
        }
        else
        {
            // Both a destroyed target and one that was never set end the figure; this check is
            // skipped in screen-centre mode.
            if (_targetTr == null)
            {
                if (_targetMissCallback != null)
                {
                    _targetMissCallback();
                }

                Stop();
                return;
            }

            Vector3 worldPos = _targetTr.position;
            worldPos += _worldOffset;
            pos = PositionUtil.WorldPos2UIPosWithScale(worldPos);
        }

        // Vertical motion freezes once runTime passes _upTime, while horizontal drift continues.
        // Example: speed (10, 200), gravity -400, upTime 0.5 and runTime 1 give ut 0.5, an x
        // offset of 10 and a y offset of 200*0.5 - 400*0.25*0.5 = 50.
        float ut = Mathf.Min(runTime, _upTime);
        float xOffset = _uiOffset.x + _speed.x * runTime;
        float yOffset = _uiOffset.y + _speed.y * ut + _gravity * ut * ut * 0.5f;
        pos.x += xOffset;
        pos.y += yOffset;
        _rt.anchoredPosition = pos;
    }
}
