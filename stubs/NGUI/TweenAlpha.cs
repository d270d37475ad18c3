// Stands in for NGUI's TweenAlpha: tweens the alpha of the widget or panel on the object.
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		float value = from + (to - from) * factor;
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null)
		{
			widget.alpha = value;
		}
		else
		{
			GetComponent<UIPanel>().alpha = value;
		}
	}
}
