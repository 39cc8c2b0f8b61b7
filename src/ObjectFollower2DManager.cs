/*
 * Drives many UI labels over world targets from a single component. ObjectFollower2DInfo holds
 * each label's RectTransform, target, offsets and visibility flags. ObjectFollower2DManager keeps
 * these entries in a dictionary keyed by uid. Every LateUpdate it either updates an entry's
 * position or reports the entry as missing through targetMissCallback. An entry whose target or
 * RectTransform is lost is queued while the dictionary is enumerated and removed after the loop.
 * Other code reaches entries only by uid, and a call with an unknown uid does nothing.
 */
using UnityEngine;
using System.Collections.Generic;


public class ObjectFollower2DInfo
{
    public uint uid;
    public RectTransform rt;
    public GameObject go;
    public Transform targetTr;
    public Vector3 worldOffset;
    public Vector2 uiOffset;
    public bool hide;
    public bool visible = true;

    /// <summary>
    /// Caches rt.gameObject, so rt must not be null here.
    /// </summary>
    public static ObjectFollower2DInfo Create(uint uid, RectTransform rt, Transform tr)
    {
        return new ObjectFollower2DInfo{uid = uid, rt = rt, go = rt.gameObject, targetTr = tr};
    }

    public void SetWorldOffset(float x, float y, float z)
    {
        worldOffset = new Vector3(x, y, z);
    }

    public void SetUIOffset(float x, float y)
    {
        uiOffset = new Vector2(x, y);
    }

    /// <summary>
    /// The object is active only while visible and not hidden; the off-screen test drives hide, and
    /// callers drive visible.
    /// </summary>
    public void SetVisible(bool value)
    {
        if (value == visible)
        {
            return;
        }

        visible = value;
        go.SetActive(!hide && visible);
    }

    public void SetHide(bool value)
    {
        if (hide == value)
        {
            return;
        }

        hide = value;
        go.SetActive(!hide && visible);
    }

    public void SetTarget(Transform target)
    {
        this.targetTr = target;
    }

    /// <summary>
    /// Requires a non-null targetTr; the manager checks this first through CheckTargetMissing.
    /// </summary>
    public void UpdatePos()
    {
        // A label made invisible is neither moved nor tested, and it stays inactive.
        if (!visible)
        {
            return;
        }

        Vector3 worldPos = targetTr.position;
        Vector2 uiPos = PositionUtil.WorldPos2UIPosWithScale(worldPos + worldOffset);

        // The off-screen test uses the position before uiOffset is added, so the UI offset never
        // moves a label in or out of view.
        bool isPosInvisible = CheckPosInVisible(uiPos);
        if (isPosInvisible)
        {
            SetHide(true);
        }
        else
        {
            SetHide(false);
            uiPos += uiOffset;
            rt.anchoredPosition = uiPos;
        }
    }

    private bool CheckPosInVisible(Vector2 uiPos)
    {
        if (uiPos.x < -ObjectFollower2DManager.OUT_SCREEN_OFFSET ||
            uiPos.y < -ObjectFollower2DManager.OUT_SCREEN_OFFSET ||
            uiPos.x > Define.UI_WIDTH + ObjectFollower2DManager.OUT_SCREEN_OFFSET ||
            uiPos.y > Define.UI_HEIGHT + ObjectFollower2DManager.OUT_SCREEN_OFFSET)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// go is left set, and uid drops to 0.
    /// </summary>
    public void Dispose()
    {
        uid = 0;
        rt = null;
        targetTr = null;
        hide = false;
        visible = true;
        worldOffset = Vector3.zero;
        uiOffset = Vector2.zero;
    }
}

public class ObjectFollower2DManager : MonoBehaviour
{
    /// <summary>
    /// Margin in UI units past the screen edges before an entry counts as off-screen.
    /// </summary>
    public static int OUT_SCREEN_OFFSET = 0;

