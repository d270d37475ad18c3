/*
 * Shop window that stops game time while it is open. Show sets up the coin/gem bar, the equipment
 * list, the escape listener and the fade-in. Hide undoes these in turn and plays the fade-out,
 * after which AnimationOutFinished hides the list and deactivates the window. Back closes the shop
 * and reopens whichever window opened it, as saved in ShopParam.whichCallMe.
 */
using UnityEngine;

public class UI_Shop : MonoInstance<UI_Shop>, UIBase
{
    public UI_AnimationCtrl uiAnimationCtrl;
    public UIButton buttonBack;
    public UI_Shop_EquipmentList uiEquipmentList;

    public UI_Shop_Pentagon uiPentagon;
    public UI_Shop_KnifeInfo uiKnifeInfo;
    public UI_Shop_ClothesInfo uiClothesInfo;
    public UI_Shop_Supply uiSupply;
    public UI_Shop_HorseInfo uiHorseInfo;
    public UI_Shop_BoxInfo uiBoxInfo;
    public UI_Shop_BoxOpen uiBoxOpen;
    public UI_Shop_BoxGet uiBoxGet;
    public UI_Shop_ModelUI uiModelUI;

    private ShopParam shopParam;
    private bool hasSetScale = false;

    void Start()
    {
        UIEventListener.Get(buttonBack.gameObject).onClick = ButtonOnClicked;
    }

    public void Show(object param)
    {
        // The scale is reset to one on the first Show only.
        if (!hasSetScale)
        {
            transform.localScale = Vector3.one;
            hasSetScale = true;
        }
        // A null param keeps the ShopParam of the previous Show, so back returns to that same
        // caller.
        if (param != null)
        {
            shopParam = (ShopParam)param;
        }
        GameCtrl.SetTimeScale(0);
        gameObject.SetActiveRecursively(true);
        // The chest open and chest get panels start hidden on every Show.
        uiBoxOpen.Hide();
        uiBoxGet.Hide();

        UI_Manage.GetInstance().uiCommon.Show(UICommonType.Coin_Gem, CommonButtonClicked);
        uiEquipmentList.Show(shopParam.shopWindow, this);
        EnableButtons();

        // Pushed here and popped in Hide with the same delegate, so the pair must stay matched.
        UI_Manage.GetInstance().PushInputEscapeLisener(KeyEscapeClicked);
        uiAnimationCtrl.Show(UIAnimationType.Alpha, null, AnimationOutFinished);
    }

    public void Hide(object param)
    {
        // Buttons are turned off first, so no click reaches the shop while it fades out.
        DisableButtons();
        UI_Manage.GetInstance().PopInputEscapeLisener(KeyEscapeClicked);
        UI_Manage.GetInstance().uiCommon.Hide(UICommonType.Coin_Gem);
        GameCtrl.RecoverTimeScale();
        uiAnimationCtrl.Hide(false);
    }

    public void AnimationOutFinished()
    {
        uiEquipmentList.Hide();
        gameObject.SetActiveRecursively(false);
    }

    public void EnableButtons()
    {
        buttonBack.isEnabled = true;
        uiEquipmentList.EnableButtons();
        UI_Manage.GetInstance().uiCommon.EnableButtons();
    }

    public void DisableButtons()
    {
        // The coin/gem bar's buttons are left as they are; Hide hides that bar.
        buttonBack.isEnabled = false;
        uiEquipmentList.DisableButtons();
    }

    public void KeyEscapeClicked()
    {
        if (buttonBack.gameObject.active)
        {
            ButtonOnClicked(buttonBack.gameObject);
        }
    }

    private void ButtonOnClicked(GameObject button)
    {
        if (button == buttonBack.gameObject)
        {
            AudioController.GetInstance().PlaySound(AudioName.ui_button_close, 1);
            // The shop hides before its caller shows. The die-recover window is told that the shop
            // called it, and a failed-mission window gets its saved param back with IsShopCallMe
            // set. Any other caller is not reopened.
            UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_Shop_Hide, null);
            switch (shopParam.whichCallMe)
            {
                case UIWindows.MainMenu:
                    UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_MainMenu_Show, null);
                    break;
                case UIWindows.PlayingUI:
                    UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_PlayingUI_Show, null);
                    break;
                case UIWindows.UIMap:
                    UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_Map_Show, null);
                    break;
                case UIWindows.UIDieRecover:
                    UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_DiedRecover_Show, UIWindows.Shop);
                    break;
                case UIWindows.MissionRelateUI_MissionFailed:
                    shopParam.missionRelatePara.IsShopCallMe = true;
                    UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_MissionRelate_Show, shopParam.missionRelatePara);
                    break;
            }
        }
    }

    private void CommonButtonClicked(UICommonButtons button)
    {
        switch (button)
        {
            // Both money buttons open the store over the shop, on the gem or gold tab, with the
            // shop as caller.
            case UICommonButtons.GemAdd:
                UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_Store_Show, new StoreParam(PriceType.Gem, UIWindows.Shop));
                break;
            case UICommonButtons.GoldAdd:
                UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_Store_Show, new StoreParam(PriceType.Gold, UIWindows.Shop));
                break;
        }
    }
}
