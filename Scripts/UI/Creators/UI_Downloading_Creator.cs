/*
 * Finds or creates the UI_Downloading panel under this object and forwards show, hide and button
 * toggling to it through MonoInstance<UI_Downloading>.instance. Init acts only while that instance
 * is null. It adopts a child named UI_Downloading, or else asks the UICreator to create
 * UIPrefab/UI_Downloading. When willDestroy is set, Hide also destroys the panel.
 */
using UnityEngine;

public class UI_Downloading_Creator : MonoBehaviour, UIBase
{
	public UICreator creator = new UICreator();
	private string prefabName = "UI_Downloading";

	private static object _lock = new object();
	public void Init()
	{
		lock (_lock)
		{
			gameObject.active = true;
			if (MonoInstance<UI_Downloading>.instance == null)
			{
				int childNum = transform.childCount;
				bool isAdded = false;
				for (int i = 0; i < childNum; i++)
				{
					// The name must match exactly and the first match wins. If that child has no
					// UI_Downloading component, the instance stays null.
					if (transform.GetChild(i).name.Equals(prefabName))
					{
						isAdded = true;
						MonoInstance<UI_Downloading>.instance = transform.GetChild(i).GetComponent<UI_Downloading>();
						break;
					}
				}
				if (!isAdded)
				{
					creator.createUI(transform, "UIPrefab/" + prefabName);
				}
			}
		}
	}

	public void Show(object param)
	{
		Init();
		MonoInstance<UI_Downloading>.instance.Show(param);
	}

	public void Hide(object param)
	{
		if (MonoInstance<UI_Downloading>.instance != null)
		{
			MonoInstance<UI_Downloading>.instance.Hide(param);
		}

		if (creator.willDestroy)
		{
			if (MonoInstance<UI_Downloading>.instance != null)
			{
				MonoInstance<UI_Downloading>.instance.AnimationOutFinished();
			}
			// Runs after AnimationOutFinished, which is called only while an instance exists.
			creator.destroyUI();
		}

		gameObject.active = true;
	}

	public void EnableButtons()
	{
		if (MonoInstance<UI_Downloading>.instance != null)
		{
			MonoInstance<UI_Downloading>.instance.EnableButtons();
		}
	}

	public void DisableButtons()
	{
		if (MonoInstance<UI_Downloading>.instance != null)
		{
			MonoInstance<UI_Downloading>.instance.DisableButtons();
		}
	}
}
