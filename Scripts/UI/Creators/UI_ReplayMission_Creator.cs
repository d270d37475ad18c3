/*
 * Finds or creates the UI_ReplayMission panel under this object and forwards show, hide, button
 * toggling and state updates to it through MonoInstance<UI_ReplayMission>.instance. While that
 * instance is null, Init adopts a child named UI_ReplayMission or asks the UICreator to create
 * UIPrefab/UI_ReplayMission. When willDestroy is set, Hide also destroys the panel.
 */
using UnityEngine;

public class UI_ReplayMission_Creator : MonoBehaviour, UIBase
{
	public UICreator creator = new UICreator();
	private string prefabName = "UI_ReplayMission";

	private static object _lock = new object();
	public void Init()
	{
		lock (_lock)
		{
			gameObject.active = true;
			if (MonoInstance<UI_ReplayMission>.instance == null)
			{
				int childNum = transform.childCount;
				bool isAdded = false;
				for (int i = 0; i < childNum; i++)
				{
					if (transform.GetChild(i).name.Equals(prefabName))
					{
						isAdded = true;
						MonoInstance<UI_ReplayMission>.instance = transform.GetChild(i).GetComponent<UI_ReplayMission>();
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
		MonoInstance<UI_ReplayMission>.instance.Show(param);
	}

	public void Hide(object param)
	{
		if (MonoInstance<UI_ReplayMission>.instance != null)
		{
			MonoInstance<UI_ReplayMission>.instance.Hide(param);
		}

		if (creator.willDestroy)
		{
			if (MonoInstance<UI_ReplayMission>.instance != null)
			{
				// Called before destroyUI, and only while an instance exists.
				MonoInstance<UI_ReplayMission>.instance.AnimationOutFinished();
			}
			creator.destroyUI();
		}

		gameObject.active = true;
	}

	public void EnableButtons()
	{
		if (MonoInstance<UI_ReplayMission>.instance != null)
		{
			MonoInstance<UI_ReplayMission>.instance.EnableButtons();
		}
	}

	public void DisableButtons()
	{
		if (MonoInstance<UI_ReplayMission>.instance != null)
		{
			MonoInstance<UI_ReplayMission>.instance.DisableButtons();
		}
	}

	/// <summary>
	/// Does nothing until an instance exists.
	/// </summary>
	public void UpdateState()
	{
		if (MonoInstance<UI_ReplayMission>.instance != null)
		{
			MonoInstance<UI_ReplayMission>.instance.UpdateState();
		}
	}
}
