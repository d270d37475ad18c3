// Stands in for NGUI's UIScrollBar: a 0..1 value that follows a drag along the bar and notifies its onChange list when it changes.
using System.Collections.Generic;
using UnityEngine;

public class UIScrollBar : MonoBehaviour
{
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField]
	float mValue = 1f;

	// The bar's length in pixels: a drag of that length moves the value from 0 to 1 (the view sets it).
	public float length = 100f;

	public float value
	{
		get { return mValue; }
		set
		{
			value = Mathf.Clamp01(value);
			if (mValue != value)
			{
				mValue = value;
				EventDelegate.Execute(onChange);
			}
		}
	}

	void OnDrag(Vector2 delta)
	{
		value += delta.x / length;
	}
}
