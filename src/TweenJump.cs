/*
 * Moves a transform along a jump arc: the tween factor interpolates x and z from _from to _to,
 * while y follows a constant-gravity curve over time. Gravity is set from the duration so the arc
 * returns to the starting height at the end; _to.y is never used. When a target transform is set,
 * its x and z replace the destination each frame, so the jump follows it; ChangeTarget2Pos
 * switches back to a fixed point.
 */
using UnityEngine;

/// <summary>
/// 移动
/// </summary>
public class TweenJump : Tweener
{
    public Vector3 _from;
    public Vector3 _to;

    /// <summary>
    /// 速度
    /// </summary>
    public float _speed;

    /// <summary>
	/// 重力
	/// </summary>
    public float _gravity;

    public Transform _target;

    /// <summary>
    /// 是否是世界空间的坐标, 若是true, 则使用 transform.position , 若是false,使用transform.localPosition
    /// </summary>
    [HideInInspector]
    public bool _worldSpace;

    /// <summary>
    /// Lazily cached transform and game object, filled on first access.
    /// </summary>
    private Transform _t;
    private GameObject _go;
    public Transform cachedTransform
    {
        get
        {
            if (_t == null)
            {
                _t = transform;
            }
            return _t;
        }
    }

    public GameObject cachedGo
    {
        get
        {
            if (null == _go)
            {
                _go = gameObject;
            }
            return _go;
        }
    }

    /// <summary>
    /// 当前值
    /// </summary>
    public Vector3 value
    {
        // Reads world or local position depending on _worldSpace; the setter writes the same
        // space.
        get
        {
            return _worldSpace ? cachedTransform.position : cachedTransform.localPosition;
        }
        set
        {
            if (_worldSpace)
            {
                cachedTransform.position = value;
            }
            else
            {
                cachedTransform.localPosition = value;
            }
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        if (null != _target)
        {
            // A moving target is followed on x and z every frame. Its height is ignored.
            // Without _worldSpace, value is a local position, so the target is taken into the parent's space.
            Vector3 targetPos = _worldSpace || null == cachedTransform.parent ? _target.position : cachedTransform.parent.InverseTransformPoint(_target.position);
            _to.x = targetPos.x;
            _to.z = targetPos.z;
        }
        Vector3 pos;
        pos = new Vector3();
        float f = 1 - factor;
        pos.x = _from.x * f + _to.x * factor;
        pos.z = _from.z * f + _to.z * factor;
        // Elapsed seconds derived from the factor, e.g. duration 1 and factor 0.5 give 0.5.
        float time = duration * factor;
        // y = from.y + v·t + ½·g·t²; with jumpPower 4 and duration 1, g is -8, the peak at t 0.5
        // is 1 unit above the start, and y is back at from.y at t 1.
        pos.y = _from.y + _speed * time + 0.5f * _gravity * time * time;
        value = pos;
    }

    static public TweenJump Begin(GameObject go, float duration, Transform target, float jumpPower)
    {
        TweenJump comp = Tweener.Begin<TweenJump>(go, duration);
        // Starts from the target's world position; OnUpdate then refreshes x and z while the
        // target is set.
        Vector3 v = null == target ? comp.value : target.position;

        comp._from = comp.value;
        comp._to = v;
        comp._target = target;
        comp._speed = jumpPower;
        // g = -2v/duration makes v·d + ½·g·d² zero, so the jump lands at its starting height.
        comp._gravity = -(2 * jumpPower / duration);
        return comp;
    }

    static public TweenJump Begin(GameObject go, float duration, float x, float z, float jumpPower)
    {
        TweenJump comp = Tweener.Begin<TweenJump>(go, duration);

        comp._from = comp.value;
        // The y component is a placeholder, since OnUpdate takes height from _from only.
        comp._to = new Vector3(x, 0, z);
        comp._target = null;
        comp._speed = jumpPower;
        comp._gravity = -(2 * jumpPower / duration);
        return comp;
    }

    public void Begin(float duration, float x, float z, float jumpPower)
    {
        Begin(cachedGo, duration, x, z, jumpPower);
    }

    public void Begin(float duration, Transform target, float jumpPower)
    {
        Begin(cachedGo, duration, target, jumpPower);
    }

    public void ChangeTarget2Transform(Transform t)
    {
        _target = t;
    }

    public void ChangeTarget2Pos(float x, float z)
    {
        _target = null;
        // Clearing the target stops OnUpdate from overwriting _to.
        _to = new Vector3(x, 0, z);
    }

    #region 上下文以及内部使用方法

    [ContextMenu("Set 'From' to current value")]
    public override void SetStartToCurrentValue() { _from = value; }

    [ContextMenu("Set 'To' to current value")]
    public override void SetEndToCurrentValue() { _to = value; }

    [ContextMenu("Assume value of 'From'")]
    private void SetCurrentValueToStart() { value = _from; }

    [ContextMenu("Assume value of 'To'")]
    private void SetCurrentValueToEnd() { value = _to; }
    #endregion
}
