// Stands in for NGUI's UIScrollBar: a 0..1 value that notifies its onChange list when it changes.
using System.Collections.Generic;
using UnityEngine;

public class UIScrollBar : MonoBehaviour
{
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField]
	float mValue = 1f;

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
}
