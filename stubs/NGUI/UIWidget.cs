// Stands in for NGUI's UIWidget: colour, alpha, depth and size of a drawn element.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int width = 100;
	public int height = 100;
	public UIDrawCall drawCall;

	public float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}

	// No atlas here: a sprite keeps the size it has.
	public void MakePixelPerfect()
	{
	}

	// Nothing is cached per panel here.
	public void ParentHasChanged()
	{
	}
}
