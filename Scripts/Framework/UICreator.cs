using UnityEngine;

// Instantiates a window view under its creator (named after the view) and keeps it hidden until the window shows itself.
public class UICreator
{
	public bool willDestroy = false;
	private GameObject uiObject;

	public void createUI(Transform parent, string prefabPath)
	{
		uiObject = (GameObject)Object.Instantiate(Resources.Load(prefabPath));
		// The name is the path's last segment: "UI/Shop/UI_Shop" gives "UI_Shop". A path with no
		// '/' keeps the whole path, since -1 + 1 = 0.
		uiObject.name = prefabPath.Substring(prefabPath.LastIndexOf('/') + 1);
		// Setting parent keeps the world transform and changes the local values. The prefab's
		// local position and scale are saved here and restored after.
		Vector3 localPosition = uiObject.transform.localPosition;
		Vector3 localScale = uiObject.transform.localScale;
		uiObject.transform.parent = parent;
		uiObject.transform.localPosition = localPosition;
		uiObject.transform.localScale = localScale;
		uiObject.SetActiveRecursively(false);
	}

	public void destroyUI()
	{
		if (uiObject != null)
		{
			// The object is destroyed at once, so createUI can build it again within the same
			// frame.
			Object.DestroyImmediate(uiObject);
			uiObject = null;
		}
	}
}
