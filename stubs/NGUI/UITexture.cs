// Stands in for NGUI's UITexture: a widget drawing a texture through its own draw call and material.
using UnityEngine;

public class UITexture : UIWidget
{
	public Texture mainTexture;

	void Awake()
	{
		drawCall = GetComponent<UIDrawCall>();
		if (drawCall == null)
		{
			// NGUI's panel keeps draw calls on separate objects, not on the widget.
			drawCall = gameObject.AddComponent<UIDrawCall>();
		}
	}
}
