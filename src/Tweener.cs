/*
 * Tween base driven by Unity's Update, which runs only while the component is enabled. Update
 * latches a start time, moves the factor by signed speed times frame time, folds it back for Loop
 * and PingPong, and passes it to Sample. Sample eases it, runs it through animationCurve and hands
 * it to the subclass's OnUpdate. The play controls act only through the sign of _amountPerDelta,
 * the enabled flag and the start latch.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AnimationOrTween
{
    public enum Direction
    {
        Reverse = -1,
        Toggle = 0,
        Forward = 1,
    }
}

/// <summary>
/// Base of the tweens: moves tweenFactor between 0 and 1 over duration, shapes it by method and
/// animationCurve, and hands the result to OnUpdate.
/// </summary>
public abstract class Tweener : MonoBehaviour
{
    /// <summary>
    /// The tween whose onFinished actions are running.
    /// </summary>
    public static Tweener current;

    public enum Method
    {
        Linear,
        EaseIn,
        EaseOut,
        EaseInOut,
        BounceIn,
        BounceOut,
    }

    public enum Style
    {
        Once,
        Loop,
        PingPong,
    }

    public Method method = Method.Linear;
    public Style style = Style.Once;
    public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));
    public bool ignoreTimeScale = true;
    public float delay = 0f;
    public float duration = 1f;
    public bool steeperCurves = false;
    public int tweenGroup = 0;
    public List<Action> onFinished = new List<Action>();

    private bool _started;
    private float _startTime;
    private float _amountPerDelta = 1f;
    private float _factor;

    public float amountPerDelta
    {
        // Duration 2 played in reverse gives -0.5 per second; a duration of 0 or less gives 1000,
        // so the tween ends within a frame.
        get { return Mathf.Sign(_amountPerDelta) * (duration > 0f ? 1f / duration : 1000f); }
    }

    public float tweenFactor
    {
        get { return _factor; }
        // The setter clamps, but Update writes _factor directly so it can overshoot before being
        // folded back.
        set { _factor = Mathf.Clamp01(value); }
    }

    public AnimationOrTween.Direction direction
    {
        get { return _amountPerDelta < 0f ? AnimationOrTween.Direction.Reverse : AnimationOrTween.Direction.Forward; }
    }

    private void Update()
    {
        float time = ignoreTimeScale ? Time.unscaledTime : Time.time;
        if (!_started)
        {
            _started = true;
            // The latch is cleared by Begin, Stop and ResetToBeginning, so delay counts from the
            // first frame after one of them.
            _startTime = time + delay;
        }
        if (time < _startTime)
        {
            return;
        }

        float delta = amountPerDelta;
        // With duration 0.5 and a 0.1 s frame, the factor moves by 0.2.
        _factor += delta * (ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime);
        if (style == Style.Loop)
        {
            // Loop wraps: 1.1 becomes 0.1, and in reverse -0.1 becomes 0.9.
            _factor -= Mathf.Floor(_factor);
        }
        else if (style == Style.PingPong && (_factor > 1f || _factor < 0f))
        {
            // Bounces off the end it passed and turns round.
            _factor = _factor > 1f ? 2f - _factor : -_factor;
            // Flipping the stored sign also flips direction, so a later ResetToBeginning starts
            // from 1.
            _amountPerDelta = -_amountPerDelta;
        }

        // Once ends only at the end it is heading for: 1 going forward, 0 in reverse.
        if (style == Style.Once && (delta > 0f ? _factor >= 1f : _factor <= 0f))
        {
            _factor = Mathf.Clamp01(_factor);
            Sample(_factor, true);
            // Disabled before the callbacks, so a callback can call Play to run the tween again.
            enabled = false;
            // The previous value is restored afterwards, so a callback that finishes another tween
            // leaves current right.
            Tweener before = current;
            current = this;
            // The snapshot lets callbacks add or remove actions without breaking the loop; changes
            // apply from the next finish.
            foreach (Action action in onFinished.ToArray())
            {
                if (null != action)
                {
                    action();
                }
            }
            current = before;
        }
        else
        {
            Sample(_factor, false);
        }
    }

    public void SetOnFinished(Action del)
    {
        onFinished.Clear();
        onFinished.Add(del);
    }

    public void AddOnFinished(Action del)
    {
        onFinished.Add(del);
    }

    public void RemoveOnFinished(Action del)
    {
        onFinished.Remove(del);
    }

    public void ClearOnFinished()
    {
        onFinished.Clear();
    }

    public void Sample(float factor, bool isFinished)
    {
        float val = Mathf.Clamp01(factor);
        switch (method)
        {
            case Method.EaseIn:
                // At 0.5 this gives 1 - sin(pi/4) ≈ 0.293, and steeperCurves squares it to ≈
                // 0.086.
                val = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - val));
                if (steeperCurves) val *= val;
                break;
            case Method.EaseOut:
                val = Mathf.Sin(0.5f * Mathf.PI * val);
                if (steeperCurves) val = 1f - (1f - val) * (1f - val);
                break;
            case Method.EaseInOut:
                // 0.25 becomes 0.25 - 1/(2π) ≈ 0.091, while 0, 0.5 and 1 stay as they are.
                val = val - Mathf.Sin(val * 2f * Mathf.PI) / (2f * Mathf.PI);
                break;
            case Method.BounceIn:
                // BounceIn mirrors BounceOut, so the bounces come at the start.
                val = 1f - Bounce(1f - val);
                break;
            case Method.BounceOut:
                val = Bounce(val);
                break;
        }
        OnUpdate(null != animationCurve ? animationCurve.Evaluate(val) : val, isFinished);
    }

    private static float Bounce(float val)
    {
        // Four parabola pieces joined at 1/2.75, 2/2.75 and 2.5/2.75; 0 maps to 0 and 1 to 7.5625
        // × (0.125/2.75)² + 0.984375 = 1.
        if (val < 1f / 2.75f) return 7.5625f * val * val;
        if (val < 2f / 2.75f) return 7.5625f * (val -= 1.5f / 2.75f) * val + 0.75f;
        if (val < 2.5f / 2.75f) return 7.5625f * (val -= 2.25f / 2.75f) * val + 0.9375f;
        return 7.5625f * (val -= 2.625f / 2.75f) * val + 0.984375f;
    }

    public void PlayForward()
    {
        Play(true);
    }

    public void PlayReverse()
    {
        Play(false);
    }

    /// <summary>
    /// Runs the tween in the given direction from where it is; after Pause it resumes without a new delay.
    /// </summary>
    public void Play(bool forward)
    {
        _amountPerDelta = forward ? 1f : -1f;
        enabled = true;
    }

    public void ResetToBeginning()
    {
        _started = false;
        // Goes to the start of the current direction and samples it at once, so the object shows
        // that value before the next frame.
        _factor = _amountPerDelta < 0f ? 1f : 0f;
        Sample(_factor, false);
    }

    public void Toggle()
    {
        // From 0 it always plays forward; elsewhere it turns whichever way it was going, so a
        // forward tween at 0.4 plays back.
        _amountPerDelta = _factor > 0f ? -_amountPerDelta : 1f;
        enabled = true;
    }

    public void Pause()
    {
        enabled = false;
    }

    /// <summary>
    /// Ends the tween where it is; onFinished is not called.
    /// </summary>
    public void Stop()
    {
        // Clearing the latch makes the next play wait a fresh delay; the factor stays where it
        // was.
        _started = false;
        enabled = false;
    }

    public virtual void SetStartToCurrentValue() { }

    public virtual void SetEndToCurrentValue() { }

    protected abstract void OnUpdate(float factor, bool isFinished);

    /// <summary>
    /// Gets or adds T on go, sets it back to the start without sampling and plays it forward once.
    /// </summary>
    public static T Begin<T>(GameObject go, float duration) where T : Tweener
    {
        T comp = go.GetComponent<T>();
        if (null == comp)
        {
            comp = go.AddComponent<T>();
        }
        // Fields are set directly, so delay, method and the curve keep the component's existing
        // values.
        comp._started = false;
        comp._factor = 0f;
        comp._amountPerDelta = 1f;
        comp.duration = duration;
        comp.style = Style.Once;
        comp.enabled = true;
        return comp;
    }
}
