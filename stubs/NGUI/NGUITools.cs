// Stands in for NGUI's NGUITools: the helpers the scripts call.
using UnityEngine;

public static class NGUITools
{
	public static T FindInParents<T>(GameObject go) where T : Component
	{
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			T comp = t.GetComponent<T>();
			if (comp != null)
			{
				return comp;
			}
		}
		return null;
	}
}
