using UnityEngine;

// Sells all of one kind of gun parts, whisky or animal skins for gold.
public class UI_Map_PackSell : MonoBehaviour
{
    public UILabel labelName, labelPrice;
    public UIButton buttonYes, buttonNo;

    private static readonly int[] Prices = { 200, 200, 200, 200, 100, 150, 200, 250, 400, 500 };
    private UI_Map_BackPackCtrl uiParent;
    private DropGoodsType goodsType;

    void Start()
    {
        UIEventListener.Get(buttonYes.gameObject).onClick = ButtonOnClicked;
        UIEventListener.Get(buttonNo.gameObject).onClick = ButtonOnClicked;
    }

    public static int GetGoodsNum(DropGoodsType type)
    {
        return PlayerPrefs.GetInt("DropGoods_" + type, 0);
    }

    private int GetSellGold()
    {
        return GetGoodsNum(goodsType) * Prices[goodsType - DropGoodsType.GunPart1];
    }

    public void Show(UI_Map_BackPackCtrl parent, DropGoodsType type)
    {
        uiParent = parent;
        goodsType = type;
        gameObject.SetActiveRecursively(true);
        labelName.text = type + " x" + GetGoodsNum(type);
        labelPrice.text = GetSellGold() + " GOLD";
    }

    public void Hide(bool enforce)
    {
        gameObject.SetActiveRecursively(false);
    }

    private void ButtonOnClicked(GameObject button)
    {
        if (button == buttonYes.gameObject)
        {
            AudioController.GetInstance().PlaySound(AudioName.ui_button_normal, 1);
            GameDataSave.AddGold(GetSellGold());
            PlayerPrefs.SetInt("DropGoods_" + goodsType, 0);
            UI_Manage.GetInstance().uiCommon.uiBackMoneyBlood.UpdateMoney();
            uiParent.UpdateState();
        }
        else
        {
            AudioController.GetInstance().PlaySound(AudioName.ui_button_close, 1);
        }
        Hide(true);
    }
}