    public System.Collections.Generic.Dictionary<uint, ObjectFollower2DInfo> infoMap =
        new System.Collections.Generic.Dictionary<uint, ObjectFollower2DInfo>();

    /// <summary>
    /// Receives the entry's uid, with true when the target is gone and false when the RectTransform
    /// is gone; both can fire for one entry in the same frame.
    /// </summary>
    public System.Action<uint, bool> targetMissCallback;

    /// <summary>
    /// Removal is deferred because removing from infoMap while its enumerator runs would throw
    /// InvalidOperationException.
    /// </summary>
    private List<ObjectFollower2DInfo> removeList = new List<ObjectFollower2DInfo>();
    private bool needRemove;
    public static ObjectFollower2DManager Get(GameObject go)
    {
        ObjectFollower2DManager go2Mgr = go.GetComponent<ObjectFollower2DManager>();
        if (go2Mgr == null)
        {
            go2Mgr = go.AddComponent<ObjectFollower2DManager>();
        }
        return go2Mgr;
    }

    void LateUpdate()
    {
        var iter = infoMap.GetEnumerator();
        while (iter.MoveNext())
        {
            this.UpdateObjectFollowerItem(iter.Current.Value);
        }

        if (needRemove)
        {
            for (int i = 0; i < removeList.Count; i++)
            {
                // RemoveObjectFollowerInfo finds the entry by uid before its Dispose sets uid to
                // 0.
                RemoveObjectFollowerInfo(removeList[i].uid);
            }
            removeList.Clear();
            needRemove = false;
        }
    }

    private void UpdateObjectFollowerItem(ObjectFollower2DInfo item)
    {
        if (CheckTargetMissing(item))
        {
            return;
        }
        item.UpdatePos();
    }

    /// <summary>
    /// Queues the entry at most once per call, even when both references are gone.
    /// </summary>
    private bool CheckTargetMissing(ObjectFollower2DInfo item)
    {
        bool isMissing = false;
        if (item.targetTr == null)
        {
            if (this.targetMissCallback != null)
            {
                targetMissCallback(item.uid, true);
            }
            isMissing = true;
        }

        if (item.rt == null)
        {
            if (this.targetMissCallback != null)
            {
                targetMissCallback(item.uid, false);
            }
            isMissing = true;
        }

        if (isMissing)
        {
            removeList.Add(item);
            needRemove = true;
        }


        return isMissing;
    }

    /// <summary>
    /// A duplicate uid is ignored, so the existing entry keeps its settings.
    /// </summary>
    public void AddObjectFollower(uint uid, RectTransform rt, Transform target)
    {
        if (infoMap.ContainsKey(uid))
        {
            return;
        }

        ObjectFollower2DInfo item = ObjectFollower2DInfo.Create(uid, rt,target);

        infoMap.Add(uid, item);
    }

    public void RemoveObjectFollowerInfo(uint uid)
    {
        if (!infoMap.ContainsKey(uid))
        {
            return;
        }
        infoMap[uid].Dispose();
        infoMap.Remove(uid);
    }

    public void UpdateItemWorldOffset(uint uid, float x, float y, float z)
    {
        if (!infoMap.ContainsKey(uid))
        {
            return;
        }

        infoMap[uid].SetWorldOffset(x, y, z);
    }


    public void UpdateItemUIOffset(uint uid, float x, float y)
    {
        if (!infoMap.ContainsKey(uid))
        {
            return;
        }

        infoMap[uid].SetUIOffset(x, y);
    }

    public void SetItemVisible(uint uid, bool visible)
    {
        if (!infoMap.ContainsKey(uid))
        {
            return;
        }
        infoMap[uid].SetVisible(visible);
    }

    public void SetItemTarget(uint uid, Transform target)
    {
        if (!infoMap.ContainsKey(uid))
        {
            return;
        }
        infoMap[uid].SetTarget(target);
    }


}
