/*
 * Shows a text hint that moves in with a transform tween, stays for a set time and moves back out.
 * Each PlayDisappearAni overload sets the text, plays the tween forward and starts the timer.
 * Update plays the tween in reverse when the time ends, and InFinsihed hides the object only after
 * that reverse play.
 */
using UnityEngine;
using System.Collections;

public class UI_WordsHints : MonoBehaviour
{
    public TweenTransform tweenTransform;
    public UILabel uiLabel;

    private float ShowTime;
    private FlexibleRealTimeRegulator realTimeRegulator = new FlexibleRealTimeRegulator();
    private bool enableFinishFunc = true;

    private void Update()
    {
        if (realTimeRegulator.IsTimeEnd())
        {
            PlayOutAnimation();
            // The regulator is disabled after the reverse starts, so the reverse plays once per
            // show.
            realTimeRegulator.DisableRegulator();
        }
    }

    public void Hide()
    {
        gameObject.SetActiveRecursively(false);
    }

    public void PlayDisappearAni(string str)
    {
        // The default display time is 2.5 seconds.
        PlayDisappearAni(str, 2.5f);
    }
    public void PlayDisappearAni(string str, float _ShowTime)
    {
        gameObject.SetActiveRecursively(true);
        uiLabel.text = str;
        ShowTime = _ShowTime;
        PlayInAnimation();
        realTimeRegulator.ResetPeriodTime(ShowTime);
    }
    /// <summary>
    /// This iterator overload does nothing unless it is started with StartCoroutine, and its delay
    /// counts scaled time.
    /// </summary>
    public IEnumerator PlayDisappearAni(string str, float _ShowTime,float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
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
        tweenTransform.enabled = true;
        tweenTransform.PlayForward();
        tweenTransform.ResetToBeginning();
    }

    public void InFinsihed()
    {
        // The end of the forward play is ignored, because enableFinishFunc is false only after
        // PlayOutAnimation.
        if (enableFinishFunc)
        {
            return;
        }
        Hide();
    }

    public void PlayOutAnimation()
    {
        enableFinishFunc = false;
        tweenTransform.enabled = true;
        tweenTransform.PlayReverse();
    }
}
