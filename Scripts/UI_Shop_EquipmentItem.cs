/*
 * A single shop list entry that shows one item (a weapon, clothes, a supply, a horse or a box) and
 * passes its button clicks back to the owning list. Show stores the parent list, sprite index,
 * item ID, shop category and a subtype taken from an untyped parameter. Then it resets the
 * highlight. UpdateSprite reads that stored state, looks up the item's static and realtime data
 * through the loaders, and picks a button layout and price. Show must therefore run before
 * UpdateSprite. SetButtonState and SetButtonMoney are the shared helpers that switch which widgets
 * are visible and record the price in public fields.
 */
using UnityEngine;

public class UI_Shop_EquipmentItem : MonoBehaviour {

    /// <summary>
    /// Set only by Show. ButtonOnClicked calls into it, so a click that comes before Show has run
    /// would dereference null.
    /// </summary>
    private UI_Shop_EquipmentList uiEquipmentList = null; 

    [HideInInspector]
    public ShopWindow shopType = ShopWindow.Null;
    /// <summary>
    /// Box, gun, knife, horse, bullet and blood entries use this to index their sprite name tables,
    /// so the default of -1 is not a valid index for them. Clothes use the item's own src_index
    /// instead.
    /// </summary>
    public int uiIndex = -1; // index used to know what image to use
    public int ID;
    /// <summary>
    /// Show writes only the one of these three fields that matches the shop category. The other two
    /// keep whatever values they had before.
    /// </summary>
    public ClothesType clothesType;
    public WeaponType weaponType;
    public SupplyType supplyType;

    /// <summary>
    /// Written only by SetButtonState, which reads it back to choose the widget layout.
    /// </summary>
    private ShopButtonState buttonState;
    
    public UIButton buttonBackground; // set transparent buttons for selection  
    public UIButton buttonBuy; // buttons when store item is selected
    public UIButton buttonOpen; // buttons when store item is selected
    public UIButton buttonEquip; // buttons when store item is selected

    public UISprite spriteItem; // image of store item
    public UISprite spriteBackGround; // use for selection
    public UILabel labelName; // name of store item

    public GameObject objectEquiped; 
    public GameObject objectMoney; 
    public UISprite spriteGem;
    public UISprite spriteGold;
    public UILabel labelMoney; // cost of store item
    public UILabel labelFree;

    public GameObject objectDefence;
    public UILabel labelDefence;

    public GameObject objectBulletNum;
    public UILabel lBulletNum;
    
    [HideInInspector]
    public PriceType priceType;
    [HideInInspector]
    public int priceCost=0;

    /// <summary>
    /// EnableBackFrame applies these two colours to the background sprite and its button.
    /// </summary>
    public Color NormalColor = Color.gray;
    public Color FocusColor = new Color(0.65f, 0.65f,0.65f,1);
    public void Show(UI_Shop_EquipmentList uiParent,int _uiIndex, int _ID, ShopWindow _shopType, object param)
    {
        uiEquipmentList = uiParent;
        uiIndex = _uiIndex;
        shopType = _shopType;
        ID = _ID;
        // Unboxing param needs the exact enum type for the category, or the cast throws. Horse and
        // Box get no subtype, so param is ignored for them.
        switch (_shopType)
        {
            case ShopWindow.Weapon:
                weaponType = (WeaponType)param;
                break;
            case ShopWindow.Clothes:
                clothesType = (ClothesType)param;
                break;
            case ShopWindow.Supplies:
                supplyType = (SupplyType)param;
                break;
        }
        // Clears any highlight left from earlier use by giving the entry its normal colour.
        EnableBackFrame(false);
    }
    /// <summary>
    /// Assigning with = replaces any handler already set on each listener, so all three buttons
    /// share the single dispatcher below.
    /// </summary>
    void Start()
    {
        UIEventListener.Get(buttonBuy.gameObject).onClick = ButtonOnClicked;
        UIEventListener.Get(buttonEquip.gameObject).onClick = ButtonOnClicked;
        UIEventListener.Get(buttonOpen.gameObject).onClick = ButtonOnClicked;
    }

