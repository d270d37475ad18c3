/*
 * Runs the in-game HUD: fire and joystick input, the reload and horse buttons, the weapon and ammo
 * display, the blood hint, and buttons that open the map, shop, darts, twenty-one and pause
 * windows. Input is not acted on here. It is written into InputPool flags and positions that
 * gameplay reads, and only while buttonEnable is true. Show reads the player's weapon and blood,
 * registers Escape and fades in. Hide removes Escape, hides the blood bar and fades out. The shop
 * replaces the HUD; the other windows open over it through OpenOver.
 */
using UnityEngine;

public class UI_PlayingUI : MonoInstance<UI_PlayingUI>, UIBase
{
    public UI_AnimationCtrl uiAnimationCtrl;
    public UIButton buttonShoot, buttonReload, buttonHorse, buttonJoystick;
    public UIButton buttonMap, buttonShop, buttonDart, buttonTwentyOne, buttonPause;
    public UISprite spriteShoot, spriteWeapon;
    public UILabel labelWeapon, labelBullet, labelBlood;
    public GameObject objectBloodHint;
    public TweenScale tweenMissionScale;
    public UI_PlayingUI_BloodAdd uiBloodAdd;

    /// <summary>
    /// Mirrors the last SetButtons call; the press handlers and Escape check it.
    /// </summary>
    private bool buttonEnable = true;
    private bool hasSetScale = false;

    void Start()
    {
        UIEventListener.Get(buttonShoot.gameObject).onPress = OnShootPress;
        UIEventListener.Get(buttonJoystick.gameObject).onPress = OnJoystickPress;
        UIEventListener.Get(buttonJoystick.gameObject).onDrag = OnJoystickDrag;
        UIEventListener.Get(buttonReload.gameObject).onClick = ButtonOnClicked;
        UIEventListener.Get(buttonHorse.gameObject).onClick = ButtonOnClicked;
        UIEventListener.Get(buttonMap.gameObject).onClick = ButtonOnClicked;
        UIEventListener.Get(buttonShop.gameObject).onClick = ButtonOnClicked;
        UIEventListener.Get(buttonDart.gameObject).onClick = ButtonOnClicked;
        UIEventListener.Get(buttonTwentyOne.gameObject).onClick = ButtonOnClicked;
        UIEventListener.Get(buttonPause.gameObject).onClick = ButtonOnClicked;
    }

    public void Show(object param)
    {
        // The scale is forced to one only on the first Show.
        if (!hasSetScale)
        {
            transform.localScale = Vector3.one;
            hasSetScale = true;
        }
        gameObject.SetActiveRecursively(true);
        ShowUICommon();
        MyPlayerRealtimeData player = MyPlayerLoader.GetMyPlayerRealtimeData();
        // The id passed is the gun kind when a gun is in use, otherwise the knife.
        ShopWeaponChange(player.isUsingGun ? player.gun_kind_ID : player.knife_ID, player.isUsingGun);
        CheckBloodHints();
        EnableButtons();
        UI_Manage.GetInstance().PushInputEscapeLisener(KeyEscapeClicked);
        uiAnimationCtrl.Show(UIAnimationType.Alpha, null, AnimationOutFinished);
    }

    public void Hide(object param)
    {
        DisableButtons();
        UI_Manage.GetInstance().PopInputEscapeLisener(KeyEscapeClicked);
        UI_Manage.GetInstance().uiCommon.Hide(UICommonType.Blood);
        uiAnimationCtrl.Hide(false);
    }

    public void AnimationOutFinished()
    {
        gameObject.SetActiveRecursively(false);
    }

    public void EnableButtons()
    {
        SetButtons(true);
        UI_Manage.GetInstance().uiCommon.EnableButtons();
    }

    public void DisableButtons()
    {
        SetButtons(false);
        // Resetting the flags here ends a fire or joystick hold at once instead of at its release.
        InputPool.buttonShootPressing = false;
        InputPool.IsTouchingRock = false;
    }

    private void SetButtons(bool enable)
    {
        buttonEnable = enable;
        buttonShoot.isEnabled = enable;
        buttonReload.isEnabled = enable;
        buttonHorse.isEnabled = enable;
        buttonJoystick.isEnabled = enable;
        buttonMap.isEnabled = enable;
        buttonShop.isEnabled = enable;
        buttonDart.isEnabled = enable;
        buttonTwentyOne.isEnabled = enable;
        buttonPause.isEnabled = enable;
        // The vial buttons of UI_PlayingUI_BloodAdd follow the HUD's enabled state too.
        uiBloodAdd.buttonBlood.isEnabled = enable;
        uiBloodAdd.buttonBigBlood.isEnabled = enable;
    }

    public void ShowUICommon()
    {
        UI_Manage.GetInstance().uiCommon.Show(UICommonType.Blood, CommonButtonClicked);
    }

    public void KeyEscapeClicked()
    {
        // Escape opens the pause window only while the HUD is enabled and the pause button is
        // shown.
        if (buttonEnable && buttonPause.gameObject.active)
        {
            ButtonOnClicked(buttonPause.gameObject);
        }
    }

    public void CheckBloodHints()
    {
        MyPlayerRealtimeData player = MyPlayerLoader.GetMyPlayerRealtimeData();
        labelBlood.text = player.current_blood + "/" + player.max_blood;
        // The hint shows when blood is below a third of the maximum and at least one vial is left.
        // Example: 30/100 gives 90 < 100, so the hint shows if a vial remains; 34/100 gives 102,
        // so no hint.
        objectBloodHint.SetActiveRecursively(player.current_blood * 3 < player.max_blood
            && GameDataSave.MinBloodCurNum + GameDataSave.MaxBloodCurNum > 0);
        UI_Manage.GetInstance().uiCommon.uiBackMoneyBlood.UpdateBlood();
    }

