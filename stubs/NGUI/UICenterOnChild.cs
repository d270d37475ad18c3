// Stands in for NGUI's UICenterOnChild: springs the scroll view so that a child sits in the panel's centre.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
	public void CenterOn(Transform target)
	{
		UIScrollView scrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
		UIPanel panel = scrollView.GetComponent<UIPanel>();

		Vector3 pos = target.localPosition;
		for (Transform t = target.parent; t != panel.transform; t = t.parent)
		{
			pos = Vector3.Scale(pos, t.localScale) + t.localPosition;
		}
		Vector3 offset = new Vector3(pos.x - panel.clipOffset.x, pos.y - panel.clipOffset.y, 0);
		if (scrollView.movement == UIScrollView.Movement.Horizontal)
		{
			offset.y = 0;
		}
		else if (scrollView.movement == UIScrollView.Movement.Vertical)
		{
			offset.x = 0;
		}
		SpringPanel.Begin(panel.gameObject, panel.transform.localPosition - offset, 8f);
	}
}