    /// <summary>
    /// These toggle only the UIButton components. The GameObjects keep the active state that
    /// SetButtonState gave them.
    /// </summary>
    public void EnableButtons()
    {
        buttonBuy.enabled = true;
        buttonOpen.enabled = true;
        buttonBackground.enabled = true;
        buttonEquip.enabled = true;
    }

    public void DisableButtons()
    {
        buttonBuy.enabled = false;
        buttonOpen.enabled = false;
        buttonBackground.enabled = false;
        buttonEquip.enabled = false;
    }

    /// <summary>
    /// Finds which button was pressed by comparing the sender's GameObject with each button's
    /// GameObject. Each branch plays a sound and then hands this entry to the parent list.
    /// </summary>
    public void ButtonOnClicked(GameObject button)
    {
        if (button == buttonBuy.gameObject)
        {
            AudioController.GetInstance().PlaySound(AudioName.ui_button_normal, 1.0f);
            uiEquipmentList.ButtonItemBuyClicked(this);

            // The second if is the whole body of the first. The analytics event fires only while
            // both tutorial flags are false and a GameCtrl instance exists.
            if (!GameDataSave.HasPlayedTutorial && !GameDataSave.TutorialStoreFinshed)
            if (GameCtrl.GetInstance() != null)
            {
                AndroidUnityInteract.FlurryTouched(AndroidUnityInteract.FlurryType.guide_8_buy_shotgun);
            }
            
        }
        else if (button == buttonBackground.gameObject)
        {
            AudioController.GetInstance().PlaySound(AudioName.ui_button_paper, 1.0f);
            uiEquipmentList.ButtonItemBackClicked(this);
        }
        else if (button == buttonEquip.gameObject)
        {
            AudioController.GetInstance().PlaySound(AudioName.ui_button_normal, 1.0f);
            uiEquipmentList.ButtonItemEquipClicked(this);
            if (!GameDataSave.HasPlayedTutorial && !GameDataSave.TutorialStoreFinshed)
            if (GameCtrl.GetInstance() != null)
            {
                // Tells the game controller's state machine entity that equip was clicked. This
                // happens only under the same tutorial conditions as the buy branch.
                MessageDispatcher.Instance.DispatchMsg(-1,
                    GameCtrl.GetInstance().gameCtrlEntity.ID() ,
                    FSMMessageType.ClickedButtonEquiped);
            }
        }
        else if (button == buttonOpen.gameObject)
        {
            AudioController.GetInstance().PlaySound(AudioName.ui_button_normal, 1.0f);
           // Opens the shop's box dialog and passes it this entry's ID.
           uiEquipmentList.uiShop.uiBoxGet.Show(ID);
        }
    }

    /// <summary>
    /// Hides the defence and bullet-count widgets first, so an entry that earlier showed another
    /// item does not keep them. Only the clothes and bullet updates turn them back on. A subtype
    /// that matches no case leaves the other widgets unchanged.
    /// </summary>
    public void UpdateSprite()
    {
        objectDefence.SetActiveRecursively(false);
        objectBulletNum.SetActiveRecursively(false);
        switch (shopType)
        {
            case ShopWindow.Weapon:
                switch (weaponType)
                {
                    case WeaponType.Gun_Short:
                    case WeaponType.Gun_Long:
                        UpdateGun();
                        break;

                    case WeaponType.Knife:
                        UpdateKnife();
                        break;
                }
                break;
            case ShopWindow.Clothes:
                UpdateClothes();
                break;
            case ShopWindow.Supplies:
                switch (supplyType)
                {
                    case SupplyType.Bullet:
                        UpdateBullet();
                        break;
                    case SupplyType.Blood:
                        UpdateBlood();
                        break;
                }
                break;
            case ShopWindow.Horse:
                UpdateHorse();
                break;
            case ShopWindow.Box:
                UpdateBox();
                break;
        }
    }
    
