/*
 * Keeps one GameObject at a target transform's position plus a fixed world-space offset on every
 * Update. It can also copy the target's rotation with an added Euler offset. Begin attaches or
 * reuses the component and starts following with the chosen offset. The SetOffset and rotation
 * setters adjust it later, and Stop ends following.
 */
using UnityEngine;

public class ObjectFollower : MonoBehaviour
{
    public Transform _targetTr;
    public Vector3 _offset;
    public Vector3 _rotationOffset;

    public System.Action _targetMissCallback;

    private Transform _t;

    public bool _isFollowing;
    public bool _followRotation;

    /// <summary>
    /// Rotation settings are not touched here, so a reused component keeps what SetFollowRotation
    /// last set unless Stop cleared it.
    /// </summary>
    private static ObjectFollower BeginInternal(GameObject go, Transform target, Vector3 offset)
    {
        ObjectFollower of = go.GetComponent<ObjectFollower>();
        if (null == of)
        {
            of = go.AddComponent<ObjectFollower>();
        }
        of._targetTr = target;
        of._offset = offset;
        of._isFollowing = true;
        of._t = go.transform;
        return of;
    }

    public static ObjectFollower Begin(GameObject go, Transform target)
    {
        return BeginInternal(go, target, Vector3.zero);
    }

    public static ObjectFollower Begin(GameObject go, Transform target, float x, float z)
    {
        return BeginInternal(go, target, new Vector3(x, 0.0f, z));
    }

    public static ObjectFollower Begin(GameObject go, Transform target, float x, float y, float z)
    {
        return BeginInternal(go, target, new Vector3(x, y, z));
    }

    public static ObjectFollower Begin(GameObject go, Transform target, float y)
    {
        return BeginInternal(go, target, new Vector3(0.0f, y, 0.0f));
    }

    /// <summary>
    /// Each SetOffset replaces the whole offset: the two-argument form zeroes y, and the
    /// one-argument form zeroes x and z.
    /// </summary>
    public void SetOffset(float x, float z)
    {
        _offset = new Vector3(x, 0.0f, z);
    }

    public void SetOffset(float y)
    {
        _offset = new Vector3(0.0f, y, 0.0f);
    }

    public void SetOffset(float x, float y, float z)
    {
        _offset = new Vector3(x, y, z);
    }

    public void SetFollowRotation(bool follow, float offsetX, float offsetY, float offsetZ)
    {
        _followRotation = follow;
        _rotationOffset = new Vector3(offsetX, offsetY, offsetZ);
    }

    public void SetTargetMissingCallback(System.Action callback)
    {
        _targetMissCallback = callback;
    }

    /// <summary>
    /// Leaves _offset and _rotationOffset as they were.
    /// </summary>
    public void Stop()
    {
        _targetTr = null;
        _isFollowing = false;
        _targetMissCallback = null;
        _followRotation = false;
    }

    void Update()
    {
        if (_isFollowing)
        {
            // Stop runs only when a miss callback exists; without one, following stays on and this
            // null check repeats every frame.
            if (_targetTr == null)
            {
                if (_targetMissCallback != null)
                {
                    _targetMissCallback();
                    this.Stop();
                }
            }
            else
            {
                // The offset is added along world axes and does not turn with the target.
                _t.position = _targetTr.position + _offset;
                if (_followRotation)
                {
                    // Euler angles are added per axis: a target at (0, 90, 0) with offset (0, 180,
                    // 0) gives (0, 270, 0).
                    _t.eulerAngles = _targetTr.eulerAngles + _rotationOffset;
                }
            }
        }
    }


}
