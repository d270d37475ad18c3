// Stands in for NGUI's UIButton: enabled state, sprite / colours and the onClick notify list.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public bool isEnabled = true;
	public string normalSprite;
	public Color defaultColor = Color.white;
	public Color hover = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);
	public List<EventDelegate> onClick = new List<EventDelegate>();

	void OnClick()
	{
		if (isEnabled)
		{
			EventDelegate.Execute(onClick);
		}
	}
}
