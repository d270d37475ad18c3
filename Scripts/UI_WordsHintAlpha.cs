/*
 * Shows a text hint that fades in, stays for a set time and fades out. PlayAppearAni sets the
 * text, plays the alpha tween forward and starts a timer. Update reverses the tween when the timer
 * ends, and InFinsihed hides the object only after that reverse play.
 */
using UnityEngine;

public class UI_WordsHintAlpha: MonoBehaviour
{
    public TweenAlpha tweenAlpha;
    public UILabel uiLabel;
    
    private float ShowTime;
    private FlexibleRealTimeRegulator realTimeRegulator = new FlexibleRealTimeRegulator();
    private bool enableFinishFunc = true;

    private void Update()
    {
        if (realTimeRegulator.IsTimeEnd())
        {
            PlayOutAnimation();
            // The regulator is disabled after the fade-out starts, so the fade-out plays once per
            // show.
            realTimeRegulator.DisableRegulator();
        }
    }

    public void Hide()
    {
        gameObject.SetActiveRecursively(false);
    }

    public void PlayAppearAni(string str)
    {
        // The default display time is 2.5 seconds; the float overload keeps the current label
        // text.
        PlayAppearAni(str, 2.5f);
    }
    public void PlayAppearAni(float time)
    {
        PlayAppearAni(uiLabel.text, time);
    }
    public void PlayAppearAni(string str, float _ShowTime)
    {
        gameObject.SetActiveRecursively(true);
        uiLabel.text = str;
        ShowTime = _ShowTime;
        PlayInAnimation();
        realTimeRegulator.ResetPeriodTime(ShowTime);
    }

    public void FinishDisappear()
    {
        gameObject.SetActiveRecursively(false);
    }

    public void PlayInAnimation()
    {
        enableFinishFunc = true;
        tweenAlpha.enabled = true;
        tweenAlpha.PlayForward();
        tweenAlpha.ResetToBeginning();
    }

    public void InFinsihed()
    {
        // enableFinishFunc is true after a forward play, so the end of the fade-in is ignored.
        if (enableFinishFunc)
        {
            return;
        }
        gameObject.SetActiveRecursively(false);
    }

    public void PlayOutAnimation()
    {
        enableFinishFunc = false;
        tweenAlpha.enabled = true;
        tweenAlpha.PlayReverse();
    }
}
