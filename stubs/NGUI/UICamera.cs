// Stands in for NGUI's UICamera: the event source; the host clicks, presses and drags objects through it.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public class MouseOrTouch
	{
		public Vector2 pos;
	}

	public static MouseOrTouch currentTouch = new MouseOrTouch();
	public static Vector2 touchPos;

	// What NGUI's raycast would hit: an active object, not a disabled button.
	static bool IsTouchable(GameObject go)
	{
		UIButton button = go.GetComponent<UIButton>();
		return go.activeInHierarchy && (button == null || (button.enabled && button.isEnabled));
	}

	// OnClick reaches the object's UIEventListener (onClick) and UIButton (its onClick list), as NGUI's Notify does.
	public static bool Click(GameObject go)
	{
		if (!IsTouchable(go))
		{
			return false;
		}
		Vector3 pos = go.transform.position;
		Camera cam = Camera.main;
		if (cam != null)
		{
			pos = cam.WorldToScreenPoint(pos);
		}
		currentTouch.pos = new Vector2(pos.x, pos.y);
		// Only OnClick is sent; in NGUI a tap also sends OnPress true and then false before it.
		go.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
		return true;
	}

	public static bool Press(GameObject go, bool pressed)
	{
		if (pressed && !IsTouchable(go))
		{
			return false;
		}
		currentTouch.pos = touchPos;
		go.SendMessage("OnPress", pressed, SendMessageOptions.DontRequireReceiver);
		return true;
	}

	// A drag inside a scroll view also scrolls it (NGUI's UIDragScrollView).
	public static void Drag(GameObject go, Vector2 delta)
	{
		currentTouch.pos = touchPos;
		go.SendMessage("OnDrag", delta, SendMessageOptions.DontRequireReceiver);
		UIScrollView scrollView = NGUITools.FindInParents<UIScrollView>(go);
		if (scrollView != null && scrollView.enabled)
		{
			scrollView.Drag(delta);
		}
	}
}
