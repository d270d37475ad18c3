/*
 * Finds or creates the UI_MissionRelate panel under this object and forwards show, hide, button
 * toggling, retry and give-up to it through MonoInstance<UI_MissionRelate>.instance. While that
 * instance is null, Init adopts a child named UI_MissionRelate or asks the UICreator to create
 * UIPrefab/UI_MissionRelate.
 */
using UnityEngine;

public class UI_MissionRelate_Creator : MonoBehaviour, UIBase
{
	public UICreator creator = new UICreator();
	private string prefabName = "UI_MissionRelate";

	private static object _lock = new object();
	public void Init()
	{
		lock (_lock)
		{
			// Activates this object before the lookup so that its children can be searched and
			// created under it.
			gameObject.active = true;
			if (MonoInstance<UI_MissionRelate>.instance == null)
			{
				int childNum = transform.childCount;
				bool isAdded = false;
				for (int i = 0; i < childNum; i++)
				{
					if (transform.GetChild(i).name.Equals(prefabName))
					{
						isAdded = true;
						MonoInstance<UI_MissionRelate>.instance = transform.GetChild(i).GetComponent<UI_MissionRelate>();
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
		MonoInstance<UI_MissionRelate>.instance.Show(param);
	}

	public void Hide(object param)
	{
		if (MonoInstance<UI_MissionRelate>.instance != null)
		{
			MonoInstance<UI_MissionRelate>.instance.Hide(param);
		}

		// Destroys the UI without first calling AnimationOutFinished on the instance.
		if (creator.willDestroy)
		{
			creator.destroyUI();
		}

		gameObject.active = true;
	}

	public void EnableButtons()
	{
		if (MonoInstance<UI_MissionRelate>.instance != null)
		{
			MonoInstance<UI_MissionRelate>.instance.EnableButtons();
		}
	}

	public void DisableButtons()
	{
		if (MonoInstance<UI_MissionRelate>.instance != null)
		{
			MonoInstance<UI_MissionRelate>.instance.DisableButtons();
		}
	}

	/// <summary>
	/// RetryMission and GiveUpMission do nothing until an instance exists.
	/// </summary>
	public void RetryMission()
	{
		if (MonoInstance<UI_MissionRelate>.instance != null)
		{
			MonoInstance<UI_MissionRelate>.instance.RetryMission();
		}
	}

	public void GiveUpMission()
	{
		if (MonoInstance<UI_MissionRelate>.instance != null)
		{
			MonoInstance<UI_MissionRelate>.instance.GiveUpMission();
		}
	}
}
