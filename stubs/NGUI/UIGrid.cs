// Stands in for NGUI's UIGrid: lays its children out in cells.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public enum Arrangement
	{
		Horizontal,
		Vertical,
	}

	// NGUI's default is Horizontal; here a grid with no arrangement given is one column.
	public Arrangement arrangement = Arrangement.Vertical;
	public float cellWidth = 200f;
	public float cellHeight = 200f;

	void Start()
	{
		Reposition();
	}

	public void Reposition()
	{
		int x = 0;
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform t = transform.GetChild(i);
			if (!t.gameObject.activeSelf)
			{
				continue;
			}
			float depth = t.localPosition.z;
			t.localPosition = (arrangement == Arrangement.Horizontal) ?
				new Vector3(cellWidth * x, 0f, depth) :
				new Vector3(0f, -cellHeight * x, depth);
			++x;
		}
	}
}
