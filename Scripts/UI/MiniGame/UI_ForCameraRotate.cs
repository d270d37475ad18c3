using UnityEngine;
using System;

// A touch area (the whole screen for CameraDragArea.Fullscreen) that hands its drags and presses on.
public class UI_ForCameraRotate : MonoBehaviour
{
	private Action<Vector2> onDrag;
	private Action<bool> onPress;

	public void SetDragDelegegate(CameraDragArea area, Action<Vector2> _onDrag)
	{
		onDrag = _onDrag;
		// Assigning replaces any earlier drag handler rather than adding a second one.
		UIEventListener.Get(gameObject).onDrag = Dragged;
	}

	public void SetPressDelegegate(CameraDragArea area, Action<bool> _onPress)
	{
		onPress = _onPress;
		UIEventListener.Get(gameObject).onPress = Pressed;
	}

	private void Dragged(GameObject go, Vector2 delta)
	{
		// delta is the pointer movement since the last drag event, passed on unchanged.
		onDrag(delta);
	}

	private void Pressed(GameObject go, bool pressed)
	{
		onPress(pressed);
	}
}
