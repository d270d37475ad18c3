/*
 * Animates a loading bar whose shown progress climbs toward a target at a chosen speed each frame.
 * Each step updates the fill sprite and the percent label.
 */
using UnityEngine;

public class UI_Loading : MonoBehaviour
{
	public UISprite spriteProgress;
	public UILabel labelProgress;

	private float curProgress = 0;
	private float targetProgress = 0;
	private float velocity = 1;

	void Update()
	{
		if (curProgress < targetProgress)
		{
			// Progress only rises. At velocity 2 and a 0.1 s frame, 0.3 becomes 0.5 and is then
			// clamped down to a lower target.
			curProgress += velocity * RealTime.deltaTime;
			if (curProgress > targetProgress)
			{
				curProgress = targetProgress;
			}
			UpdateProgress();
		}
	}

	public void Show()
	{
		curProgress = 0;
		targetProgress = 0;
		UpdateProgress();
		gameObject.SetActiveRecursively(true);
	}

	public void Hide()
	{
		gameObject.SetActiveRecursively(false);
	}

	public void SetCurrentProgress(LoadingVecolity loadingVecolity, float progress)
	{
		if (!gameObject.active)
		{
			Show();
		}
		velocity = loadingVecolity == LoadingVecolity.quick ? 2f : 0.5f;
		targetProgress = progress;
	}

	public bool GetLoadingFinished()
	{
		return curProgress >= targetProgress;
	}

	private void UpdateProgress()
	{
		spriteProgress.fillAmount = curProgress;
		// Truncates, so 0.456 shows as 45%.
		labelProgress.text = (int)(curProgress * 100) + "%";
	}
}
