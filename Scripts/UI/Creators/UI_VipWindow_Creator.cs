/*
 * Creates or adopts the UI_VipWindow under this object and relays the UIBase calls to it. The
 * first Show finds a child named "UI_VipWindow" or has UICreator load the prefab. The other calls
 * only act once an instance is registered.
 */
using UnityEngine;

public class UI_VipWindow_Creator : MonoBehaviour, UIBase
{
	public UICreator creator = new UICreator();
	private string prefabName = "UI_VipWindow";

	/// <summary>
	/// A static lock, shared by every instance of this creator class.
	/// </summary>
	private static object _lock = new object();
	public void Init()
	{
		lock (_lock)
		{
			// The creator object is activated before the search so the window can live under it.
			gameObject.active = true;
			if (MonoInstance<UI_VipWindow>.instance == null)
			{
				int childNum = transform.childCount;
				bool isAdded = false;
				for (int i = 0; i < childNum; i++)
				{
					// The name must equal the prefab name exactly. Renamed or cloned children are
					// not recognised.
					if (transform.GetChild(i).name.Equals(prefabName))
					{
						isAdded = true;
						MonoInstance<UI_VipWindow>.instance = transform.GetChild(i).GetComponent<UI_VipWindow>();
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
		MonoInstance<UI_VipWindow>.instance.Show(param);
	}

	public void Hide(object param)
	{
		if (MonoInstance<UI_VipWindow>.instance != null)
		{
			MonoInstance<UI_VipWindow>.instance.Hide(param);
		}

		// When UICreator is set to destroy, AnimationOutFinished runs before destroyUI.
		if (creator.willDestroy)
		{
			if (MonoInstance<UI_VipWindow>.instance != null)
			{
				MonoInstance<UI_VipWindow>.instance.AnimationOutFinished();
			}
			creator.destroyUI();
		}

		// The creator stays active after the window is hidden or destroyed.
		gameObject.active = true;
	}

	public void EnableButtons()
	{
		if (MonoInstance<UI_VipWindow>.instance != null)
		{
			MonoInstance<UI_VipWindow>.instance.EnableButtons();
		}
	}

	public void DisableButtons()
	{
		if (MonoInstance<UI_VipWindow>.instance != null)
		{
			MonoInstance<UI_VipWindow>.instance.DisableButtons();
		}
	}
}
