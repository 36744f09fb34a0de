// Stand-in for NGUI's tweens (UITweener, TweenPosition, TweenScale, TweenAlpha): while enabled,
// each moves its factor over its duration in Update and applies it to the object.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour {
    public enum Style {
        Once,
        Loop,
        PingPong,
    }

    public Style style = Style.Once;
    public float delay = 0f;
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    private float mFactor = 0f;
    private float mDirection = 1f;
    private float mWait = 0f;
    private bool mStarted = false;

    public float tweenFactor {
        get { return mFactor; }
        set { mFactor = Mathf.Clamp01(value); }
    }

    public void PlayForward() {
        Play(true);
    }

    public void PlayReverse() {
        Play(false);
    }

    /// <summary>
    /// Runs from the current factor towards 1 (forward) or 0, after the delay.
    /// </summary>
    public void Play(bool forward) {
        mDirection = forward ? 1f : -1f;
        mWait = delay;
        mStarted = true;
        enabled = true;
    }

    void Update() {
        // This uses scaled game time only, whereas NGUI's tweens by default ignore Time.timeScale
        // and keep running while the game is paused.
        float delta = Time.deltaTime;
        if (!mStarted) {
            mStarted = true;
            mWait = delay;
        }
        if (mWait > 0f) {
            mWait -= delta;
            if (mWait > 0f) return;
            delta = -mWait;
            mWait = 0f;
        }

        mFactor += (duration > 0f ? delta / duration : 1f) * mDirection;
        bool finished = false;
        if (style == Style.Loop) {
            if (mFactor > 1f) mFactor -= Mathf.FloorToInt(mFactor);
            if (mFactor < 0f) mFactor += Mathf.CeilToInt(-mFactor);
        } else if (style == Style.PingPong) {
            if (mFactor > 1f) { mFactor = 2f - mFactor; mDirection = -mDirection; }
            if (mFactor < 0f) { mFactor = -mFactor; mDirection = -mDirection; }
        } else {
            finished = mDirection > 0f ? mFactor >= 1f : mFactor <= 0f;
            mFactor = Mathf.Clamp01(mFactor);
        }
        OnUpdate(mFactor);

        if (finished) {
            enabled = false;
            mStarted = false;
            EventDelegate.Execute(onFinished);
        }
    }

    protected abstract void OnUpdate(float factor);
}

public class TweenPosition : UITweener {
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor) {
        transform.localPosition = from * (1f - factor) + to * factor;
    }
}

public class TweenScale : UITweener {
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void OnUpdate(float factor) {
        transform.localScale = from * (1f - factor) + to * factor;
    }
}

/// <summary>
/// Fades the widget of its object, or else its panel.
/// </summary>
public class TweenAlpha : UITweener {
    public float from = 1f;
    public float to = 1f;

    protected override void OnUpdate(float factor) {
        float a = from + (to - from) * factor;
        UIWidget widget = GetComponent<UIWidget>();
        if (widget != null) {
            widget.alpha = a;
            return;
        }
        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null) panel.alpha = a;
    }
}
