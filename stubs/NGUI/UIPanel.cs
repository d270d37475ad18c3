// Stands in for NGUI's UIPanel: depth, alpha and the clipping offset that scrolling moves.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public int depth;
	public float alpha = 1f;
	public Vector2 clipOffset;

	public Transform cachedTransform
	{
		get { return transform; }
	}

	// Nothing is drawn here, so there is nothing to rebuild.
	public void SetDirty()
	{
	}
}