    /// <summary>
    /// Sets the button's default and hover colours to the same value as the sprite, so pointing at
    /// the entry does not change its look.
    /// </summary>
    public void EnableBackFrame(bool enable)
    {
        if (enable)
        {
            spriteBackGround.color = FocusColor;
            buttonBackground.defaultColor = FocusColor;
            buttonBackground.hover = FocusColor;
        }
        else
        {
            spriteBackGround.color = NormalColor;
            buttonBackground.defaultColor = NormalColor;
            buttonBackground.hover = NormalColor;
        }
    }

    /// <summary>
    /// Fills the entry from the clothes data. The sprite comes from the item's src_index and the
    /// defence label shows its hp value.
    /// </summary>
    private void UpdateClothes()
    {
        ClothesOriData oriData = ClothesLoader.GetClothesOriDataID(ID);

        spriteItem.spriteName = MyString.ClothesUIName[oriData.src_index];
        spriteItem.MakePixelPerfect();
        labelName.text = oriData.name;

        objectDefence.SetActiveRecursively(true);
        labelDefence.text = oriData.hp.ToString();

        MyPlayerRealtimeData myPlayer = MyPlayerLoader.GetMyPlayerRealtimeData();

        // An owned item counts as equipped when the player's slot for its clothes type holds this
        // ID. For example, with ID 5, type Head and head_ID 5, it shows Equiped. With head_ID 3 it
        // shows Owned.
        if (ClothesLoader.GetClothesRealtimeData(ID).own)
        {
            switch(clothesType)
            {
                case ClothesType.Head:
                    if (myPlayer.head_ID == ID)
                        SetButtonState(ShopButtonState.Equiped);
                    else
                        SetButtonState(ShopButtonState.Owned);
                    break;
                case ClothesType.Body:
                    if (myPlayer.body_ID == ID)
                        SetButtonState(ShopButtonState.Equiped);
                    else
                         SetButtonState(ShopButtonState.Owned);
                    break;
                case ClothesType.Pants:
                    if (myPlayer.pant_ID == ID)
                        SetButtonState(ShopButtonState.Equiped);
                    else
                        SetButtonState(ShopButtonState.Owned);
                    break;
            }

            // Owned items show no price. Passing 0 and 0 hides both currency icons and sets
            // priceCost to 0.
            SetButtonMoney(0, 0);
        }
        else
        {
             SetButtonState(ShopButtonState.Buy);
             SetButtonMoney(oriData.price_gold, oriData.price_gem);
        }
    }
    
    /// <summary>
    /// The box realtime data is one object for all boxes, with one pending-reward flag per box
    /// type. A pending reward shows Open. Otherwise the box is offered for sale again.
    /// </summary>
    private void UpdateBox()
    {
        BoxOriData oriData = BoxLoader.GetBoxOriData(ID);
        BoxRealtimeData realData = BoxLoader.GetBoxRealtimeData();

        labelName.text = oriData.name;

        spriteItem.spriteName = MyString.BoxsUIName[uiIndex];
        spriteItem.MakePixelPerfect();

        switch (oriData.boxType)
        {
            case BoxType.Wooden:
                    // The Open branch does not call SetButtonMoney, so priceType and priceCost
                    // keep their earlier values.
                    if (realData.HasLaterRewardWooden)
                        SetButtonState(ShopButtonState.Open);
                    else
                    {
                        SetButtonState(ShopButtonState.Buy);
                        SetButtonMoney(oriData.price_gold, oriData.price_gem);
                    }
                break;
            
            case BoxType.Bronze:
                    if (realData.HasLaterRewardBronze)
                         SetButtonState(ShopButtonState.Open);
                    else
                    {
                        SetButtonState(ShopButtonState.Buy);
                        SetButtonMoney(oriData.price_gold, oriData.price_gem);
                    }
                break;
                
            case BoxType.Silver:
                    if (realData.HasLaterRewardSilver)
                         SetButtonState(ShopButtonState.Open);
                    else
                    {
                        SetButtonState(ShopButtonState.Buy);
                        SetButtonMoney(oriData.price_gold, oriData.price_gem);
                    }
                break;
                
            case BoxType.Gold:
                    if (realData.HasLaterRewardGold)
                         SetButtonState(ShopButtonState.Open);
                    else
                    {
                        SetButtonState(ShopButtonState.Buy);
                        SetButtonMoney(oriData.price_gold, oriData.price_gem);
                    }
                break;

        }
    }

