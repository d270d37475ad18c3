/*
 * Controls the map window's backpack. Four tab buttons pick a goods category, and each category
 * shows a fixed number of item slots from uiMapList, bound to specific drop goods types. The
 * selected tab is highlighted by colour and a small x shift. SetEquipmentType skips work when the
 * tab is unchanged, so Hide resets the current tab to force a rebuild on the next Show. Update
 * also lets any tap, click or Escape skip the map-item tutorial steps.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_Map_BackPackCtrl : MonoBehaviour
{
	public UI_Map uiMap;

	/// <summary>
	/// Slot views reused by every tab; UpdateState indexes up to element 4, so at least five slots
	/// are required.
	/// </summary>
	public List<UI_Map_BackPackItem> uiMapList = new List<UI_Map_BackPackItem>();
	public UI_Map_PackExpand uiPackExpand;
	public UI_Map_PackSell uiPackSell;

	public UIButton buttonBlood;
	public UIButton buttonBullet;
	public UIButton buttonGunPart;
	public UIButton buttonAniSkin;

	public UISprite BloodFront;
	public UISprite BulletFront;
	public UISprite GunPartFront;
	public UISprite AniSkinFront;

	/// <summary>
	/// The focused tab sits 8 units further left than the others (-358 against -350).
	/// </summary>
	public float NormalXpos = -350.0f;
	public float FocusXpos = -358.0f;
	public Color NormalColor = Color.gray;
	public Color FocusColor = Color.white;
	public float ItemStartY = 104.0f;
	public float ItemBetweenY = 74.0f;

	/// <summary>
	/// Last tab built. PackWindow.Null after Hide means no tab is considered shown.
	/// </summary>
	private PackWindow curPackWindow;
	
	void Start () 
	{
		UIEventListener.Get(buttonBlood.gameObject).onClick = ButtonOnClicked;
		UIEventListener.Get(buttonBullet.gameObject).onClick = ButtonOnClicked;
		UIEventListener.Get(buttonGunPart.gameObject).onClick = ButtonOnClicked;
		UIEventListener.Get(buttonAniSkin.gameObject).onClick = ButtonOnClicked;
	}
	
	// Update is called once per frame
	void Update ()
	{

		// In any MapItem0–4_Expand step, an Escape press, a new touch or a left click jumps the
		// tutorial straight to FinishedAll.
		switch(UI_Manage.GetInstance().uiCommon.uiTutorial.GetCurStep())
		{
			case TutorialStep.MapItem0_Expand:
			case TutorialStep.MapItem1_Expand:
			case TutorialStep.MapItem2_Expand:
			case TutorialStep.MapItem3_Expand:
			case TutorialStep.MapItem4_Expand:
				if(Input.GetKeyDown(KeyCode.Escape) ||
				   (Input.touchCount>0 && Input.GetTouch(0).phase == TouchPhase.Began) ||
				   Input.GetMouseButtonDown(0))
				{
					UI_Manage.GetInstance().uiCommon.uiTutorial.SetTutorialShow(TutorialStep.FinishedAll);
				}
				break;
		}
	}
	
	/// <summary>
	/// The parent reference must be set here before any tab click, because ButtonOnClicked uses
	/// uiMap. The expand and sell sub-panels are always closed on open.
	/// </summary>
	public void Show(PackWindow window,UI_Map uiParent)
	{
		uiMap = uiParent;
		SetEquipmentType(window);

		uiPackExpand.Hide(true);
		uiPackSell.Hide(true);
	}

	/// <summary>
	/// Resetting to Null lets the next Show rebuild even the same tab. For example, after Hide,
	/// Show(Blood) passes the equality guard because Null differs from Blood.
	/// </summary>
	public void Hide()
	{
		curPackWindow = PackWindow.Null;
		gameObject.SetActiveRecursively(false);
	}

	
	public void EnableButtons()
	{
		buttonBlood.isEnabled = true;
		buttonBullet.isEnabled = true;
		buttonGunPart.isEnabled = true;
		buttonAniSkin.isEnabled = true;
	}
	public void DisableButtons()
	{
		buttonBlood.isEnabled = false;
		buttonBullet.isEnabled = false;
		buttonGunPart.isEnabled = false;
		buttonAniSkin.isEnabled = false;
	}

	/// <summary>
	/// Returns early for the current tab, so slot contents are not refreshed. Call UpdateState() to
	/// force a refresh with the current tab.
	/// </summary>
	public void SetEquipmentType(PackWindow type)
	{
		if(curPackWindow == type){
			return;
		}
		SetEquipButton(type);
		UpdateState(type);
		curPackWindow = type;
	}

	public void UpdateState()
	{
		UpdateState(curPackWindow);
	}
	/// <summary>
	/// Blood shows 2 slots, Bullet 3, and GunPart and AniSkin 5 each. Slot i is bound to the i-th
	/// goods type listed. Any other value, including Null, leaves the slots as they are.
	/// </summary>
	public void UpdateState(PackWindow type)
	{
		switch(type)
		{
		case PackWindow.Blood:
		{
			SetItemNumber(2);
			uiMapList[0].Show(this, DropGoodsType.BloodVial);
			uiMapList[1].Show(this, DropGoodsType.BigBloodVial);
		}break;
			
		case PackWindow.Bullet:
		{
			SetItemNumber(3);
			uiMapList[0].Show(this, DropGoodsType.PistolAmmo);
			uiMapList[1].Show(this, DropGoodsType.ShotgunAmmo);
			uiMapList[2].Show(this, DropGoodsType.RifleAmmo);
		}break;
			
		case PackWindow.GunPart:
		{
			SetItemNumber(5);
			uiMapList[0].Show(this, DropGoodsType.GunPart1);
			uiMapList[1].Show(this, DropGoodsType.GunPart2);
			uiMapList[2].Show(this, DropGoodsType.GunPart3);
			uiMapList[3].Show(this, DropGoodsType.GunPart4);
			uiMapList[4].Show(this, DropGoodsType.WHISKY);
		}break;
			
		case PackWindow.AniSkin:
		{
			SetItemNumber(5);
			uiMapList[0].Show(this, DropGoodsType.FoxSkin);
			uiMapList[1].Show(this, DropGoodsType.DeerSkin);
			uiMapList[2].Show(this, DropGoodsType.WolfSkin);
			uiMapList[3].Show(this, DropGoodsType.BearSkin);
			uiMapList[4].Show(this, DropGoodsType.CheetahSkin);

		}break;
		}
	}

	/// <summary>
	/// Clamps the count to the range 0 to uiMapList.Count, then activates the first number slots
	/// and deactivates the rest. For example, with five slots and number 2, slots 0–1 are shown and
	/// slots 2–4 are hidden.
	/// </summary>
	private void SetItemNumber(int number)
	{
		if(number < 0)
			number = 0;
		if(number > uiMapList.Count)
			number = uiMapList.Count;

		for(int i=0; i<number; i++)
		{
			uiMapList[i].gameObject.SetActiveRecursively(true);
		}
		for(int i=number; i<uiMapList.Count; i++)
		{
			uiMapList[i].gameObject.SetActiveRecursively(false);
		}
	}

	
	/// <summary>
	/// Resets all four tabs to normal colour and x position, then highlights only the given one.
	/// Only x is changed, so y and z from the layout are kept. An unlisted type leaves every tab
	/// normal.
	/// </summary>
	void SetEquipButton(PackWindow type)
	{
		BloodFront.color = NormalColor;
		BulletFront.color = NormalColor;
		GunPartFront.color = NormalColor;
		AniSkinFront.color = NormalColor;
		
		Vector3 temp = Vector3.zero;
		temp = buttonBlood.transform.localPosition;
		temp.x = NormalXpos;
		buttonBlood.transform.localPosition = temp;
		
		temp = buttonBullet.transform.localPosition;
		temp.x = NormalXpos;
		buttonBullet.transform.localPosition = temp;
		
		temp = buttonGunPart.transform.localPosition;
		temp.x = NormalXpos;
		buttonGunPart.transform.localPosition = temp;
		
		temp = buttonAniSkin.transform.localPosition;
		temp.x = NormalXpos;
		buttonAniSkin.transform.localPosition = temp;
		
		switch(type)
		{
		case PackWindow.Blood:
		{
			BloodFront.color = FocusColor;
			temp = buttonBlood.transform.localPosition;
			temp.x = FocusXpos;
			buttonBlood.transform.localPosition = temp;
		}break;
			
		case PackWindow.Bullet:
		{
			BulletFront.color = FocusColor;
			temp = buttonBullet.transform.localPosition;
			temp.x = FocusXpos;
			buttonBullet.transform.localPosition = temp;
		}break;
			
		case PackWindow.GunPart:
		{
			GunPartFront.color = FocusColor;
			temp = buttonGunPart.transform.localPosition;
			temp.x = FocusXpos;
			buttonGunPart.transform.localPosition = temp;
		}break;
			
		case PackWindow.AniSkin:
		{
			AniSkinFront.color = FocusColor;
			temp = buttonAniSkin.transform.localPosition;
			temp.x = FocusXpos;
			buttonAniSkin.transform.localPosition = temp;
		}break;
		}
	}

	/// <summary>
	/// Any click first hides the animal-skin hints. Clicking the already-selected tab still plays
	/// the sound, but SetEquipmentType then returns without rebuilding.
	/// </summary>
	private void ButtonOnClicked(GameObject button)
	{
		uiMap.uiMapCtrl.HideAnimalSkinHints();
		if(button == buttonBlood.gameObject)
		{
			AudioController.GetInstance().PlaySound(AudioName.ui_button_normal,1);
			SetEquipmentType(PackWindow.Blood);
		}
		else if(button == buttonBullet.gameObject)
		{
			AudioController.GetInstance().PlaySound(AudioName.ui_button_normal,1);
			SetEquipmentType(PackWindow.Bullet);
		}
		else if(button == buttonGunPart.gameObject)
		{
			AudioController.GetInstance().PlaySound(AudioName.ui_button_normal,1);
			SetEquipmentType(PackWindow.GunPart);
		}
		else if(button == buttonAniSkin.gameObject)
		{
			AudioController.GetInstance().PlaySound(AudioName.ui_button_normal,1);
			SetEquipmentType(PackWindow.AniSkin);
		}
	}
}
