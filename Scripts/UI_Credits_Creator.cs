/*
 * Lazily provides the UI_Credits window and forwards Show, Hide and button calls to it; every call
 * except Show checks the instance for null, and Show calls Init first.
 */
using UnityEngine;

public class UI_Credits_Creator : MonoBehaviour, UIBase
{
	public UICreator creator = new UICreator();
	
	string prefabName = "UI_Credits";


    private static object _lock = new object();
	/// <summary>
	/// Inits this instance.
	/// </summary>
	public void Init()
	{
        lock (_lock)
        {
            gameObject.active = true;

            // Runs only when no instance is registered: the first direct child named exactly
            // UI_Credits is adopted, otherwise the prefab under UIPrefab/ is created, and Show
            // then relies on the instance being set.
            if (MonoInstance<UI_Credits>.instance == null)
            {
                int count = transform.childCount;
                bool hasfind = false;

                for (int i = 0; i < count; i++)
                {
                    if (transform.GetChild(i).name.Equals(prefabName))
                    {
                        hasfind = true;
                        MonoInstance<UI_Credits>.instance = transform.GetChild(i).GetComponent<UI_Credits>();
                        break;
                    }
                }

                if (!hasfind)
                    creator.createUI(transform, "UIPrefab/" + prefabName);
            }
        }
	}
	
	
	public void Show(object param)
	{
        Init();
        MonoInstance<UI_Credits>.instance.Show(param);
	}


	public void Hide(object param)
	{
	    if (MonoInstance<UI_Credits>.instance != null)
	        MonoInstance<UI_Credits>.instance.Hide(param);
        
		// When the creator is marked to destroy its UI, the window is deactivated at once instead
		// of waiting for the fade, and is then destroyed.
		if (creator.willDestroy)
		{
			if (MonoInstance<UI_Credits>.instance != null)
				MonoInstance<UI_Credits>.instance.AnimationOutFinished();
			
			creator.destroyUI();
		}
		gameObject.active = true;
	}
	
	
	public void EnableButtons()
	{
        if (MonoInstance<UI_Credits>.instance != null)
            MonoInstance<UI_Credits>.instance.EnableButtons();
	}
	
	
	public void DisableButtons()
	{
        if (MonoInstance<UI_Credits>.instance != null)
            MonoInstance<UI_Credits>.instance.DisableButtons();
	}
}