    /// <summary>
    /// A gun counts as equipped if either the pistol slot or the long gun slot holds its ID. This
    /// check does not look at weaponType.
    /// </summary>
    private void UpdateGun()
    {
        GunOriData oriData = GunLoader.GetGunOriData(ID);
        GunRealtimeData realData = GunLoader.GetGunRealtimeData(ID);

        labelName.text = oriData.name;

        spriteItem.spriteName = MyString.UIShopWeaponName[uiIndex];
        spriteItem.MakePixelPerfect();

        MyPlayerRealtimeData myPlayer = MyPlayerLoader.GetMyPlayerRealtimeData();
        if (realData.own)
        {
            // Which slot matched does not matter here. Either match gives the same Equiped layout.
            if (myPlayer.pistol_ID == ID || myPlayer.long_gun_ID == ID)
                SetButtonState(ShopButtonState.Equiped);
            else
                SetButtonState(ShopButtonState.Owned);

            SetButtonMoney(0, 0);
        }
        else
        {
            SetButtonState(ShopButtonState.Buy);
            SetButtonMoney(oriData.price_gold, oriData.price_gem);
        }
    }

    /// <summary>
    /// Works the same way as UpdateGun, but only the knife slot is compared with the ID.
    /// </summary>
    private void UpdateKnife()
    {
        KnifeOriData oriData = KnifeLoader.GetKnifeOriData(ID);
        KnifeRealtimeData realData = KnifeLoader.GetKnifeRealtimeData(ID);

        labelName.text = oriData.name;

        spriteItem.spriteName = MyString.UIShopWeaponName[uiIndex];
        spriteItem.MakePixelPerfect();

        MyPlayerRealtimeData myPlayer = MyPlayerLoader.GetMyPlayerRealtimeData();
        if (realData.own)
        {
            if (myPlayer.knife_ID == ID)
                SetButtonState(ShopButtonState.Equiped);
            else
                SetButtonState(ShopButtonState.Owned);

            SetButtonMoney(0, 0);
        }
        else
        {
            SetButtonState(ShopButtonState.Buy);
            SetButtonMoney(oriData.price_gold, oriData.price_gem);
        }
    }

    /// <summary>
    /// Works the same way as the gun and knife updates, but checks ownership against the horse
    /// slot.
    /// </summary>
    private void UpdateHorse()
    {
        HorseOriData oriData = HorseLoader.GetHorseOriDataID(ID);
        HorseRealtimeData realData = HorseLoader.GetHorseRealtimeData(ID);

        labelName.text = oriData.name;

        spriteItem.spriteName = MyString.HorsesUIName[uiIndex];
        spriteItem.MakePixelPerfect();


        MyPlayerRealtimeData myPlayer = MyPlayerLoader.GetMyPlayerRealtimeData();
        if (realData.own)
        {
            if (myPlayer.horse_ID == ID)
                SetButtonState(ShopButtonState.Equiped);
            else
                SetButtonState(ShopButtonState.Owned);

            SetButtonMoney(0, 0);
        }
        else
        {
            SetButtonState(ShopButtonState.Buy);
            SetButtonMoney(oriData.price_gold, oriData.price_gem);
        }
    }

    /// <summary>
    /// Bullets are never shown as owned, so they always show Buy. The count label puts an x before
    /// the amount sold, so a sell_num of 30 reads "x30".
    /// </summary>
    private void UpdateBullet()
    {
        BulletOriData oriData = BulletLoader.GetBulletOriData(ID);
        
        objectBulletNum.SetActiveRecursively(true);
        // Turned on after UpdateSprite hid it, so only bullet entries show a count.
        lBulletNum.text = "x" + oriData.sell_num.ToString();
        labelName.text = oriData.name;

        spriteItem.spriteName = MyString.BulletsBloodUIName[uiIndex];
        spriteItem.MakePixelPerfect();

        SetButtonState(ShopButtonState.Buy);
        SetButtonMoney(oriData.price_gold, oriData.price_gem);
    }

