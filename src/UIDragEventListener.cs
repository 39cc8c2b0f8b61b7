/*
 * Forwards Unity drag begin, move and end events on a GameObject to optional callbacks, passing
 * the object and, while dragging, the pointer's movement since the last event. The latest event
 * data is stored before each callback so the callback can read it from _pointEventData.
 */
using UnityEngine;
using System;
using UnityEngine.EventSystems;

/// <summary>
/// 界面拖动 Event Listener
/// </summary>
public class UIDragEventListener : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public Action<GameObject> _onBeginDrag;
    public Action<GameObject,Vector2> _onDrag;
    public Action<GameObject> _onDragOut;
    public object _param;
    public PointerEventData _pointEventData;

    public static UIDragEventListener Get(GameObject go)
    {
        UIDragEventListener listener = go.GetComponent<UIDragEventListener>();
        // The component is added only when absent, so repeated calls share one listener and its
        // callbacks.
        if (null == listener) listener = go.AddComponent<UIDragEventListener>();
        return listener;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        _pointEventData = eventData;
        if (null != _onBeginDrag) _onBeginDrag(gameObject);
    }

    public void OnDrag(PointerEventData eventData)
    {
        _pointEventData = eventData;
        if (null != _onDrag) _onDrag(gameObject, eventData.delta);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        _pointEventData = eventData;
        if (null != _onDragOut) _onDragOut(gameObject);
    }
}
