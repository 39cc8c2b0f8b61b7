/*
 * Forwards a drop onto this GameObject to an optional callback, storing the drop's event data
 * first so the callback can read it.
 */
using UnityEngine;
using System;
using UnityEngine.EventSystems;

public class UIDrogEventListener : MonoBehaviour,IDropHandler
{
    public Action<GameObject> _onDrop;
    public object _param;
    public PointerEventData _pointEventData;

    public static UIDrogEventListener Get(GameObject go)
    {
        UIDrogEventListener listener = go.GetComponent<UIDrogEventListener>();
        // Reuses an existing listener before adding one.
        if (null == listener) listener = go.AddComponent<UIDrogEventListener>();
        return listener;
    }

    public void OnDrop(PointerEventData eventData)
    {
        _pointEventData = eventData;
        if (null != _onDrop) _onDrop(gameObject);
    }
}
