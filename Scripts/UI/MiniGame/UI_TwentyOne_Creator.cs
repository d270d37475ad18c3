/*
 * Loads UI_TwentyOne on demand under this object and forwards the UIBase calls to it. It also
 * exposes three twenty-one calls: the bet type, the current sub-window and a table refresh when
 * the game changes. Every forwarding call is skipped while no instance is registered. GetBetType
 * then falls back to a default.
 */
using UnityEngine;

public class UI_TwentyOne_Creator : MonoBehaviour, UIBase
{
	public UICreator creator = new UICreator();
	private string prefabName = "UI_TwentyOne";

	private static object _lock = new object();
	public void Init()
	{
		lock (_lock)
		{
			gameObject.active = true;
			// A registered UI_TwentyOne is reused. Otherwise a child named exactly "UI_TwentyOne"
			// is adopted. The prefab is loaded from "UIPrefab/UI_TwentyOne" only when no such
			// child exists.
			if (MonoInstance<UI_TwentyOne>.instance == null)
			{
				int childNum = transform.childCount;
				bool isAdded = false;
				for (int i = 0; i < childNum; i++)
				{
					if (transform.GetChild(i).name.Equals(prefabName))
					{
						isAdded = true;
						MonoInstance<UI_TwentyOne>.instance = transform.GetChild(i).GetComponent<UI_TwentyOne>();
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
		MonoInstance<UI_TwentyOne>.instance.Show(param);
	}

	public void Hide(object param)
	{
		if (MonoInstance<UI_TwentyOne>.instance != null)
		{
			MonoInstance<UI_TwentyOne>.instance.Hide(param);
		}

		// With willDestroy, the window is deactivated immediately and then destroyed by UICreator.
		if (creator.willDestroy)
		{
			if (MonoInstance<UI_TwentyOne>.instance != null)
			{
				MonoInstance<UI_TwentyOne>.instance.AnimationOutFinished();
			}
			creator.destroyUI();
		}

		gameObject.active = true;
	}

	public void EnableButtons()
	{
		if (MonoInstance<UI_TwentyOne>.instance != null)
		{
			MonoInstance<UI_TwentyOne>.instance.EnableButtons();
		}
	}

	public void DisableButtons()
	{
		if (MonoInstance<UI_TwentyOne>.instance != null)
		{
			MonoInstance<UI_TwentyOne>.instance.DisableButtons();
		}
	}

	// 获得下注的类型
	public PriceType GetBetType()
	{
		if (MonoInstance<UI_TwentyOne>.instance != null)
		{
			return MonoInstance<UI_TwentyOne>.instance.GetBetType();
		}
		// With no window loaded, the bet type falls back to gold.
		return PriceType.Gold;
	}

	// 设置当前窗口
	public void SetCurrentWindow(TwentyOneWindows window)
	{
		if (MonoInstance<UI_TwentyOne>.instance != null)
		{
			MonoInstance<UI_TwentyOne>.instance.SetCurrentWindow(window);
		}
	}

	// 牌局变化
	public void UpdatePlaying()
	{
		if (MonoInstance<UI_TwentyOne>.instance != null)
		{
			// Goes straight to the table's UpdateState, whichever sub-window uiPara currently
			// names.
			MonoInstance<UI_TwentyOne>.instance.uiPlaying.UpdateState();
		}
	}
}