    /// <summary>
    /// Logs a line on every call.
    /// </summary>
    private void UpdateBlood()
    {
        Debug.Log("+++ UI_Shop_EquipmentItem.UpdateBlood()");

        BloodOriData oriData = BloodLoader.GetBloodOriData(ID);
        
        labelName.text = oriData.name;

        spriteItem.spriteName = MyString.BulletsBloodUIName[uiIndex];
        spriteItem.MakePixelPerfect();

        SetButtonState(ShopButtonState.Buy);
        SetButtonMoney(oriData.price_gold, oriData.price_gem);
        
        // When a price is set, this repeats the text SetButtonMoney just wrote. When both prices
        // are 0, it writes "0", whereas SetButtonMoney alone would leave the old text.
        labelMoney.text = priceCost.ToString();
        // Sets the text of the first UILabel found under the buy button.
        buttonBuy.GetComponentInChildren<UILabel>().text = "BUY";
    }

    /// <summary>
    /// Each case sets all five objects, so the result does not depend on the previous state.
    /// labelFree is not touched here. A state with no case changes only the stored field.
    /// </summary>
    private void SetButtonState(ShopButtonState state)
    {
        buttonState = state;

        switch (buttonState)
        {
            case ShopButtonState.Owned:
                buttonOpen.gameObject.SetActiveRecursively(false);
                buttonBuy.gameObject.SetActiveRecursively(false);
                buttonEquip.gameObject.SetActiveRecursively(true);
                objectMoney.SetActiveRecursively(false);
                objectEquiped.SetActiveRecursively(false);
                break;
            case ShopButtonState.Buy:
                buttonOpen.gameObject.SetActiveRecursively(false);
                buttonBuy.gameObject.SetActiveRecursively(true);
                buttonEquip.gameObject.SetActiveRecursively(false);
                objectMoney.SetActiveRecursively(true);
                objectEquiped.SetActiveRecursively(false);
                break;
            case ShopButtonState.Equiped:
                buttonOpen.gameObject.SetActiveRecursively(false);
                buttonBuy.gameObject.SetActiveRecursively(false);
                buttonEquip.gameObject.SetActiveRecursively(false);
                objectMoney.SetActiveRecursively(false);
                objectEquiped.SetActiveRecursively(true);
                break;
            case ShopButtonState.Open:
                buttonOpen.gameObject.SetActiveRecursively(true);
                buttonBuy.gameObject.SetActiveRecursively(false);
                buttonEquip.gameObject.SetActiveRecursively(false);
                objectMoney.SetActiveRecursively(false);
                objectEquiped.SetActiveRecursively(false);
                break;

        }
    }

    /// <summary>
    /// A gem price takes precedence over a gold price. For example, gold 500 with gem 20 shows the
    /// gem icon and "20" and records Gem and 20. Zero or negative values count as no price.
    /// labelFree is hidden in every branch.
    /// </summary>
    private void SetButtonMoney(int gold, int gem)
    {
        labelFree.gameObject.SetActiveRecursively(false);
        
        if (gem > 0)
        {
            spriteGold.gameObject.SetActiveRecursively(false);
            spriteGem.gameObject.SetActiveRecursively(true);
             
            labelMoney.text = gem.ToString();

            priceType = PriceType.Gem;
            priceCost = gem;
        }
        else if (gold > 0)
        {
            spriteGold.gameObject.SetActiveRecursively(true);
            spriteGem.gameObject.SetActiveRecursively(false);

            labelMoney.text = gold.ToString();

            priceType = PriceType.Gold;
            priceCost = gold;
        }
        else
        {
            priceCost = 0;
            spriteGold.gameObject.SetActiveRecursively(false);
            spriteGem.gameObject.SetActiveRecursively(false);
        }
    }
}
