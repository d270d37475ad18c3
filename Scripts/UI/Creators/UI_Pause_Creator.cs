/*
 * Finds or creates the UI_Pause panel under this object and forwards show, hide, button toggling,
 * state updates and a showing query to it through MonoInstance<UI_Pause>.instance. While that
 * instance is null, Init adopts a child named UI_Pause or asks the UICreator to create
 * UIPrefab/UI_Pause.
 */
using UnityEngine;

public class UI_Pause_Creator : MonoBehaviour, UIBase
{
	public UICreator creator = new UICreator();
	private string prefabName = "UI_Pause";

	private static object _lock = new object();
	public void Init()
	{
		lock (_lock)
		{
			gameObject.active = true;
			if (MonoInstance<UI_Pause>.instance == null)
			{
				int childNum = transform.childCount;
				bool isAdded = false;
				for (int i = 0; i < childNum; i++)
				{
					if (transform.GetChild(i).name.Equals(prefabName))
					{
						isAdded = true;
						MonoInstance<UI_Pause>.instance = transform.GetChild(i).GetComponent<UI_Pause>();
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
		MonoInstance<UI_Pause>.instance.Show(param);
	}

	public void Hide(object param)
	{
		if (MonoInstance<UI_Pause>.instance != null)
		{
			MonoInstance<UI_Pause>.instance.Hide(param);
		}

		if (creator.willDestroy)
		{
			if (MonoInstance<UI_Pause>.instance != null)
			{
				MonoInstance<UI_Pause>.instance.AnimationOutFinished();
			}
			creator.destroyUI();
		}

		gameObject.active = true;
	}

	public void EnableButtons()
	{
		if (MonoInstance<UI_Pause>.instance != null)
		{
			MonoInstance<UI_Pause>.instance.EnableButtons();
		}
	}

	public void DisableButtons()
	{
		if (MonoInstance<UI_Pause>.instance != null)
		{
			MonoInstance<UI_Pause>.instance.DisableButtons();
		}
	}

	/// <summary>
	/// Returns false while no UI_Pause instance exists, so a panel that was never created counts as
	/// not showing.
	/// </summary>
	public bool IsShowing()
	{
		if (MonoInstance<UI_Pause>.instance != null)
		{
			return MonoInstance<UI_Pause>.instance.IsShowing();
		}
		return false;
	}

	/// <summary>
	/// State updates are dropped while no instance exists.
	/// </summary>
	public void UpdateState()
	{
		if (MonoInstance<UI_Pause>.instance != null)
		{
			MonoInstance<UI_Pause>.instance.UpdateState();
		}
	}
}
