/*
 * Defines the parameter object and the container panel for the mission dialogs. Show takes a
 * UIMissionRelatePara, hides every child dialog, reactivates only the container, and calls
 * SetCurrentWindow. SetCurrentWindow opens the accept, success, failed or give-up dialog based on
 * the window kind, and children switch dialogs later by calling it again. Escape handling, button
 * enabling and the retry or give-up requests are passed on to the children; the last two also
 * request a full-screen ad.
 */
using UnityEngine;

public class UIMissionRelatePara {
	public MissionRelateWindows showWhich;
	public UIWindows whichCallMe; // Record which component call me, for call back
	public MissionUnlockType missionType;
	public int missionID;
	/// <summary>
	/// 经一个页面打开商店，然后UI_MissionRelate返回调用
	/// </summary>
	public bool IsShopCallMe;
	
	public UIMissionRelatePara() {
	}
	
	/// <summary>
	/// Copies all five fields, including IsShopCallMe.
	/// </summary>
	public UIMissionRelatePara(UIMissionRelatePara copy) {
		this.showWhich = copy.showWhich;
		this.whichCallMe = copy.whichCallMe;
		this.missionType = copy.missionType;
		this.missionID = copy.missionID;
		this.IsShopCallMe = copy.IsShopCallMe;
	}
	
	/// <summary>
	/// IsShopCallMe stays false with this constructor.
	/// </summary>
	public UIMissionRelatePara(MissionRelateWindows _windows, UIWindows _whichCall, 
								MissionUnlockType _missionType = MissionUnlockType.Main, int _missionID = 0) {
		this.showWhich = _windows;
		this.whichCallMe = _whichCall;
		this.missionType = _missionType;
		this.missionID = _missionID;
	}
}

public class UI_MissionRelate : MonoInstance<UI_MissionRelate>, UIBase {
	
	public UI_MissionSuccess uiMSuccess;
	public UI_MissionFailed uiMFailed;
	public UI_MissionAccept uiMAccept;
	public UI_MissionGiveUp uiMGiveUp;
	

	private bool hasSetScale = false;
	
	/// <summary>
	/// Shared and mutable: Show replaces it with the passed object, and SetCurrentWindow overwrites
	/// its showWhich and whichCallMe.
	/// </summary>
	[HideInInspector]
	public UIMissionRelatePara uiPara = new UIMissionRelatePara();
	
	public void Show(object param) {
		Debug.Log("+++ UI_MissionRelate.Show()");
		
		if (! hasSetScale){
			transform.localScale = Vector3.one;
			hasSetScale = true;
		}
		
		// The cast throws InvalidCastException for any other type; a null passes the cast but
		// fails on the showWhich read below.
		uiPara = (UIMissionRelatePara)param;
		
		// Deactivates the whole hierarchy and then only this object, so every child dialog starts
		// hidden and only the chosen one activates itself.
		gameObject.SetActiveRecursively(false);
		gameObject.active = true;
		
		SetCurrentWindow(uiPara.showWhich, uiPara.whichCallMe);
	}
	
	/// <summary>
	/// The accept dialog reads the mission type and ID from uiPara, and the failed dialog receives
	/// uiPara and copies it.
	/// </summary>
	public void SetCurrentWindow(MissionRelateWindows window, UIWindows whichCallMe) {
		uiPara.showWhich = window;
		uiPara.whichCallMe = whichCallMe;
		
		switch (uiPara.showWhich) {
		case MissionRelateWindows.MissionAccept:
			uiMAccept.Show(this, uiPara.missionType, uiPara.missionID);
			break;
		case MissionRelateWindows.MissionSuccess:
			uiMSuccess.Show(this);
			break;
		case MissionRelateWindows.MissionFailed_Retry:
		case MissionRelateWindows.MissionFailed_RetryContinue:
			uiMFailed.Show(this, window, uiPara);
			break;
		case MissionRelateWindows.MissionGiveUp:
			uiMGiveUp.Show(this, whichCallMe);
			break;
		}	
	}
	
	public void Hide(object param) {
		gameObject.SetActiveRecursively(false);
	}
	
	public void EnableButtons() {
		uiMAccept.EnableButtons();
		uiMSuccess.EnableButtons();
		uiMFailed.EnableButtons();
	}
	
	public void DisableButtons() {
		uiMAccept.DisableButtons();
		uiMSuccess.DisableButtons();
		uiMFailed.DisableButtons();
	}
	
	public void KeyEscapeClicked () {
		
		// Passes the key on only while the container is active, to the dialog named by showWhich.
		if (gameObject.active) {
			switch (uiPara.showWhich) {
			case MissionRelateWindows.MissionAccept:
				uiMAccept.KeyEscapeClicked();
				break;
			case MissionRelateWindows.MissionSuccess:
				uiMSuccess.KeyEscapeClicked();
				break;
			case MissionRelateWindows.MissionFailed_Retry:
			case MissionRelateWindows.MissionFailed_RetryContinue:
				uiMFailed.KeyEscapeClicked();
				break;
			case MissionRelateWindows.MissionGiveUp:
				uiMGiveUp.KeyEscapeClicked();
				break;
			}
		}
	}
	
	/// <summary>
	/// The gem and gold add buttons open the matching store with this container as the caller.
	/// </summary>
	public void CommonButtonClicked (UICommonButtons button) {
		switch (button) {
		case UICommonButtons.GemAdd:
			UI_Manage.GetInstance().HandleMessage( UI_Manage_Message.UMM_Store_Show, new StoreParam(PriceType.Gem, UIWindows.MissionRelateUI) );
			break;
		case UICommonButtons.GoldAdd:
			UI_Manage.GetInstance().HandleMessage( UI_Manage_Message.UMM_Store_Show, new StoreParam(PriceType.Gold, UIWindows.MissionRelateUI) );
			break;
		}
	}
	

	/// <summary>
	/// Delegates the retry to the failed dialog, then requests a full-screen ad.
	/// </summary>
	public void RetryMission() {
		uiMFailed.RetryMission();
        Adunion4Unity.Instance.ShowFullScreenAd("19");
	}
	
	public void GiveUpMission() {
		uiMFailed.GiveUpMission();
        Adunion4Unity.Instance.ShowFullScreenAd("18");
	}
	
	public void OnEnable() {
		Debug.Log("+++ UI_MissionRelate.OnEnable()");
	}
	
}
