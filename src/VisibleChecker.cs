/*
 * Reports camera visibility changes of a model through _onVisibleCallback. Level 0 uses a single
 * checker on the first renderer found. Any other level puts a group checker on the object itself
 * and hooks a child checker onto every renderer beneath it. The group counts as visible while any
 * of those renderers is visible. Child checkers pass Unity's visibility messages to the group's
 * OnChildVisibleChanged, which calls the group callback only when the combined state flips.
 */
using UnityEngine;

public class VisibleChecker : MonoBehaviour
{
    public int _level;
    public Renderer[] _renderers;
    public bool _isVisible;
    public System.Action<bool> _onVisibleCallback;

    /// <summary>
    /// Returns null when level is 0 and no renderer exists; the caller assigns _onVisibleCallback
    /// afterwards.
    /// </summary>
    public static VisibleChecker Get(GameObject go, int level)
    {
        VisibleChecker vc = null;

        if (null == vc)
        {

            if (level == 0)
            {
                // An existing checker anywhere below go is reused as it is; otherwise one is added
                // to the first renderer's object.
                vc = go.GetComponentInChildren<VisibleChecker>();
                if (null == vc)
                {
                    Renderer r = go.GetComponentInChildren<Renderer>();
                    if (null != r)
                    {
                        vc = r.gameObject.AddComponent<VisibleChecker>();
                        vc._isVisible = r.isVisible;
                    }
                }
            }
            else
            {
                // An existing checker on go is returned without collecting its renderers again;
                // only _level is updated below.
                vc = go.GetComponent<VisibleChecker>();
                if (null == vc)
                {
                    vc = go.AddComponent<VisibleChecker>();

                    Renderer[] childArr = go.GetComponentsInChildren<Renderer>();
                    vc._renderers = childArr;

                    for (int i = 0; i < childArr.Length; i++)
                    {
                        Renderer r = childArr[i];
                        VisibleChecker child = r.GetComponent<VisibleChecker>();
                        if (null == child)
                        {
                            child = r.gameObject.AddComponent<VisibleChecker>();
                        }

                        // This assignment replaces any callback the child checker already had, so
                        // a renderer reports only to the latest group built over it.
                        child._onVisibleCallback = vc.OnChildVisibleChanged;
                    }

                    // Visible at once if any renderer is visible now; otherwise _isVisible keeps
                    // its default of false.
                    for (int i = 0; i < childArr.Length; i++)
                    {
                        if (childArr[i].isVisible)
                        {
                            vc._isVisible = true;
                            break;
                        }
                    }
                }
            }
        }

        if (null != vc)
        {
            vc._level = level;
        }

        return vc;
    }


    private void OnChildVisibleChanged(bool isChildVisible)
    {
        // One visible child makes the group visible, so no scan is needed.
        if (isChildVisible)
        {
            if (_isVisible != isChildVisible)
            {
                _isVisible = true;
                if (_onVisibleCallback != null)
                {
                    _onVisibleCallback(true);
                }
            }
            return;
        }

        // A checker without a renderer list cannot check again, so a child turning invisible is
        // ignored.
        if (_renderers == null)
        {
            return;
        }

        // One renderer turning invisible does not hide the group while another is still seen. With
        // A and B visible, A's event finds B visible and no callback fires.
        bool isVisible = false;
        for (int i = 0; i < _renderers.Length; i++)
        {
            Renderer r = _renderers[i];
            if (null == r)
            {
                continue;
            }

            if (r.isVisible)
            {
                isVisible = true;
                break;
            }
        }

        if (_isVisible != isVisible)
        {
            _isVisible = isVisible;
            if (_onVisibleCallback != null)
            {
                _onVisibleCallback(isVisible);
            }
        }
    }

    /// <summary>
    /// Unity sends these messages only to objects that have a Renderer. Outside a group, _isVisible
    /// changes here only while a callback is set.
    /// </summary>
    private void OnBecameVisible()
    {
        // A group checker on an object with its own renderer counts that renderer with the others.
        if (null != _renderers)
        {
            // The group decides from all its renderers instead of taking this event alone.
            OnChildVisibleChanged(true);
            return;
        }
        if (_onVisibleCallback != null)
        {
            _isVisible = true;
            if (_onVisibleCallback != null)
            {
                _onVisibleCallback(true);
            }
        }
    }

    /// <summary>
    /// Mirrors OnBecameVisible: group checkers scan their renderers again, and single checkers
    /// record the change only while a callback is set.
    /// </summary>
    private void OnBecameInvisible()
    {
        if (null != _renderers)
        {
            OnChildVisibleChanged(false);
            return;
        }
        if (_onVisibleCallback != null)
        {
            _isVisible = false;
            _onVisibleCallback(false);
        }
    }
}
