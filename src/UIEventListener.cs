/*
 * Turns pointer events on a GameObject into optional callbacks: enter, exit, down and up pass
 * straight through, clicks are split into single and double clicks, and a held press drives
 * per-frame repeat and throttled long-press calls from Update. The double-click state is static,
 * so all listeners share one pending click and timer.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIEventListener : MonoBehaviour, IPointerClickHandler, IPointerDownHandler,IPointerEnterHandler,IPointerExitHandler, IPointerUpHandler
{
    public Action<GameObject> _onClick;
    public Action<GameObject> _onDown;
    public Action<GameObject> _onUp;
    public Action<GameObject> _onEnter;
    public Action<GameObject> _onExit;
    public Action<GameObject> _onDoubleClick;

    /// <summary>
    /// Minimum time between long-press calls, compared against Time.time in Update.
    /// </summary>
    public float _interval = 1f;
    /// <summary>
    /// Hold time before long-press starts; copied into the countdown on every down, up and exit.
    /// </summary>
    public float _doubleClickDelay = 0.5f;
    public Action<GameObject> _onDownRepeat;
    public Action<GameObject> _onLongPress;
    public Action _playSound;
    private float _lastInvokeTime = 0;
    private float _curDoubleClickDelay = 0;

    public object _param;
    public PointerEventData _pointEventData;

    private float DOUBLE_CLICK_TIME_DELTA = 0.2f;
    /// <summary>
    /// Shared by all listeners: at most one awaits its second click, and a timer id of 0 means none
    /// is pending.
    /// </summary>
    private static int _doubleClickTimerId;
    private static UIEventListener _current;

    /// <summary>
    /// Enables raycast targets on all child images and texts, inactive ones included, so hits on
    /// them reach this listener; children added later keep their own setting.
    /// </summary>
    private void Awake()
    {
        Image[] graphics = gameObject.GetComponentsInChildren<Image>(true);
        foreach (Image graphic in graphics)
        {
            graphic.raycastTarget = true;
        }

        Text[] texts = gameObject.GetComponentsInChildren<Text>(true);
        foreach (Text text in texts)
        {
            text.raycastTarget = true;
        }
    }

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (null == listener) listener = go.AddComponent<UIEventListener>();
        return listener;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // 有双击事件
        _pointEventData = eventData;
        // Without a double-click callback a click fires _onClick at once; with one, the first
        // click still fires _onClick immediately and a second within the window also fires
        // _onDoubleClick.
        if (null != _onDoubleClick)
        {
            // A second click while this listener is still pending cancels its timer and reports
            // the double click.
            if (this == _current)
            {
                //双击
                TimerManager.UnRegist(_doubleClickTimerId);
                _doubleClickTimerId = 0;
                if (null != _current)
                {
                    _current = null;
                }
                if (null != _onDoubleClick)
                {
                    _onDoubleClick(gameObject);
                }
            }
            else
            {
                //手速低
                TimerManager.UnRegist(_doubleClickTimerId);
                _doubleClickTimerId = 0;
                if (null != _current)
                {
                    // Another listener still pending already reported its click when it became
                    // pending, so this one just takes over.
                    _current = null;
                }
                // Becoming pending cancels any other listener's window, so clicking A, then B,
                // then A fires three single clicks and no double click.
                _current = this;
                _current.HandleClick();
                // If no second click comes, the timer only clears the pending listener, since its
                // click was already reported.
                _doubleClickTimerId = TimerManager.Regist(DOUBLE_CLICK_TIME_DELTA, (int t) =>
                {
                    //延时检测双击失败
                    _doubleClickTimerId = 0;
                    if (null != _current)
                    {
                        _current = null;
                    }
                });
            }
        }
        //没有双击同一个监听器
        else if (null != _onClick)
        {
            _onClick(gameObject);
        }
    }
    /// <summary>
    /// Defers the single click instead: it fires when the window ends or another listener is
    /// clicked, and a repeated click fires only _onDoubleClick.
    /// </summary>
    private void CheckDoubleClick()
    {
        //每一次单击都重置双击计时器
        if (_doubleClickTimerId != 0)
        {
            TimerManager.UnRegist(_doubleClickTimerId);
        }

        //双击
        if (this == _current)
        {
            if (null != _current._onDoubleClick)
            {
                _current._onDoubleClick(_current.gameObject);
            }
            _doubleClickTimerId = 0;
            _current = null;
        }
        else
        {
            //单击，双击失败
            if (null != _current && null != _current._onClick)
            {
                _current._onClick(_current.gameObject);
            }
            _current = this;
            _doubleClickTimerId = TimerManager.Regist(DOUBLE_CLICK_TIME_DELTA, delegate (int i)
            {
                _doubleClickTimerId = 0;
                if (null != _current)
                {
                    if (null != _current._onClick)
                    {
                        _current._onClick(gameObject);
                    }
                    _current = null;
                }
            }, true);
        }
    }

    private void HandleClick()
    {
        if (null != _onClick)
        {
            _onClick(gameObject);
        }
    }

    private void OnDoubleClick()
    {
        if (null != _onDoubleClick)
        {
            _onDoubleClick(gameObject);
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        // Leaving the object ends the hold, so repeat and long-press calls stop until the next
        // press.
        _isPointerDown = false;
        _curDoubleClickDelay = _doubleClickDelay;
        _pointEventData = eventData;
        if (null != _onExit)
        {
            _onExit(gameObject);
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        _pointEventData = eventData;
        if (null != _onEnter)
        {
            _onEnter(gameObject);
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        _isPointerDown = true;
        _curDoubleClickDelay = _doubleClickDelay;
        _pointEventData = eventData;
        if (null != _onDown)
        {
            _onDown(gameObject);
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        _isPointerDown = false;
        _curDoubleClickDelay = _doubleClickDelay;
        _pointEventData = eventData;
        if (null != _onUp)
        {
            _onUp(gameObject);
        }
    }

    private bool _isPointerDown = false;

    /// <summary>
    /// Example with defaults: holding from Time.time 20 fires _onDownRepeat each frame, then
    /// _onLongPress near 20.5 and about every second after, if the last long press was over a
    /// second before.
    /// </summary>
    void Update()
    {
        if (_isPointerDown && null != _onDownRepeat)
        {
            _onDownRepeat(gameObject);
        }

        if (_isPointerDown)
        {
            _curDoubleClickDelay -= Time.deltaTime;
            if (_curDoubleClickDelay > 0)
            {
                return;
            }

            if (null == _onLongPress)
            {
                return;
            }
            // _lastInvokeTime persists across presses, so a new hold soon after a long press waits
            // until _interval has passed since it.
            if (Time.time - _lastInvokeTime > _interval)
            {
                _onLongPress(gameObject);
                _lastInvokeTime = Time.time;
            }
        }
    }
}
