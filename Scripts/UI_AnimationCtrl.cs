/*
 * Plays open and close tweens for a UI element and reports when each one finishes. Show stores the
 * animation type and two listeners, then starts the tweens forward; Hide starts the same tweens in
 * reverse. Completion is timed by two regulators set to the tween duration and polled in Update.
 * Starting one direction disables the other direction's regulator, so a half-played animation
 * fires no stale callback.
 */
using UnityEngine;

public class UI_AnimationCtrl : MonoBehaviour
{
    public TweenAlpha tweenAlpha;
    public TweenScale tweenScale;
    public TweenPosition TweenPosition;

    private UIAnimationType animationType;
    public delegate void AnimationInFinishListener();
    private AnimationInFinishListener AnimationInListener;
    public delegate void AnimationOutFinishListener();
    private AnimationOutFinishListener AnimationOutListener;

    private FlexibleRealTimeRegulator realTimeRegulatorIn = new FlexibleRealTimeRegulator();
    private FlexibleRealTimeRegulator realTimeRegulatorOut = new FlexibleRealTimeRegulator();
    bool HideSetFalse = true;
    private void Update()
    {
        // Each regulator is disabled before its callback runs, so the callback fires once per
        // play, and a callback that starts a new play keeps its new timer.
        if (realTimeRegulatorIn.IsTimeEnd())
        {
            realTimeRegulatorIn.DisableRegulator();
            OnFinishedIn();
        }
        if (realTimeRegulatorOut.IsTimeEnd())
        {
            realTimeRegulatorOut.DisableRegulator();
            OnFinishedOut();
        }
    }

    /// <summary>
    /// The listeners replace any left from an earlier Show; passing null clears them.
    /// </summary>
    public void Show(UIAnimationType _animationType, AnimationInFinishListener _AnimationInListener = null, AnimationOutFinishListener _AnimationOutListener = null)
    {
        animationType = _animationType;
        AnimationInListener = _AnimationInListener;
        AnimationOutListener = _AnimationOutListener;
        PlayInAnimation();
    }

    /// <summary>
    /// When SetActive is true, the default, this object is switched off after the close animation;
    /// false leaves that to the out listener.
    /// </summary>
    public void Hide(bool SetActive = true)
    {
        HideSetFalse = SetActive;
        PlayOutAnimation();
    }

    private void PlayInAnimation()
    {
        switch (animationType)
        {
            case UIAnimationType.Null:
                // The Null type has no tween, so the in callback runs at once, inside Show.
                OnFinishedIn();
                break;
            case UIAnimationType.Alpha:
                tweenAlpha.enabled = true;
                tweenAlpha.PlayForward();
                // The reset comes after PlayForward so the tween starts from its first value even
                // if it was stopped midway.
                tweenAlpha.ResetToBeginning();
                realTimeRegulatorIn.ResetPeriodTime(tweenAlpha.duration);
                break;
            case UIAnimationType.Scale:
                tweenScale.enabled = true;
                tweenScale.PlayForward();
                tweenScale.ResetToBeginning();
                realTimeRegulatorIn.ResetPeriodTime(tweenScale.duration);
                break;
            case UIAnimationType.Position:
                this.TweenPosition.enabled = true;
                this.TweenPosition.PlayForward();
                this.TweenPosition.ResetToBeginning();
                realTimeRegulatorIn.ResetPeriodTime(this.TweenPosition.duration);
                break;
            case UIAnimationType.Alpha_Scale:
                tweenAlpha.enabled = true;
                tweenAlpha.PlayForward();
                tweenAlpha.ResetToBeginning();
                tweenScale.enabled = true;
                tweenScale.PlayForward();
                tweenScale.ResetToBeginning();
                // Both tweens run, but only the alpha duration is timed; if the scale tween lasts
                // longer, the in callback fires before it ends.
                realTimeRegulatorIn.ResetPeriodTime(tweenAlpha.duration);
                break;
        }
        realTimeRegulatorOut.DisableRegulator();
    }

    public void OnFinishedIn()
    {
        if (AnimationInListener != null)
        {
            AnimationInListener();
        }
    }

    private void PlayOutAnimation()
    {
        switch (animationType)
        {
            case UIAnimationType.Null:
                OnFinishedOut();
                break;
            case UIAnimationType.Alpha:
                tweenAlpha.enabled = true;
                // Reverse play starts from the tween's current value, with no reset, so a
                // half-open element closes from where it is. The timer still waits the full
                // duration.
                tweenAlpha.PlayReverse();
                realTimeRegulatorOut.ResetPeriodTime(tweenAlpha.duration);
                break;
            case UIAnimationType.Scale:
                tweenScale.enabled = true;
                tweenScale.PlayReverse();
                realTimeRegulatorOut.ResetPeriodTime(tweenScale.duration);
                break;
            case UIAnimationType.Position:
                this.TweenPosition.enabled = true;
                this.TweenPosition.PlayReverse();
                realTimeRegulatorOut.ResetPeriodTime(this.TweenPosition.duration);
                break;
            case UIAnimationType.Alpha_Scale:
                tweenAlpha.enabled = true;
                tweenAlpha.PlayReverse();
                tweenScale.enabled = true;
                tweenScale.PlayReverse();
                realTimeRegulatorOut.ResetPeriodTime(tweenAlpha.duration);
                break;
        }
        realTimeRegulatorIn.DisableRegulator();
    }

    public void OnFinishedOut()
    {
        if (AnimationOutListener != null)
        {
            AnimationOutListener();
        }

        // The out listener runs before the object is switched off.
        if (HideSetFalse)
        {
            SetActive(false);
        }
    }

    private void SetActive(bool active)
    {
        gameObject.SetActiveRecursively(active);
    }
}
