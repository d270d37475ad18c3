/*
 * Finds or creates the UI_MainMenu prefab under this object and forwards calls to it. Init holds a
 * static lock. It reuses a child named UI_MainMenu as the MonoInstance instance; if there is none,
 * it instantiates the prefab from UIPrefab/. Show always runs Init first, while the other methods
 * forward only when an instance exists.
 */
using UnityEngine;

public class UI_MainMenu_Creator : MonoBehaviour, UIBase 
{
	public UICreator    creator = new UICreator();
	private string  	prefabName = "UI_MainMenu";
	
	private static object _lock = new object();
	public void Init()
	{
		lock(_lock)
		{
			gameObject.active = true;
			if (MonoInstance<UI_MainMenu>.instance == null)
			{
				int childCount = transform.childCount;
				bool isNameExist = false;
				// Matches children by exact name, so a renamed prefab instance would not be found
				// and a second one would be created.
				for( int i = 0; i < childCount; i++ )
				{
					if(transform.GetChild(i).name.Equals(prefabName))
					{
						isNameExist = true;
						MonoInstance<UI_MainMenu>.instance = transform.GetChild(i).GetComponent<UI_MainMenu>();
						break;
					}
				}
            	if(!isNameExist)
				{
					creator.createUI(transform,"UIPrefab/" + prefabName);
				}
			}
		}
	}
	
	public void	Show(object param)
	{
		Init();
		MonoInstance<UI_MainMenu>.instance.Show(param);
	}
	
	public void	Hide(object param)
	{
		if(MonoInstance<UI_MainMenu>.instance != null)
		{
			MonoInstance<UI_MainMenu>.instance.Hide(param);
		}
		// AnimationOutFinished runs immediately so the tutorial highlight is cleared and the menu
		// deactivated before destroyUI removes it.
		if (creator.willDestroy)
		{
			if(MonoInstance<UI_MainMenu>.instance != null)
			{
				MonoInstance<UI_MainMenu>.instance.AnimationOutFinished();
			}
			creator.destroyUI();
		}
		// The creator object itself stays active after hiding, so it can run Init again on the
		// next Show.
		gameObject.active = true;
	}
	
	public void EnableButtons()
	{
		if(MonoInstance<UI_MainMenu>.instance != null)
		{
			MonoInstance<UI_MainMenu>.instance.EnableButtons();
		}
	}
	
	public void DisableButtons()
	{
		if(MonoInstance<UI_MainMenu>.instance != null)
		{
			MonoInstance<UI_MainMenu>.instance.DisableButtons();
		}
	}

	public void CheckSpecialOffer()
	{
		if(MonoInstance<UI_MainMenu>.instance != null)
		{
			MonoInstance<UI_MainMenu>.instance.CheckSpecialOffer();
		}
	}

  public void UpdateAchievementPoint()
  {
  	if(MonoInstance<UI_MainMenu>.instance != null)
  	{
  		MonoInstance<UI_MainMenu>.instance.UpdateAchievementPoint();
  	}
  }
 
  public void UpdateSevenBonusPoint()
  {
  	if(MonoInstance<UI_MainMenu>.instance != null)
  	{
  		MonoInstance<UI_MainMenu>.instance.UpdateSevenBonusPoint();
  	}
  }
  
 public void ButtonStartClicked()
 {
 	if(MonoInstance<UI_MainMenu>.instance != null)
  	{
  		MonoInstance<UI_MainMenu>.instance.ButtonStartClicked();
  	}
 }
  
	
}
