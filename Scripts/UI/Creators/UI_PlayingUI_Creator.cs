/*
 * Finds or creates the UI_PlayingUI panel under this object and forwards show, hide and button
 * toggling to it through MonoInstance<UI_PlayingUI>.instance. It also forwards the in-play checks
 * and shop weapon changes. While that instance is null, Init adopts a child named UI_PlayingUI or
 * asks the UICreator to create UIPrefab/UI_PlayingUI. When willDestroy is set, Hide also destroys
 * the panel.
 */
using UnityEngine;

public class UI_PlayingUI_Creator : MonoBehaviour, UIBase
{
	public UICreator creator = new UICreator();
	private string prefabName = "UI_PlayingUI";

	private static object _lock = new object();
	public void Init()
	{
		lock (_lock)
		{
			gameObject.active = true;
			if (MonoInstance<UI_PlayingUI>.instance == null)
			{
				int childNum = transform.childCount;
				bool isAdded = false;
				for (int i = 0; i < childNum; i++)
				{
					if (transform.GetChild(i).name.Equals(prefabName))
					{
						isAdded = true;
						MonoInstance<UI_PlayingUI>.instance = transform.GetChild(i).GetComponent<UI_PlayingUI>();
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
		// There is no null check, so Init must leave a non-null instance for this call to work.
		MonoInstance<UI_PlayingUI>.instance.Show(param);
	}

	public void Hide(object param)
	{
		if (MonoInstance<UI_PlayingUI>.instance != null)
		{
			MonoInstance<UI_PlayingUI>.instance.Hide(param);
		}

		if (creator.willDestroy)
		{
			if (MonoInstance<UI_PlayingUI>.instance != null)
			{
				MonoInstance<UI_PlayingUI>.instance.AnimationOutFinished();
			}
			creator.destroyUI();
		}

		// The creator object stays active whether or not the panel was destroyed.
		gameObject.active = true;
	}

	public void EnableButtons()
	{
		if (MonoInstance<UI_PlayingUI>.instance != null)
		{
			MonoInstance<UI_PlayingUI>.instance.EnableButtons();
		}
	}

	public void DisableButtons()
	{
		if (MonoInstance<UI_PlayingUI>.instance != null)
		{
			MonoInstance<UI_PlayingUI>.instance.DisableButtons();
		}
	}

	/// <summary>
	/// Each forwarder from here down does nothing while no UI_PlayingUI instance exists.
	/// </summary>
	public void ShowUICommon()
	{
		if (MonoInstance<UI_PlayingUI>.instance != null)
		{
			MonoInstance<UI_PlayingUI>.instance.ShowUICommon();
		}
	}

	public void CheckBloodHints()
	{
		if (MonoInstance<UI_PlayingUI>.instance != null)
		{
			MonoInstance<UI_PlayingUI>.instance.CheckBloodHints();
		}
	}

	public void CheckButtonMissionScale()
	{
		if (MonoInstance<UI_PlayingUI>.instance != null)
		{
			MonoInstance<UI_PlayingUI>.instance.CheckButtonMissionScale();
		}
	}

	public void CheckShootAndReloadButton()
	{
		if (MonoInstance<UI_PlayingUI>.instance != null)
		{
			MonoInstance<UI_PlayingUI>.instance.CheckShootAndReloadButton();
		}
	}

	/// <summary>
	/// Passes id and isGun through unchanged.
	/// </summary>
	public void ShopWeaponChange(int id, bool isGun)
	{
		if (MonoInstance<UI_PlayingUI>.instance != null)
		{
			MonoInstance<UI_PlayingUI>.instance.ShopWeaponChange(id, isGun);
		}
	}
}
