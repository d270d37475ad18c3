/*
 * Drives the shop's item strip: five category tabs pick a window, and for that window it fills a
 * pooled list of item widgets, highlights the selected entries and drives the preview model and
 * info panels on the parent UI_Shop. A tab change flows through SetEquipmentType, which sets the
 * model backdrop, restyles the tabs, rebuilds the list via GenerateItems, then selects the
 * player's current gear. Item widgets call back into ButtonItemBackClicked (preview),
 * ButtonItemEquipClicked (write choice to player data) and ButtonItemBuyClicked (spend gold or
 * gems, mark owned or add stock). Extra widgets are parked under DestroyedParent in a pool rather
 * than destroyed, so switching windows reuses them. During the store tutorial, Update watches the
 * scroll position and stops the strip on the tutorial weapon once it comes close.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UI_Shop_EquipmentList : MonoBehaviour {
    /// <summary>
    /// Parent shop window; set by Show and used by nearly every handler to reach the info panels,
    /// so Show must run before any click or list rebuild.
    /// </summary>
    [HideInInspector]
    public UI_Shop uiShop;
    public GameObject objectButtonWeapon;
    public UIButton buttonClothes, buttonGun, buttonHorse, buttonSupplies, buttonBox;
    public UILabel lTypeName;
    public UISprite clothesFront, gunFront, horseFront, suppliesFront, boxFront;
    /// <summary>
    /// Local Y for an idle tab and for the selected tab; SetEquipButton moves only the selected tab
    /// to FocusYpos so it stands out from the row.
    /// </summary>
    public float NormalYpos, FocusYpos;
    public GameObject ShopItemPrefab;
  	public UICenterOnChild uiCenterOnChild;
    public UIGrid uiGrid;
    public UIScrollView uiScrollView;
    public UIPanel scrollViewPanel;
    /// <summary>
    /// Holds pooled item widgets that the current window doesn't need; Show deactivates it so
    /// parked items stay hidden.
    /// </summary>
    public Transform DestroyedParent;
    /// <summary>
    /// The item last selected or defaulted to; GetCurItemID and GetCurItemUIindex read it.
    /// </summary>
    private UI_Shop_EquipmentItem curCenterItem;
    /// <summary>
    /// Widgets currently shown in the grid, in display order; an item's uiIndex is its position
    /// here, which SetCenteredItem and UpdateItems rely on.
    /// </summary>
    private List<UI_Shop_EquipmentItem> equipmentList = new List<UI_Shop_EquipmentItem>();
    /// <summary>
    /// Pool of inactive widgets; GenerateItems takes from its end before instantiating new ones and
    /// appends to it when the list shrinks.
    /// </summary>
    private List<UI_Shop_EquipmentItem> destroyedList = new List<UI_Shop_EquipmentItem>();
    public Color NormalColor = Color.gray,FocusColor = Color.white;
    /// <summary>
    /// Window on display; ShopWindow.Null means none, so the next SetEquipmentType for any type
    /// rebuilds the list.
    /// </summary>
    [HideInInspector]
    public ShopWindow currentEquipType = ShopWindow.Null;

    /// <summary>
    /// False while DisableButtons is in effect; it also switches off the tutorial scroll check in
    /// Update.
    /// </summary>
    private bool buttonEnable = true;
    /// <summary>
    /// uiIndex of the item whose back frame was last lit by a click.
    /// </summary>
    private int backFrameIndex = -1;
    /// <summary>
    /// Scroll view position saved after a rebuild; OnDragFinished springs short lists back to it.
    /// </summary>
    private Vector3 localPosition = Vector3.zero;

    /// <summary>
    /// Backdrop objects; SetModelType turns all four off and then on only the set for the chosen
    /// window.
    /// </summary>
    public GameObject CommonModelBack, ComonPictureBack, WeaponModelBack, SupplyBack;

    /// <summary>
    /// Icons for the equipped short gun, long gun and knife, set by UpdateItems while the weapon
    /// window is open.
    /// </summary>
    public UISprite WeaponKnife, WeaponGunShort, WeaponGunLong;

    /// <summary>
    /// Routes all five tab buttons to one handler, which tells them apart by the GameObject it
    /// receives.
    /// </summary>
    void Start() {
        UIEventListener.Get(buttonClothes.gameObject).onClick = ButtonOnClicked;
        UIEventListener.Get(buttonGun.gameObject).onClick = ButtonOnClicked;
        UIEventListener.Get(buttonHorse.gameObject).onClick = ButtonOnClicked;
        UIEventListener.Get(buttonSupplies.gameObject).onClick = ButtonOnClicked;
        UIEventListener.Get(buttonBox.gameObject).onClick = ButtonOnClicked;
    }
    
    /// <summary>
    /// Runs only during the store tutorial: once the user drags the strip so its clip offset is
    /// within 150 units of the tutorial weapon, it centers on that weapon, freezes scrolling and
    /// sends the tutorial state machine a message.
    /// </summary>
    void Update() {
        if (buttonEnable == false) {
            return;
        }
        // Both flags must still be false; once either is set the check is skipped for good.
        if (GameDataSave.HasPlayedTutorial == false && GameDataSave.TutorialStoreFinshed == false) {
            // WeaponItem is set only by HideBuyForTutorial, so nothing happens before that call;
            // the enabled test also keeps the message from being sent twice, since the branch
            // below disables the scroll view.
            if (WeaponItem != null && uiScrollView.enabled) {
                // The clip offset is divided by this object's local scale to bring it into the
                // same units as the item's local position. Example: clip offset x of 600 at scale
                // 2 gives 300; an item at x 420 is 120 away, under 150, so the strip snaps to it.
                Vector3 scrollViewPos = new Vector3(scrollViewPanel.clipOffset.x / transform.localScale.x, scrollViewPanel.clipOffset.y / transform.localScale.y, 0);
                if (Mathf.Abs(scrollViewPos.x - WeaponItem.transform.localPosition.x) < 150) {
                    uiCenterOnChild.CenterOn(WeaponItem.transform);
                    uiScrollView.enabled = false;

                    if (GameCtrl.GetInstance() != null) {
                        // Sender -1 and the tutorial controller's entity ID as receiver; sent only
                        // when a GameCtrl instance exists.
                        MessageDispatcher.Instance.DispatchMsg(-1, GameCtrl.GetInstance().gameCtrlEntity.ID(), FSMMessageType.WeaponlistKnifeReached);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Always rebuilds, since MustUpdate is true, even if the same window was open before.
    /// </summary>
    public void Show(ShopWindow window, UI_Shop uiParent) {
        uiShop = uiParent;
        DestroyedParent.gameObject.SetActiveRecursively(false);
        SetEquipmentType(window, true);
    }

    /// <summary>
    /// Clearing currentEquipType makes the next SetEquipmentType rebuild the list whatever type it
    /// asks for.
    /// </summary>
    public void Hide() {
        currentEquipType = ShopWindow.Null;
        gameObject.SetActiveRecursively(false);
    }

    /// <summary>
    /// Undoes DisableButtons: scroll view, tab buttons and the tutorial check in Update all come
    /// back on together.
    /// </summary>
    public void EnableButtons() {
        uiScrollView.enabled = true;
        buttonEnable = true;
        buttonClothes.isEnabled = true;
        buttonGun.isEnabled = true;
        buttonHorse.isEnabled = true;
        buttonSupplies.isEnabled = true;
        buttonBox.isEnabled = true;
    }

    /// <summary>
    /// Locks the strip while another step is in progress; Update stops its tutorial check while
    /// this is in effect.
    /// </summary>
    public void DisableButtons() {
        uiScrollView.enabled = false;
        buttonEnable = false;
        buttonClothes.isEnabled = false;
        buttonGun.isEnabled = false;
        buttonHorse.isEnabled = false;
        buttonSupplies.isEnabled = false;
        buttonBox.isEnabled = false;
    }

    /// <summary>
    /// Each tab plays the same click sound and switches window without forcing a rebuild, so
    /// tapping the open tab only refreshes the model backdrop.
    /// </summary>
    void ButtonOnClicked(GameObject button) {
        if (button == buttonClothes.gameObject) {
            AudioController.GetInstance().PlaySound(AudioName.ui_button_normal, 1.0f);
            SetEquipmentType(ShopWindow.Clothes, false);
        } else if (button == buttonGun.gameObject) {
            AudioController.GetInstance().PlaySound(AudioName.ui_button_normal, 1.0f);
            SetEquipmentType(ShopWindow.Weapon, false);
            // During the store tutorial the weapon tab also reports the click to the tutorial
            // state machine, after the list has been rebuilt.
            if (GameDataSave.HasPlayedTutorial == false && GameDataSave.TutorialStoreFinshed == false) {
                if (GameCtrl.GetInstance() != null) {
                    MessageDispatcher.Instance.DispatchMsg(-1, GameCtrl.GetInstance().gameCtrlEntity.ID(), FSMMessageType.ClickedButtonWeapon);
                }
            }
        } else if (button == buttonHorse.gameObject) {
            AudioController.GetInstance().PlaySound(AudioName.ui_button_normal, 1.0f);
            SetEquipmentType(ShopWindow.Horse, false);
        } else if (button == buttonSupplies.gameObject) {
            AudioController.GetInstance().PlaySound(AudioName.ui_button_normal, 1.0f);
            SetEquipmentType(ShopWindow.Supplies, false);
        } else if (button == buttonBox.gameObject) {
            AudioController.GetInstance().PlaySound(AudioName.ui_button_normal, 1.0f);
            SetEquipmentType(ShopWindow.Box, false);
        }
    }

    /// <summary>
    /// Previews an item without changing what the player has equipped: highlights it, shows it on
    /// the shop model and refreshes the matching info panel.
    /// </summary>
    public void ButtonItemBackClicked(UI_Shop_EquipmentItem item) {
        SetCenteredItem(item);
        switch (item.shopType) {
            case ShopWindow.Weapon:
                switch (item.weaponType) {
                    // Both gun kinds show the stat pentagon and hide the knife panel; a knife does
                    // the reverse.
                    case WeaponType.Gun_Short:
                    case WeaponType.Gun_Long:
                        UI_Shop_Model.Instance.WeaponChangeClicked(item.weaponType, item.ID);
                        uiShop.uiPentagon.Show(item.ID);
                        uiShop.uiKnifeInfo.Hide();
                        break;
                    case WeaponType.Knife:
                        UI_Shop_Model.Instance.WeaponChangeClicked(item.weaponType, item.ID);
                        uiShop.uiPentagon.Hide();
                        uiShop.uiKnifeInfo.Show(item.ID);
                        break;
                }
                break;
            case ShopWindow.Clothes:
                UI_Shop_Model.Instance.ClothesChangeClicked(item.clothesType, item.ID);
                // The clothes panel is fed all three slot IDs read back from the model, so it
                // reflects the previewed outfit rather than the player's saved one.
                uiShop.uiClothesInfo.UpdateState(UI_Shop_Model.Instance.GetHeadID(), UI_Shop_Model.Instance.GetBodyID(), UI_Shop_Model.Instance.GetPantID());
                break;
            case ShopWindow.Supplies:
                UI_Shop_Model.Instance.SupplayChangeClicked(item.supplyType, item.ID);
                uiShop.uiSupply.UpdateState(item.supplyType, item.ID);
                break;
            case ShopWindow.Horse:
                UI_Shop_Model.Instance.HorseChangeClicked(item.ID, false);
                uiShop.uiHorseInfo.UpdateState(item.ID);
                break;
            case ShopWindow.Box:
                UI_Shop_Model.Instance.BoxChangeClicked(item.ID);
                uiShop.uiBoxInfo.UpdateState(item.ID);
                break;
        }
        // SetCenteredItem already stored this index; it is set again after the panels are updated.
        backFrameIndex = item.uiIndex;
    }

    /// <summary>
    /// Commits an item to the player's realtime data, updates the shop model and, where a game
    /// controller exists, the in-game character, then refreshes every item's sprite.
    /// </summary>
    public void ButtonItemEquipClicked(UI_Shop_EquipmentItem item) {
        SetCenteredItem(item);
        // Player data is changed in place through this reference; no copy is saved here.
        MyPlayerRealtimeData player = MyPlayerLoader.GetMyPlayerRealtimeData();
        switch (item.shopType) {
            case ShopWindow.Weapon:
                UI_Shop_Model.Instance.WeaponChangeClicked(item.weaponType, item.ID);
                switch (item.weaponType) {
                    // A short gun becomes both the active gun kind and the pistol slot; a long gun
                    // fills the long-gun slot instead, so each slot keeps its own choice.
                    case WeaponType.Gun_Short:
                        uiShop.uiKnifeInfo.Hide();
                        uiShop.uiPentagon.Show(item.ID);
                        player.isUsingGun = true;
                        player.gun_kind_ID = item.ID;
                        player.pistol_ID = item.ID;
                        UI_Manage.GetInstance().uiPlayingUICreator.ShopWeaponChange(item.ID, true);
                        break;
                    case WeaponType.Gun_Long:
                        uiShop.uiKnifeInfo.Hide();
                        uiShop.uiPentagon.Show(item.ID);
                        player.isUsingGun = true;
                        player.gun_kind_ID = item.ID;
                        player.long_gun_ID = item.ID;
                        UI_Manage.GetInstance().uiPlayingUICreator.ShopWeaponChange(item.ID, true);
                        break;
                    case WeaponType.Knife:
                        uiShop.uiKnifeInfo.Show(item.ID);
                        uiShop.uiPentagon.Hide();
                        // Choosing a knife only turns off gun use; the gun slot IDs stay as they
                        // were for a later switch back.
                        player.isUsingGun = false;
                        player.knife_ID = item.ID;
                        UI_Manage.GetInstance().uiPlayingUICreator.ShopWeaponChange(item.ID, false);
                        break;
                }
                break;
            case ShopWindow.Clothes:
                UI_Shop_Model.Instance.ClothesChangeClicked(item.clothesType, item.ID);
                switch (item.clothesType) {
                    case ClothesType.Head:
                        // The character's clothes are changed only when the slot really changes,
                        // so equipping the item already worn does no extra work.
                        if (player.head_ID != item.ID) {
                            player.head_ID = item.ID;
                            if (GameCtrl.GetInstance() != null) {
                                GameCtrl.GetInstance().ChangeClothes(item.clothesType, item.ID);
                            }
                        }
                        break;
                    case ClothesType.Body:
                        if (player.body_ID != item.ID) {
                            player.body_ID = item.ID;
                            if (GameCtrl.GetInstance() != null) {
                                GameCtrl.GetInstance().ChangeClothes(item.clothesType, item.ID);
                            }
                        }
                        break;
                    case ClothesType.Pants:
                        if (player.pant_ID != item.ID) {
                            player.pant_ID = item.ID;
                            if (GameCtrl.GetInstance() != null) {
                                GameCtrl.GetInstance().ChangeClothes(item.clothesType, item.ID);
                            }
                        }
                        break;
                }
                uiShop.uiClothesInfo.UpdateState(player.head_ID, player.body_ID, player.pant_ID);
                break;
            case ShopWindow.Supplies:
                UI_Shop_Model.Instance.SupplayChangeClicked(item.supplyType, item.ID);
                uiShop.uiSupply.UpdateState(item.supplyType, item.ID);
                break;
            case ShopWindow.Horse:
                UI_Shop_Model.Instance.HorseChangeClicked(item.ID, false);
                // The game controller is told before horse_ID is overwritten, since the comparison
                // needs the old value.
                if (player.horse_ID != item.ID) {
                    if (GameCtrl.GetInstance() != null) {
                        GameCtrl.GetInstance().ChangeHorse(item.ID);
                    }
                }
                player.horse_ID = item.ID;
                uiShop.uiHorseInfo.UpdateState(item.ID);
                break;
            case ShopWindow.Box:
                UI_Shop_Model.Instance.BoxChangeClicked(item.ID);
                uiShop.uiBoxInfo.UpdateState(item.ID);
                break;
        }
        // Refreshes sprites for the window on display, so equipped markers move to the new choice.
        UpdateItems(currentEquipType);
    }

    /// <summary>
    /// Handles a buy tap; it first previews the item via ButtonItemBackClicked, then either
    /// completes the purchase or, when funds fall short, asks UI_Manage to open the store page for
    /// the item's price type.
    /// </summary>
    public void ButtonItemBuyClicked(UI_Shop_EquipmentItem item) {
        Debug.Log("+++ UI_Shop_EquipmentList.ButtonItemBuyClicked()");
        ButtonItemBackClicked(item);
        switch (item.shopType) {
            case ShopWindow.Weapon:
                // Weapons, clothes and horses follow one pattern: check funds, deduct, refresh the
                // money display, set own on the realtime data, report the purchase event, then
                // redraw the item.
                if(MoneyEnough(item.priceType, item.priceCost)) {
                    MoneyDeduct(item.priceType, item.priceCost);
                    UI_Manage.GetInstance().uiCommon.uiBackMoneyBlood.UpdateMoney();
                    switch(item.weaponType) {
                        case WeaponType.Gun_Short:
                        case WeaponType.Gun_Long:
                            GunRealtimeData gun = GunLoader.GetGunRealtimeData(item.ID);
                            gun.own = true;
                            AndroidUnityInteract.FlurryTouched(AndroidUnityInteract.FlurryType.gun_buy);
                            break;
                        case WeaponType.Knife:
                            KnifeRealtimeData knife = KnifeLoader.GetKnifeRealtimeData(item.ID);
                            knife.own = true;
                            AndroidUnityInteract.FlurryTouched(AndroidUnityInteract.FlurryType.knife_buy);
                            break;
                    }
                    item.UpdateSprite();
                }
                else {
                    UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_Store_Show, new StoreParam(item.priceType, UIWindows.Shop));
                }
                break;
            case ShopWindow.Clothes:
                if (MoneyEnough(item.priceType, item.priceCost)) {
                    MoneyDeduct(item.priceType, item.priceCost);
                    UI_Manage.GetInstance().uiCommon.uiBackMoneyBlood.UpdateMoney();
                    ClothesRealtimeData clothes = ClothesLoader.GetClothesRealtimeData(item.ID);
                    clothes.own = true;
                    AndroidUnityInteract.FlurryTouched(AndroidUnityInteract.FlurryType.clothes_buy);
                    item.UpdateSprite();
                }
                else {
                    UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_Store_Show, new StoreParam(item.priceType, UIWindows.Shop));
                }
                break;
            case ShopWindow.Supplies:
                // Supplies are consumables bought straight into stock; each bullet branch caps the
                // buy at the free room in the pack and prices it pro rata.
                SetCenteredItem(item);
                UI_Shop_Model.Instance.SupplayChangeClicked(item.supplyType, item.ID);
                switch(item.supplyType) {
                    case SupplyType.Bullet:
                        // Any bullet buy attempt, even one refused below, marks the buy-bullet
                        // tutorial as shown.
                        GameDataSave.HasShownBuyBulletTutorial = true;
                        BulletOriData bullet = BulletLoader.GetBulletOriData(item.ID);
                        switch (bullet.bullet_type) {
                            case (int)BulletType.Pistol_Pal:
                                // cellNum is the free room; at zero or below the pack is full, a
                                // hint is shown and nothing is charged.
                                int cellNum = GameDataSave.PistolBulletMax - GameDataSave.PistolBullet;
                                if (cellNum <= 0) {
                                    UI_Manage.GetInstance().uiCommon.uiWordHints.PlayDisappearAni(MyString.PackageIsFull, 1.5f);
                                    return;
                                }
                                // Buys at most one pack, fewer if room is short. Example:
                                // price_gold 90, sell_num 30, room 12 gives addNum 12 and
                                // needMoney (90/30)*12 = 36 gold; the result is truncated toward
                                // zero by the int cast.
                                int addNum = Mathf.Min(cellNum, bullet.sell_num);
                                int needMoney = (int)(((float)bullet.price_gold / bullet.sell_num) * addNum);
                                // Always charged in gold, whatever item.priceType says; only the
                                // store page opened on failure uses priceType.
                                if (needMoney > GameDataSave.Gold) {
                                    UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_Store_Show, new StoreParam(item.priceType, UIWindows.Shop));
                                    return;
                                }
                                MoneyDeduct(PriceType.Gold, needMoney);
                                GameDataSave.PistolBullet += addNum;
                                // Clamps the count so it never goes past the pack maximum.
                                GameDataSave.PistolBullet = Mathf.Min(GameDataSave.PistolBullet, GameDataSave.PistolBulletMax);
                                AndroidUnityInteract.FlurryTouched(AndroidUnityInteract.FlurryType.ammo_buy);
                                break;
                            case (int)BulletType.Shotgun_Bul:
                                int cellNum2 = GameDataSave.ShotgunBulletMax - GameDataSave.ShotgunBullet;
                                if (cellNum2 <= 0) {
                                    UI_Manage.GetInstance().uiCommon.uiWordHints.PlayDisappearAni(MyString.PackageIsFull, 1.5f);
                                    return;
                                }
                                int addNum2 = Mathf.Min(cellNum2, bullet.sell_num);
                                int needMoney2 = (int)(((float)bullet.price_gold / bullet.sell_num) * addNum2);
                                if (needMoney2 > GameDataSave.Gold) {
                                    UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_Store_Show, new StoreParam(item.priceType, UIWindows.Shop));
                                    return;
                                }
                                MoneyDeduct(PriceType.Gold, needMoney2);
                                GameDataSave.ShotgunBullet += addNum2;
                                GameDataSave.ShotgunBullet = Mathf.Min(GameDataSave.ShotgunBullet, GameDataSave.ShotgunBulletMax);
                                AndroidUnityInteract.FlurryTouched(AndroidUnityInteract.FlurryType.ammo_buy);
                                break;
                            case (int)BulletType.Rifle_Man:
                                int cellNum3 = GameDataSave.RilfeBulletMax - GameDataSave.RilfeBullet;
                                if (cellNum3 <= 0) {
                                    UI_Manage.GetInstance().uiCommon.uiWordHints.PlayDisappearAni(MyString.PackageIsFull, 1.5f);
                                    return;
                                }
                                int addNum3 = Mathf.Min(cellNum3, bullet.sell_num);
                                int needMoney3 = (int)(((float)bullet.price_gold / bullet.sell_num) * addNum3);
                                if (needMoney3 > GameDataSave.Gold) {
                                    UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_Store_Show, new StoreParam(item.priceType, UIWindows.Shop));
                                    return;
                                }
                                MoneyDeduct(PriceType.Gold, needMoney3);
                                GameDataSave.RilfeBullet += addNum3;
                                GameDataSave.RilfeBullet = Mathf.Min(GameDataSave.RilfeBullet, GameDataSave.RilfeBulletMax);
                                AndroidUnityInteract.FlurryTouched(AndroidUnityInteract.FlurryType.ammo_buy);
                                break;
                        }
                        // Runs after any bullet branch that did not return, including a bullet
                        // type not matched above, which changes no stock.
                        if(GameCtrl.GetInstance() != null) {
                            GameCtrl.GetInstance().BuyedBullets();
                        }
                        UI_Manage.GetInstance().uiCommon.uiBackMoneyBlood.UpdateMoney();
                        UI_Manage.GetInstance().uiPlayingUICreator.CheckShootAndReloadButton();
                        uiShop.uiSupply.UpdateState(item.supplyType, item.ID);
                        break;
                    case SupplyType.Blood:
                        Debug.Log("+++++ " + item.supplyType.ToString() + " " + item.ID);
                        // Blood item ID 0 uses the small-pack counters and a fixed price of 100
                        // gold; any other ID uses the large-pack counters and 200 gold.
                        if(item.ID == 0) {
                            if(GameDataSave.MinBloodCurNum >= GameDataSave.MinBloodMaxNum) {
                                UI_Manage.GetInstance().uiCommon.uiWordHints.PlayDisappearAni(MyString.PackageIsFull, 1.5f);
                                return;
                            } 
                        } else {
                            if(GameDataSave.MaxBloodCurNum >= GameDataSave.MaxBloodMaxNum) {
                                UI_Manage.GetInstance().uiCommon.uiWordHints.PlayDisappearAni(MyString.PackageIsFull, 1.5f);
                                return;
                            }
                        }
                        if (item.ID == 0) {
                            if (GameDataSave.Gold < 100) {
                                UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_Store_Show, new StoreParam(item.priceType, UIWindows.Shop));
                                return;
                            }
                            // Gold is removed before the pack is granted through AdVedioCallBack,
                            // the same entry point a video reward uses.
                            GameDataSave.AddGold(-100);
                            AdVedioCallBack.Instance.VideoCallBackBlood(item.ID);
                        }
                        else {
                            if (GameDataSave.Gold < 200) {
                                UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_Store_Show, new StoreParam(item.priceType, UIWindows.Shop));
                                return;
                            }
                            GameDataSave.AddGold(-200);
                            AdVedioCallBack.Instance.VideoCallBackBigBlood(item.ID);
                        }
                        // The early returns above skip these refreshes, leaving the displays
                        // unchanged when nothing was bought.
                        UI_Manage.GetInstance().uiPlayingUICreator.CheckBloodHints();
                        UI_Manage.GetInstance().uiCommon.uiBackMoneyBlood.UpdateMoney();
                        UI_Manage.GetInstance().uiPlayingUICreator.CheckShootAndReloadButton();
                        uiShop.uiSupply.UpdateState(item.supplyType, item.ID);
                        break;
                }
                break;

            case ShopWindow.Horse:
                if (MoneyEnough(item.priceType, item.priceCost)) {
                    MoneyDeduct(item.priceType, item.priceCost);
                    UI_Manage.GetInstance().uiCommon.uiBackMoneyBlood.UpdateMoney();
                    HorseRealtimeData horseData = HorseLoader.GetHorseRealtimeData(item.ID);
                    horseData.own = true;
                    AndroidUnityInteract.FlurryTouched(AndroidUnityInteract.FlurryType.horse_buy);
                    item.UpdateSprite();
                }
                else {
                    UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_Store_Show, new StoreParam(item.priceType, UIWindows.Shop));
                }
                break;

            case ShopWindow.Box:
                // Box data is read up front because its boxType feeds the daily mission record
                // after a successful buy.
                BoxOriData box = BoxLoader.GetBoxOriData(item.ID);
                if (MoneyEnough(item.priceType, item.priceCost)) {
                    MoneyDeduct(item.priceType, item.priceCost);
                    UI_Manage.GetInstance().uiCommon.uiBackMoneyBlood.UpdateMoney();
                    DailyMissionLoader.GetDailyMissionRealtimeData().SetOpenBox(box.boxType);
                    UI_Manage.GetInstance().uiPlayingUICreator.CheckButtonMissionScale();
                    // Each bought chest counts once toward the chest achievement counter before
                    // the opening view is shown.
                    AchievementLoader.GetAchievementRealtimeData().open_chest_num++;
                    uiShop.uiBoxOpen.Show(item.ID);
                    AudioController.GetInstance().PlaySound(AudioName.ui_chestopen, 1.0f);
                    AndroidUnityInteract.FlurryTouched(AndroidUnityInteract.FlurryType.chest_buy);
                }
                else {
                    UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_Store_Show, new StoreParam(item.priceType, UIWindows.Shop));
                }
                // Runs on both paths, so the box panel is refreshed even when the store page was
                // opened instead.
                uiShop.uiBoxInfo.UpdateState(item.ID);
                break;
        }
    }

    /// <summary>
    /// Entry point for switching windows. The model backdrop is always reset, but tabs, list and
    /// default selection are rebuilt only for a new type or when MustUpdate is true;
    /// currentEquipType is written last, after the rebuild.
    /// </summary>
    public void SetEquipmentType(ShopWindow type, bool MustUpdate) {
        SetModelType(type);
        if (currentEquipType == type && !MustUpdate) {
            return;
        }
        // Order matters: SetDefaultState searches equipmentList, so SetEquipList has to fill it
        // first.
        SetEquipButton(type);
        SetEquipList(type);
        SetDefaultState(type);
        currentEquipType = type;
    }

    /// <summary>
    /// Puts every tab at NormalYpos and NormalColor, then raises and lights only the tab for the
    /// given type and sets the heading text; ShopWindow.Null leaves all tabs idle and the heading
    /// unchanged.
    /// </summary>
    void SetEquipButton(ShopWindow type) {
        clothesFront.color = NormalColor;
        gunFront.color = NormalColor;
        horseFront.color = NormalColor;
        suppliesFront.color = NormalColor;
        boxFront.color = NormalColor;
        Vector3 v3 = Vector3.zero;
        // localPosition is a struct copy, so each tab's position is read, edited and written back
        // as a whole.
        v3 = buttonClothes.transform.localPosition;
        v3.y = NormalYpos;
        buttonClothes.transform.localPosition = v3;
        v3 = buttonGun.transform.localPosition;
        v3.y = NormalYpos;
        buttonGun.transform.localPosition = v3;
        v3 = buttonHorse.transform.localPosition;
        v3.y = NormalYpos;
        buttonHorse.transform.localPosition = v3;
        v3 = buttonSupplies.transform.localPosition;
        v3.y = NormalYpos;
        buttonSupplies.transform.localPosition = v3;
        v3 = buttonBox.transform.localPosition;
        v3.y = NormalYpos;
        buttonBox.transform.localPosition = v3;
        switch (type) {
            case ShopWindow.Weapon:
                lTypeName.text = "WEAPONS";
                gunFront.color = FocusColor;
                v3 = buttonGun.transform.localPosition;
                v3.y = FocusYpos;
                buttonGun.transform.localPosition = v3;
                break;
            case ShopWindow.Clothes:
                lTypeName.text = "CLOTHES";
                clothesFront.color = FocusColor;
                v3 = buttonClothes.transform.localPosition;
                v3.y = FocusYpos;
                buttonClothes.transform.localPosition = v3;
                break;
            case ShopWindow.Supplies:
                lTypeName.text = "SUPPLIES";
                suppliesFront.color = FocusColor;
                v3 = buttonSupplies.transform.localPosition;
                v3.y = FocusYpos;
                buttonSupplies.transform.localPosition = v3;
                break;
            case ShopWindow.Horse:
                lTypeName.text = "HORSES";
                horseFront.color = FocusColor;
                v3 = buttonHorse.transform.localPosition;
                v3.y = FocusYpos;
                buttonHorse.transform.localPosition = v3;
                break;
            case ShopWindow.Box:
                lTypeName.text = "CHESTS";
                boxFront.color = FocusColor;
                v3 = buttonBox.transform.localPosition;
                v3.y = FocusYpos;
                buttonBox.transform.localPosition = v3;
                break;
        }
    }

    /// <summary>
    /// Sizes the pooled list for the window and binds each widget to an ID, a position index and a
    /// subtype; both weapon side panels are hidden first and reopened later by SetDefaultState or a
    /// click.
    /// </summary>
    public void SetEquipList(ShopWindow type) {
        uiShop.uiKnifeInfo.Hide();
        uiShop.uiPentagon.Hide();
        switch (type) {
            case ShopWindow.Weapon:
                List<int> gunIDs = GunLoader.GetGunKindIDs();
                List<int> knifeIDs = KnifeLoader.GetKnifeKindIDs();
                int gunNum = gunIDs.Count;
                int knifeNum = knifeIDs.Count;
                // Guns fill the first gunNum slots and knives the rest. Example: 4 guns and 2
                // knives give 6 slots; slot 5 shows knifeIDs[5 - 4] = knifeIDs[1].
                GenerateItems(gunIDs.Count + knifeIDs.Count);
                for (int i = 0; i < equipmentList.Count; i++) {
                    if (i < gunNum) {
                        GunOriData gunOri = GunLoader.GetGunOriData(gunIDs[i]);
                        switch ((GunType)gunOri.gun_type) {
                            case GunType.RightGun:
                            // Right-hand and double guns count as short guns; every other gun
                            // type, including unknown ones, counts as long.
                            case GunType.DoubleGun:
                                equipmentList[i].Show(this, i, gunIDs[i], ShopWindow.Weapon, WeaponType.Gun_Short);
                                break;
                            case GunType.LeftRightBothHands_LongGun:
                            default:
                                equipmentList[i].Show(this, i, gunIDs[i], ShopWindow.Weapon, WeaponType.Gun_Long);
                                break;
                        }
                    }
                    else {
                        equipmentList[i].Show(this, i, knifeIDs[i - gunNum], ShopWindow.Weapon, WeaponType.Knife);
                    }
                }
                break;
            case ShopWindow.Clothes:
                List<int> clothesIDs = ClothesLoader.GetClothesKindIDs();
                GenerateItems(clothesIDs.Count);
                for (int i = 0; i < equipmentList.Count; i++) {
                    ClothesType clothesType;
                    // Slot type comes from position alone, cycling head, body, pants, so the
                    // clothes ID list must follow that order. Example: index 4 gives 4 % 3 = 1,
                    // Body.
                    if (i % 3 == 0) {
                        clothesType = ClothesType.Head;
                    }
                    else if (i % 3 == 1) {
                        clothesType = ClothesType.Body;
                    }
                    else {
                        clothesType = ClothesType.Pants;
                    }
                    equipmentList[i].Show(this, i, clothesIDs[i], ShopWindow.Clothes, clothesType);
                }
                break;
            case ShopWindow.Supplies:
                List<int> bulletIDs = BulletLoader.GetBulletKindIDs();
                List<int> bloodIDs = BloodLoader.GetBloodKindIDs();
                int bulletNum = bulletIDs.Count;
                int bloodNum = bloodIDs.Count;
                GenerateItems(bulletNum + bloodNum);
                // Bullets take even slots and blood packs odd slots, interleaving the two.
                // Example: 3 bullets and 3 blood packs make 6 slots; bullets at 0, 2, 4 and blood
                // at 1, 3, 5.
                for (int i = 0; i < bulletNum; i++) {
                    equipmentList[2 * i].Show(this, 2 * i, bulletIDs[i], ShopWindow.Supplies, SupplyType.Bullet);
                }
                for (int i = 0; i < bloodNum; i++) {
                    equipmentList[2 * i + 1].Show(this, 2 * i + 1, bloodIDs[i], ShopWindow.Supplies, SupplyType.Blood);
                }
                break;
            case ShopWindow.Horse:
                List<int> horseIDs = HorseLoader.GetHorseKindIDs();
                GenerateItems(horseIDs.Count);
                for (int i = 0; i < equipmentList.Count; i++) {
                    // Horses and boxes have no subtype, so null is passed for it.
                    equipmentList[i].Show(this, i, horseIDs[i], ShopWindow.Horse, null);
                }
                break;
            case ShopWindow.Box:
                List<int> boxIDs = BoxLoader.GetBoxKindIDs();
                GenerateItems(boxIDs.Count);
                for (int i = 0; i < equipmentList.Count; i++) {
                    equipmentList[i].Show(this, i, boxIDs[i], ShopWindow.Box, null);
                }
                break;
        }
        // Refreshes item sprites and, for weapons, the equipped-weapon icons now that every widget
        // is bound.
        UpdateItems(type);
    }

    /// <summary>
    /// Grows or shrinks equipmentList to exactly number widgets. Growing takes from the end of the
    /// pool first, then instantiates ShopItemPrefab for the rest; shrinking parks the tail items in
    /// the pool. Example: 5 shown, 3 pooled, need 10 reuses all 3 and creates 2 new.
    /// </summary>
    void GenerateItems(int number) {
        int totalNum = equipmentList.Count;
        if (totalNum < number) {
            int destroyedNum = Mathf.Min(number - totalNum, destroyedList.Count);
            // Takes the last destroyedNum pooled widgets and rebuilds the pool list without them.
            List<UI_Shop_EquipmentItem> middle = destroyedList.GetRange(destroyedList.Count - destroyedNum, destroyedNum);
            destroyedList = destroyedList.GetRange(0, destroyedList.Count - destroyedNum);
            for (int i = 0; i < middle.Count; i++) {
                equipmentList.Add(middle[i]);
                GameObject temp = middle[i].gameObject;
                // Reparented under the grid with position and scale reset; ParentHasChanged lets
                // the widget pick up its new parent.
                temp.transform.parent = uiGrid.transform;
                temp.transform.localPosition = Vector3.zero;
                temp.transform.localScale = Vector3.one;
                // Pooled widgets were deactivated when parked, so they are switched back on; new
                // instances come from the prefab already active.
                temp.SetActiveRecursively(true);
                temp.GetComponent<UIWidget>().ParentHasChanged();
            }
            totalNum = equipmentList.Count;
            for (int i = totalNum; i < number; i++) {
                GameObject temp = Instantiate(ShopItemPrefab) as GameObject;
                equipmentList.Add(temp.GetComponent<UI_Shop_EquipmentItem>());
                temp.transform.parent = uiGrid.transform;
                temp.transform.localPosition = Vector3.zero;
                temp.transform.localScale = Vector3.one;
                temp.GetComponent<UIWidget>().ParentHasChanged();
            }
        }
        else if (totalNum > number) {
            // Keeps the first number widgets and parks the rest, deactivated, under
            // DestroyedParent.
            List<UI_Shop_EquipmentItem> middle = equipmentList.GetRange(number, totalNum - number);
            equipmentList = equipmentList.GetRange(0, number);
            for (int i = 0; i < middle.Count; i++) {
                destroyedList.Add(middle[i]);
                GameObject temp = middle[i].gameObject;
                temp.SetActiveRecursively(false);
                temp.transform.parent = DestroyedParent;
                temp.GetComponent<UIWidget>().ParentHasChanged();
            }
        }
        // Lays out the grid and resets the scroll view now, then again one frame later in
        // ScrollToFirstItem.
        uiGrid.Reposition();
        uiScrollView.ResetPosition();
        StartCoroutine(ScrollToFirstItem());
        scrollViewPanel.SetDirty();
    }

    /// <summary>
    /// Waits one frame, then resets the scroll again and sets the drag rules for the new item
    /// count.
    /// </summary>
    IEnumerator ScrollToFirstItem()
    {
        yield return 0;
        uiScrollView.ResetPosition();
        // Lists of one to six items are not held within bounds and instead spring back in
        // OnDragFinished; longer or empty lists use the scroll view's own bounds limits.
        if (equipmentList.Count <= 6 && equipmentList.Count > 0) {
            uiScrollView.ShouldRestrictWithinBounds = false;
        } else {
            uiScrollView.ShouldRestrictWithinBounds = true;
        }
        uiScrollView.onDragFinished = OnDragFinished;
        if (equipmentList.Count > 0) {
            // The position after the reset becomes the spring target for short lists.
            localPosition = uiScrollView.transform.localPosition;
        }
    }

    /// <summary>
    /// Registered as the drag-finished callback; for one to six items with momentum-and-spring
    /// dragging it springs the panel back to the saved localPosition.
    /// </summary>
    public void OnDragFinished() {
        if (equipmentList.Count <= 6 && equipmentList.Count > 0 && uiScrollView.dragEffect == UIScrollView.DragEffect.MomentumAndSpring) {
            SpringPanel springPanel = SpringPanel.Begin(uiScrollView.GetComponent<UIPanel>().gameObject, localPosition, 13);
            springPanel.strength = 8;
        }
    }

    /// <summary>
    /// Shows the backdrop set for the window, points the shop model at the matching model type and
    /// shows its render texture, or hides it where a system setting turns that preview off;
    /// supplies and boxes always show it.
    /// </summary>
    public void SetModelType(ShopWindow type) {
        CommonModelBack.SetActiveRecursively(false);
        SupplyBack.SetActiveRecursively(false);
        WeaponModelBack.SetActiveRecursively(false);
        ComonPictureBack.SetActiveRecursively(false);
        switch (type) {
            case ShopWindow.Weapon:
                WeaponModelBack.SetActiveRecursively(true);
                UI_Shop_Model.Instance.SetModelType(ShopModelType.Weapon);
                if(GameSystemSetting.ShouldShowShopWeaponModel()) {
                    uiShop.uiModelUI.Show(UI_Shop_Model.Instance.GetModelTexture());
                } else {
                    uiShop.uiModelUI.Hide();
                }
                break;
            case ShopWindow.Clothes:
                CommonModelBack.SetActiveRecursively(true);
                ComonPictureBack.SetActiveRecursively(true);
                UI_Shop_Model.Instance.SetModelType(ShopModelType.Player);
                if(GameSystemSetting.ShouldShowShopPlayerModel()) {
                    uiShop.uiModelUI.Show(UI_Shop_Model.Instance.GetModelTexture());
                } else {
                    uiShop.uiModelUI.Hide();
                }
                break;
            case ShopWindow.Supplies:
                CommonModelBack.SetActiveRecursively(true);
                SupplyBack.SetActiveRecursively(true);
                UI_Shop_Model.Instance.SetModelType(ShopModelType.Supply);
                uiShop.uiModelUI.Show(UI_Shop_Model.Instance.GetModelTexture());
                break;
            case ShopWindow.Horse:
                CommonModelBack.SetActiveRecursively(true);
                ComonPictureBack.SetActiveRecursively(true);
                UI_Shop_Model.Instance.SetModelType(ShopModelType.Horse);
                if(GameSystemSetting.ShouldShowShopHorseModel()) {
                    uiShop.uiModelUI.Show(UI_Shop_Model.Instance.GetModelTexture());
                } else {
                    uiShop.uiModelUI.Hide();
                }
                break;
            case ShopWindow.Box:
                CommonModelBack.SetActiveRecursively(true);
                SupplyBack.SetActiveRecursively(true);
                UI_Shop_Model.Instance.SetModelType(ShopModelType.Box);
                uiShop.uiModelUI.Show(UI_Shop_Model.Instance.GetModelTexture());
                break;
            // Any other window, including Null, leaves all backdrops off and clears the model
            // type.
            default:
                UI_Shop_Model.Instance.SetModelType(ShopModelType.Null);
                break;
        }
    }

    /// <summary>
    /// Gold and gems are compared with &gt;=, so an exact balance is enough; any other price type
    /// counts as not affordable and sends the buyer to the store.
    /// </summary>
    public bool MoneyEnough(PriceType priceType, int priceCost) {
        switch (priceType) {
            case PriceType.Gold:
                return (GameDataSave.Gold >= priceCost);
            case PriceType.Gem:
                return (GameDataSave.Gem >= priceCost);
            default:
                return false;
        }
    }

    /// <summary>
    /// Subtracts by passing a negative amount to AddGold or AddGem; other price types deduct
    /// nothing. Callers check MoneyEnough first.
    /// </summary>
    public void MoneyDeduct(PriceType priceType, int priceCost) {
        switch (priceType) {
            case PriceType.Gold:
                GameDataSave.AddGold(-priceCost);
            break;
            case PriceType.Gem:
                GameDataSave.AddGem(-priceCost);
            break;
        }
    }

    /// <summary>
    /// Redraws every item and, in the weapon window, sets the three equipped-weapon icons from the
    /// player's pistol, long gun and knife IDs.
    /// </summary>
    void UpdateItems(ShopWindow type) {
        for (int i = 0; i < equipmentList.Count; i++) {
            equipmentList[i].UpdateSprite();
        }
        MyPlayerRealtimeData player = MyPlayerLoader.GetMyPlayerRealtimeData();
        switch (type) {
            case ShopWindow.Weapon:
                WeaponGunShort.gameObject.SetActiveRecursively(false);
                WeaponGunLong.gameObject.SetActiveRecursively(false);
                WeaponKnife.gameObject.SetActiveRecursively(false);

                for (int i = 0; i < equipmentList.Count; i++) {
                    switch (equipmentList[i].weaponType) {
                        case WeaponType.Gun_Short:
                            if (player.pistol_ID == equipmentList[i].ID) {
                                WeaponGunShort.gameObject.SetActiveRecursively(true);
                                // The sprite name is taken by list position i, so
                                // MyString.UIPlayingWeaponName must follow the same order as the
                                // weapon list (guns, then knives).
                                WeaponGunShort.spriteName = MyString.UIPlayingWeaponName[i];
                            }
                            break;
                        case WeaponType.Gun_Long:
                            if (player.long_gun_ID == equipmentList[i].ID) {
                                WeaponGunLong.gameObject.SetActiveRecursively(true);
                                WeaponGunLong.spriteName = MyString.UIPlayingWeaponName[i];
                            }
                            break;
                        case WeaponType.Knife:
                            if (player.knife_ID == equipmentList[i].ID) {
                                WeaponKnife.gameObject.SetActiveRecursively(true);
                                WeaponKnife.spriteName = MyString.UIPlayingWeaponName[i];
                            }
                            break;
                    }
                }

                // A slot with no matching equipped item still shows, with a fixed default sprite.
                if (WeaponGunShort.gameObject.active == false) {
                    WeaponGunShort.gameObject.SetActiveRecursively(true);
                    WeaponGunShort.spriteName = "Icon_Pistol";
                }
                if (WeaponGunLong.gameObject.active == false) {
                    WeaponGunLong.gameObject.SetActiveRecursively(true);
                    WeaponGunLong.spriteName = "Icon_Shotgun";
                }
                if (WeaponKnife.gameObject.active == false) {
                    WeaponKnife.gameObject.SetActiveRecursively(true);
                    WeaponKnife.spriteName = "Icon_knige";
                }
                break;
        }
    }

    /// <summary>
    /// Redraws every shown item without touching the weapon icons.
    /// </summary>
    public void UpdateItemState() {
        for (int i = 0; i < equipmentList.Count; i++) {
            equipmentList[i].UpdateSprite();
        }
    }

    /// <summary>
    /// Hides the four info panels, then selects the player's current gear in the freshly built list
    /// and opens the matching panel and model preview.
    /// </summary>
    void SetDefaultState(ShopWindow type) {
        uiShop.uiClothesInfo.Hide();
        uiShop.uiBoxInfo.Hide();
        uiShop.uiSupply.Hide();
        uiShop.uiHorseInfo.Hide();
        MyPlayerRealtimeData player = MyPlayerLoader.GetMyPlayerRealtimeData();
        switch (type) {
            case ShopWindow.Weapon:
                // The weapon window always opens on the equipped pistol, even when the player is
                // using a long gun or knife.
                UI_Shop_Model.Instance.WeaponChangeClicked(WeaponType.Gun_Short, player.pistol_ID);
                uiShop.uiPentagon.Show(player.pistol_ID);
                uiShop.uiKnifeInfo.Hide();
                for (int i = 0; i < equipmentList.Count; i++) {
                    if (equipmentList[i].weaponType == WeaponType.Gun_Short
                        && equipmentList[i].ID == player.pistol_ID) {
                        equipmentList[i].EnableBackFrame(true);
                        curCenterItem = equipmentList[i];
                    }
                }
                break;
            case ShopWindow.Clothes:
                UI_Shop_Model.Instance.ClothesChangeClicked(ClothesType.Head, player.head_ID);
                UI_Shop_Model.Instance.ClothesChangeClicked(ClothesType.Body, player.body_ID);
                UI_Shop_Model.Instance.ClothesChangeClicked(ClothesType.Pants, player.pant_ID);
                for (int i = 0; i < equipmentList.Count; i++) {
                    // All three worn pieces get a lit frame, but only the head piece becomes
                    // curCenterItem.
                    if (equipmentList[i].clothesType == ClothesType.Head
                        && equipmentList[i].ID == player.head_ID) {
                        equipmentList[i].EnableBackFrame(true);
                        curCenterItem = equipmentList[i];
                    }
                    if (equipmentList[i].clothesType == ClothesType.Body
                        && equipmentList[i].ID == player.body_ID) {
                        equipmentList[i].EnableBackFrame(true);
                    }
                    if (equipmentList[i].clothesType == ClothesType.Pants
                        && equipmentList[i].ID == player.pant_ID) {
                        equipmentList[i].EnableBackFrame(true);
                    }

                }
                uiShop.uiClothesInfo.Show(player.head_ID, player.body_ID, player.pant_ID);
                break;
            case ShopWindow.Supplies:
                // Defaults to slot 0; if a gun is in use, the bullet item matching that gun's
                // bullet_ID is chosen instead.
                int firstPos = 0;
                if (player.isUsingGun) {
                    GunOriData gun = GunLoader.GetGunOriData(player.gun_kind_ID);
                    for (int i = 0; i < equipmentList.Count; i++) {
                        if (equipmentList[i].supplyType == SupplyType.Bullet && equipmentList[i].ID == gun.bullet_ID) {
                            firstPos = i;
                            break;
                        }
                    }
                }
                UI_Shop_Model.Instance.SupplayChangeClicked(equipmentList[firstPos].supplyType, equipmentList[firstPos].ID);
                equipmentList[firstPos].EnableBackFrame(true);
                curCenterItem = equipmentList[firstPos];
                uiShop.uiSupply.Show(equipmentList[firstPos].supplyType, equipmentList[firstPos].ID);
                break;
            case ShopWindow.Horse:
                UI_Shop_Model.Instance.HorseChangeClicked(player.horse_ID, false);
                for (int i = 0; i < equipmentList.Count; i++) {
                    if (equipmentList[i].ID == player.horse_ID) {
                        equipmentList[i].EnableBackFrame(true);
                        curCenterItem = equipmentList[i];
                    }
                }
                uiShop.uiHorseInfo.Show(player.horse_ID);
                break;
            case ShopWindow.Box:
                // The box window always starts on the first box in the list.
                UI_Shop_Model.Instance.BoxChangeClicked(equipmentList[0].ID);
                equipmentList[0].EnableBackFrame(true);
                curCenterItem = equipmentList[0];
                uiShop.uiBoxInfo.Show(equipmentList[0].ID);
                break;
        }
    }

    /// <summary>
    /// Lights only the given item's back frame. In the clothes window only frames of the same slot
    /// type are cleared, so one head, one body and one pants piece can stay lit together.
    /// </summary>
    void SetCenteredItem(UI_Shop_EquipmentItem item) {
        curCenterItem = item;
        switch (item.shopType) {
            case ShopWindow.Weapon:
                for (int i = 0; i < equipmentList.Count; i++) {
                    equipmentList[i].EnableBackFrame(false);
                }
                // uiIndex is the item's position in equipmentList, as set by SetEquipList.
                equipmentList[item.uiIndex].EnableBackFrame(true);
                break;
            case ShopWindow.Clothes:
                for (int i = 0; i < equipmentList.Count; i++) {
                    if (equipmentList[i].clothesType == item.clothesType) {
                        equipmentList[i].EnableBackFrame(false);
                    }
                }
                equipmentList[item.uiIndex].EnableBackFrame(true);
                break;
            case ShopWindow.Supplies:
                for (int i = 0; i < equipmentList.Count; i++) {
                    equipmentList[i].EnableBackFrame(false);
                }
                equipmentList[item.uiIndex].EnableBackFrame(true);
                break;
            case ShopWindow.Horse:
                for (int i = 0; i < equipmentList.Count; i++) {
                    equipmentList[i].EnableBackFrame(false);
                }
                equipmentList[item.uiIndex].EnableBackFrame(true);
                break;
            case ShopWindow.Box:
                for (int i = 0; i < equipmentList.Count; i++) {
                    equipmentList[i].EnableBackFrame(false);
                }
                equipmentList[item.uiIndex].EnableBackFrame(true);
                break;
        }
        backFrameIndex = item.uiIndex;
    }

    /// <summary>
    /// Returns 0 when nothing is selected; 0 is also the ID of the small blood pack, so the two
    /// cases look alike to a caller.
    /// </summary>
    public int GetCurItemID() {
        if (curCenterItem != null) {
            return curCenterItem.ID;
        }
        else {
            return 0;
        }
    }

    /// <summary>
    /// Returns 0 when nothing is selected, which matches the first slot's index.
    /// </summary>
    public int GetCurItemUIindex() {
        if (curCenterItem != null) {
            return curCenterItem.uiIndex;
        }
        else {
            return 0;
        }
    }

    /// <summary>
    /// Item the tutorial steers to; set by HideBuyForTutorial and watched by Update.
    /// </summary>
    private UI_Shop_EquipmentItem WeaponItem = null;
    /// <summary>
    /// For the store tutorial, hides every item's buy button except the long gun with ID 121, whose
    /// price icons and amount are swapped for the free label; that item is kept as WeaponItem.
    /// </summary>
    public void HideBuyForTutorial() {
        for (int i = 0; i < equipmentList.Count; i++) {
            if (equipmentList[i].weaponType == WeaponType.Gun_Long && equipmentList[i].ID == 121) {
                equipmentList[i].buttonBuy.gameObject.SetActiveRecursively(true);
                equipmentList[i].spriteGem.gameObject.SetActiveRecursively(false);
                equipmentList[i].spriteGold.gameObject.SetActiveRecursively(false);
                equipmentList[i].labelMoney.gameObject.SetActiveRecursively(false);
                equipmentList[i].labelFree.gameObject.SetActiveRecursively(true);

                WeaponItem = equipmentList[i];
            } else {
                equipmentList[i].buttonBuy.gameObject.SetActiveRecursively(false);
            }
        }
    }
}
