/*
 * Assigns sorting orders to window canvases that are children of this transform, found by name, so
 * a window's stacking follows its sibling position. Open registers a window on first use and
 * re-sorts every visible window. Hide only flags a window so later sorts skip it, and Dispose
 * forgets the window.
 */
using UnityEngine;
using System.Collections.Generic;

public class CanvasSortInfo
{
    public Canvas canvas;
    public Transform transform;
    public int order;
    public bool isVisible = false;
    string name = string.Empty;
    /// <summary>
    /// Turns on overrideSorting so that sortingOrder takes effect for this canvas; a non-null
    /// Canvas is expected.
    /// </summary>
    public CanvasSortInfo(Canvas can)
    {
        
        canvas = can;
        canvas.overrideSorting = true;
        transform = can.transform;
        name = transform.name;
    }

    public void ResetOrder(int baseOrder)
    {
        if (!isVisible)
        {
            return;
        }
        // name is stored at construction, so the log still identifies a window whose transform was
        // destroyed.
        if(transform == null)
        {
            Debug.LogError(name);
            return;
        }
        // Each sibling slot gets ten orders; sibling index 3 with a base of 100 gives 130.
        order = transform.GetSiblingIndex() * 10 + baseOrder;
        canvas.sortingOrder = order;
    }
}

public class UILayerSorter : MonoBehaviour
{
    private Transform _tr;
    private Dictionary<string, CanvasSortInfo> _canvasMap = new Dictionary<string, CanvasSortInfo>();
	public int baseSortOrder = 0;

    void Awake()
    {
        _tr = this.transform;
    }

    /// <summary>
    /// Returns -1 when no child has that name.
    /// </summary>
    public int Open(string wndName)
    {
        CanvasSortInfo info = GetCanvasInfo(wndName);
        if (info == null)
        {
            return -1;
        }

        info.isVisible = true;
        ResortCanvas();

        return info.order;
    }

    /// <summary>
    /// Does not register an unknown window and does not re-sort, so a hidden window keeps its last
    /// order.
    /// </summary>
    public void Hide(string wndName)
    {
        CanvasSortInfo info = GetCanvasInfo(wndName,false);
        if (info == null)
        {
            return;
        }
        info.isVisible = false;
    }

    public void Dispose(string wndName)
    {
        _canvasMap.Remove(wndName);
    }

    private void ResortCanvas()
    {
        var iter = _canvasMap.GetEnumerator();
        while (iter.MoveNext())
        {
            iter.Current.Value.ResetOrder(baseSortOrder);
        }
    }

    private CanvasSortInfo GetCanvasInfo(string wndName, bool create = true)
    {
        if (_canvasMap.ContainsKey(wndName))
        {
            return _canvasMap[wndName];
        }

        if (!create)
        {
            return null;
        }

        Transform wndTr = _tr.FindChild(wndName);
        if (wndTr == null)
        {
            return null;
        }

        Canvas canvas = wndTr.GetComponent<Canvas>();
        CanvasSortInfo info = new CanvasSortInfo(canvas);
        _canvasMap[wndName] = info;
        return info;
    }
}
