/*
 * Flashes full-screen overlays: black, red, or blood along one edge. Each effect switches its
 * overlay on, fades it in with an Alpha animation, and switches it off when the fade-in ends, so
 * one call gives a single flash. Each effect uses its own overlay, so effects can overlap.
 */
using UnityEngine;

public class UI_ScreenEffect : MonoBehaviour
{
    public UI_AnimationCtrl redScreen;
    public UI_AnimationCtrl blackScreen;
    public UI_AnimationCtrl bloodLeftScreen;
    public UI_AnimationCtrl bloodRightScreen;
    public UI_AnimationCtrl bloodDownScreen;
    public UI_AnimationCtrl bloodTopScreen;

    public void ShowScreenEffect(ScreenColorEffect color)
    {
        // The root must be active for the overlay children to show, because SetActiveRecursively
        // on a child does not activate its parents.
        gameObject.active = true;
        switch (color)
        {
            case ScreenColorEffect.Black:
                blackScreen.gameObject.SetActiveRecursively(true);
                // Only an in listener is passed, so the overlay is switched off as soon as the
                // fade-in finishes and no close animation plays.
                blackScreen.Show(UIAnimationType.Alpha, BlackInFinished);
                break;
            case ScreenColorEffect.Red:
                redScreen.gameObject.SetActiveRecursively(true);
                redScreen.Show(UIAnimationType.Alpha, RedInFinished);
                break;
            case ScreenColorEffect.BloodLeft:
                bloodLeftScreen.gameObject.SetActiveRecursively(true);
                bloodLeftScreen.Show(UIAnimationType.Alpha, BloodLeftFinished);
                break;
            case ScreenColorEffect.BloodRight:
                bloodRightScreen.gameObject.SetActiveRecursively(true);
                bloodRightScreen.Show(UIAnimationType.Alpha, BloodRightFinished);
                break;
            case ScreenColorEffect.BloodTop:
                bloodTopScreen.gameObject.SetActiveRecursively(true);
                bloodTopScreen.Show(UIAnimationType.Alpha, BloodTopFinished);
                break;
            case ScreenColorEffect.BloodDown:
                bloodDownScreen.gameObject.SetActiveRecursively(true);
                bloodDownScreen.Show(UIAnimationType.Alpha, BloodDownFinished);
                break;
        }
    }

    public void BlackInFinished()
    {
        blackScreen.gameObject.SetActiveRecursively(false);
    }

    public void RedInFinished()
    {
        redScreen.gameObject.SetActiveRecursively(false);
    }

    public void BloodLeftFinished()
    {
        bloodLeftScreen.gameObject.SetActiveRecursively(false);
    }
    public void BloodRightFinished()
    {
        bloodRightScreen.gameObject.SetActiveRecursively(false);
    }
    public void BloodTopFinished()
    {
        bloodTopScreen.gameObject.SetActiveRecursively(false);
    }
    public void BloodDownFinished()
    {
        bloodDownScreen.gameObject.SetActiveRecursively(false);
    }
    private void HideAll()
    {
        // Switches every overlay off, then turns only the root back on so that a later
        // ShowScreenEffect can run.
        gameObject.SetActiveRecursively(false);
        gameObject.active = true;
    }
}
