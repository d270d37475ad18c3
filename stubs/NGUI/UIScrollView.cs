// Stands in for NGUI's UIScrollView: moves its panel (position and clip offset) when dragged.
using UnityEngine;

[RequireComponent(typeof(UIPanel))]
public class UIScrollView : MonoBehaviour
{
	public enum Movement
	{
		Horizontal,
		Vertical,
	}

	public enum DragEffect
	{
		MomentumAndSpring,
	}

	public delegate void OnDragNotification();

	public Movement movement = Movement.Horizontal;
	public DragEffect dragEffect = DragEffect.MomentumAndSpring;
	public OnDragNotification onDragFinished;
	public bool ShouldRestrictWithinBounds = true;

	// Content back to where the view placed it (clip offset zero): the first item in view.
	public void ResetPosition()
	{
		SpringPanel spring = GetComponent<SpringPanel>();
		if (spring != null)
		{
			spring.enabled = false;
		}
		Vector2 offset = GetComponent<UIPanel>().clipOffset;
		MoveRelative(new Vector3(offset.x, offset.y, 0));
	}

	public void MoveRelative(Vector3 relative)
	{
		UIPanel panel = GetComponent<UIPanel>();
		transform.localPosition += relative;
		Vector2 offset = panel.clipOffset;
		offset.x -= relative.x;
		offset.y -= relative.y;
		panel.clipOffset = offset;
	}

	// One finished drag gesture (the host's UICamera.Drag on this view or an object inside it).
	public void Drag(Vector2 delta)
	{
		if (movement == Movement.Horizontal)
		{
			delta.y = 0;
		}
		else if (movement == Movement.Vertical)
		{
			delta.x = 0;
		}
		MoveRelative(new Vector3(delta.x, delta.y, 0));
		if (onDragFinished != null)
		{
			onDragFinished();
		}
	}
}
