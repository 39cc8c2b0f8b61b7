/*
 * Applies alpha, layer and material property changes to a tracked set of renderers under a
 * GameObject. Renderers from other objects can be added or dropped later. The last alpha and layer
 * are remembered, with -1 meaning unset, so renderers gathered again by UpdateRenderers or added
 * by AddRenderers get them too. RemoveRenderers and Dispose put renderers back on the Default
 * layer with alpha 1.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectRenderModifier : MonoBehaviour
{
    /// <summary>
    /// These two defaults are what RemoveRenderers and Dispose restore.
    /// </summary>
    private static int DEFAULT_LAYER = LayerMask.NameToLayer("Default");
    private static float DEFAULT_ALPHA = 1.0f;

    private GameObject _go;
    private HashSet<Renderer> _rendererMap = new HashSet<Renderer>();

    private List<Renderer> _tmpRendererList = new List<Renderer>();

    /// <summary>
    /// -1 marks no value set; SetAlpha and SetLayer reject negatives, so applying an unset value
    /// again does nothing.
    /// </summary>
    private float _alpha = -1.0f;
    private int _layer = -1;

    /// <summary>
    /// Each call rebuilds the set from go's children. Renderers added earlier from other objects
    /// are dropped unless they are also children of go.
    /// </summary>
    public static ObjectRenderModifier Get(GameObject go)
    {
        ObjectRenderModifier oc = go.GetComponent<ObjectRenderModifier>();
        if (null == oc)
        {
            oc = go.AddComponent<ObjectRenderModifier>();
        }
        oc._go = go;

        oc.UpdateRenderers();

        return oc;
    }

    /// <summary>
    /// Only each renderer's main material is changed, while the SetMats methods change every
    /// material. Destroyed renderers still in the set compare equal to null and are skipped.
    /// </summary>
    public void SetAlpha(float alpha)
    {
        if (alpha < 0.0f)
        {
            return;
        }

        _alpha = alpha;
        var iter = _rendererMap.GetEnumerator();
        while (iter.MoveNext())
        {
            Renderer renderer = iter.Current;
            if (null == renderer)
            {
                continue;
            }

            Color c = renderer.material.color;
            c.a = alpha;
            renderer.material.color = c;
        }
    }

    public void SetMatsFloat(int propId, float value)
    {
        var iter = _rendererMap.GetEnumerator();
        while (iter.MoveNext())
        {
            Renderer renderer = iter.Current;
            if (null == renderer)
            {
                continue;
            }

            foreach (Material mat in renderer.materials)
            {
                mat.SetFloat(propId, value);
            }

        }
    }
    public void SetMatsInt(int propId, int value)
    {
        var iter = _rendererMap.GetEnumerator();
        while (iter.MoveNext())
        {
            Renderer renderer = iter.Current;
            if (null == renderer)
            {
                continue;
            }

            foreach (Material mat in renderer.materials)
            {
                mat.SetInt(propId, value);
            }

        }
    }
    /// <summary>
    /// Keeps the property's existing alpha and replaces only r, g and b.
    /// </summary>
    public void SetMatsColor(int propId, float r, float g, float b)
    {
        var iter = _rendererMap.GetEnumerator();
        while (iter.MoveNext())
        {
            Renderer renderer = iter.Current;
            if (null == renderer)
            {
                continue;
            }

            foreach (Material mat in renderer.materials)
            {
                Color color = mat.GetColor(propId);
                color.r = r;
                color.g = g;
                color.b = b;
                mat.SetColor(propId, color);
            }
        }
    }

    public void SetMatsColor(int propId, float r, float g, float b, float a)
    {
        var iter = _rendererMap.GetEnumerator();
        while (iter.MoveNext())
        {
            Renderer renderer = iter.Current;
            if (null == renderer)
            {
                continue;
            }

            foreach (Material mat in renderer.materials)
            {
                mat.SetColor(propId, new Color(r, g, b, a));
            }
        }
    }

    public void SetLayer(int layer)
    {
        if (layer < 0)
        {
            return;
        }

        _layer = layer;

        var iter = _rendererMap.GetEnumerator();
        while (iter.MoveNext())
        {
            Renderer renderer = iter.Current;
            if (null == renderer)
            {
                continue;
            }

            renderer.gameObject.layer = layer;
        }
    }

    public void UpdateRenderers()
    {
        _rendererMap.Clear();
        // The true argument includes inactive children.
        _go.GetComponentsInChildren<Renderer>(true, _tmpRendererList);
        for (int i = 0; i < _tmpRendererList.Count; i++)
        {
            this._rendererMap.Add(_tmpRendererList[i]);
        }
        _tmpRendererList.Clear();

        // The stored alpha and layer are applied to the fresh set; while both are still -1 this
        // changes nothing.
        SetAlpha(_alpha);
		SetLayer(_layer);
    }

    public void AddRenderers(GameObject go)
    {
        // A renderer already tracked is logged as an error, yet the stored alpha and layer below
        // are still applied to every renderer found, duplicates included.
        go.GetComponentsInChildren<Renderer>(true, _tmpRendererList);

        for (int i = 0; i < _tmpRendererList.Count; i++)
        {
            Renderer r = _tmpRendererList[i];
            if (!_rendererMap.Contains(r))
            {
                _rendererMap.Add(r);
            }
            else
            {
                Debug.LogError(string.Format("重复添加renderer,go: {0}, renderer: {1}", go.name, r.name));
            }
        }

        // The remembered alpha goes only to this batch, not to the whole set.
        if (_alpha != -1.0f)
        {
            for (int i = 0; i < _tmpRendererList.Count; i++)
            {
                Renderer renderer = _tmpRendererList[i];
                if (null == renderer)
                {
                    continue;
                }

                Color c = renderer.material.color;
                c.a = _alpha;
                renderer.material.color = c;
            }
        }

        if (_layer != -1)
        {
            for (int i = 0; i < _tmpRendererList.Count; i++)
            {
                Renderer renderer = _tmpRendererList[i];
                if (null == renderer)
                {
                    continue;
                }

                renderer.gameObject.layer = _layer;
            }
        }

        _tmpRendererList.Clear();
    }

    /// <summary>
    /// Removed renderers get the Default layer and alpha 1, whatever their state was before they
    /// were added.
    /// </summary>
    public void RemoveRenderers(GameObject go)
    {
        go.GetComponentsInChildren<Renderer>(go, _tmpRendererList);
        for (int i = 0; i < _tmpRendererList.Count; i++)
        {
            Renderer r = _tmpRendererList[i];
            this._rendererMap.Remove(r);
            r.gameObject.layer = DEFAULT_LAYER;
            Color c = r.material.color;
            c.a = DEFAULT_ALPHA;
            r.material.color = c;
        }

        _tmpRendererList.Clear();
    }

    public void Dispose()
    {
        // Defaults are applied while the set is still filled; clearing it first would leave the
        // renderers with the changed layer and alpha. SetAlpha stores 1, which the next line sets
        // back to -1.
        SetLayer(DEFAULT_LAYER);
        SetAlpha(DEFAULT_ALPHA);
        _alpha = -1.0f;
        _layer = -1;
        _rendererMap.Clear();
    }
}