    // A daily mission moved on: the mission icon pulses.
    public void CheckButtonMissionScale()
    {
        tweenMissionScale.enabled = true;
        // Rewinding before PlayForward restarts the pulse from the beginning even if a previous
        // one is still running.
        tweenMissionScale.ResetToBeginning();
        tweenMissionScale.PlayForward();
    }

    public void CheckShootAndReloadButton()
    {
        MyPlayerRealtimeData player = MyPlayerLoader.GetMyPlayerRealtimeData();
        spriteShoot.spriteName = player.isUsingGun ? "Button_Shoot" : "Button_Knife";
        buttonReload.gameObject.SetActiveRecursively(player.isUsingGun);
        // Cleared first so a knife shows no bullet count.
        labelBullet.text = "";
        if (player.isUsingGun)
        {
            int max;
            // The chain runs from gun kind to gun data to bullet id to bullet data. The bullet
            // type then selects the ammo count that UI_Shop_Supply reports.
            int bulletType = BulletLoader.GetBulletOriData(GunLoader.GetGunOriData(player.gun_kind_ID).bullet_ID).bullet_type;
            labelBullet.text = UI_Shop_Supply.GetBulletNum(bulletType, out max).ToString();
        }
    }

    public void ShopWeaponChange(int id, bool isGun)
    {
        int gunNum = GunLoader.GetGunKindIDs().Count;
        // The index implies that MyString.UIPlayingWeaponName holds all guns first and then all
        // knives, in the loaders' id order. Example: with 5 gun kinds, the knife at position 1 in
        // the knife ids uses entry 6.
        int index = isGun ? GunLoader.GetGunKindIDs().IndexOf(id) : gunNum + KnifeLoader.GetKnifeKindIDs().IndexOf(id);
        spriteWeapon.spriteName = MyString.UIPlayingWeaponName[index];
        labelWeapon.text = isGun ? GunLoader.GetGunOriData(id).name : KnifeLoader.GetKnifeOriData(id).name;
        CheckShootAndReloadButton();
    }

    private void OnShootPress(GameObject go, bool pressed)
    {
        // A press made while disabled records false, so firing starts only from a press made while
        // enabled.
        InputPool.buttonShootPressing = pressed && buttonEnable;
    }

    private void OnJoystickPress(GameObject go, bool pressed)
    {
        // The joystick follows the same rule, but the finger offset is written either way.
        InputPool.IsTouchingRock = pressed && buttonEnable;
        SetRockPos();
    }

    private void OnJoystickDrag(GameObject go, Vector2 delta)
    {
        SetRockPos();
    }

    // The finger's offset from the joystick's centre, in screen pixels.
    private void SetRockPos()
    {
        Vector3 center = UI_Manage.GetInstance().uiCamera.WorldToScreenPoint(buttonJoystick.transform.position);
        // Example: a joystick centre at (100, 120) on screen and a touch at (130, 100) give (30,
        // -20).
        InputPool.RockTouchingPos = UICamera.currentTouch.pos - new Vector2(center.x, center.y);
    }

    private void ButtonOnClicked(GameObject button)
    {
        if (button == buttonReload.gameObject)
        {
            // Reload and horse only set flags for gameplay to pick up, and they return before the
            // click sound.
            GameCtrl.GetInstance().m_pCtrlPlayer.m_dMyCtrlPlayerData.ReadyToReloadBullets = true;
            return;
        }
        if (button == buttonHorse.gameObject)
        {
            InputPool.buttonOnHorse = true;
            return;
        }
        AudioController.GetInstance().PlaySound(AudioName.ui_button_normal, 1);
        if (button == buttonMap.gameObject)
        {
            OpenOver(UI_Manage_Message.UMM_Map_Show, UIWindows.PlayingUI);
        }
        else if (button == buttonShop.gameObject)
        {
            // The shop replaces the HUD instead of opening over it, so the HUD is hidden through
            // UI_Manage first.
            UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_PlayingUI_Hide, null);
            UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_Shop_Show, new ShopParam(ShopWindow.Weapon, UIWindows.PlayingUI));
        }
        else if (button == buttonDart.gameObject)
        {
            // Map and pause receive the bare UIWindows.PlayingUI. Darts and twenty-one wrap it
            // with their Ready2Enter screen.
            OpenOver(UI_Manage_Message.UMM_Dart_Show, new UIDartPara(DartWindows.Ready2Enter, UIWindows.PlayingUI));
        }
        else if (button == buttonTwentyOne.gameObject)
        {
            OpenOver(UI_Manage_Message.UMM_TwentyOne_Show, new UITwentyOnePara(TwentyOneWindows.Ready2Enter, UIWindows.PlayingUI));
        }
        else if (button == buttonPause.gameObject)
        {
            UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_Pause_Show, UIWindows.PlayingUI);
        }
    }

    // The window opens over the HUD; its back calls ShowUICommon and EnableButtons.
    private void OpenOver(UI_Manage_Message message, object param)
    {
        // Disabling first also clears the fire and joystick flags before the other window takes
        // over.
        DisableButtons();
        UI_Manage.GetInstance().uiCommon.Hide(UICommonType.Blood);
        UI_Manage.GetInstance().HandleMessage(message, param);
    }

    private void CommonButtonClicked(UICommonButtons button)
    {
        if (button == UICommonButtons.BloodAdd)
        {
            // The blood bar's add button leaves the HUD for the shop's supplies page, as the shop
            // button does for weapons.
            UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_PlayingUI_Hide, null);
            UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_Shop_Show, new ShopParam(ShopWindow.Supplies, UIWindows.PlayingUI));
        }
    }
}
