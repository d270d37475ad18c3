/*
 * Shows one cell of the map backpack with a drop good's icon, name and count. Only the two blood
 * vials get a Use button. Show binds the cell to its UI_Map_BackPackCtrl and to a type. Using a
 * vial goes through UI_PlayingUI_BloodAdd and then asks the parent to refresh. Any other click
 * opens the parent's enlarged view with the count text as it is shown.
 */
using UnityEngine;

public class UI_Map_BackPackItem : MonoBehaviour
{
    public UIButton buttonItem;
    public UISprite spriteIcon;
    public UILabel labelName, labelNum;
    public GameObject objectButtonUse;

    private UI_Map_BackPackCtrl uiParent;
    private DropGoodsType goodsType;

    void Start()
    {
        // Both buttons share one handler, which tells them apart by the clicked GameObject.
        UIEventListener.Get(buttonItem.gameObject).onClick = ButtonOnClicked;
        UIEventListener.Get(objectButtonUse).onClick = ButtonOnClicked;
    }

    public void Show(UI_Map_BackPackCtrl parent, DropGoodsType type)
    {
        uiParent = parent;
        goodsType = type;
        // Sprite names follow the enum name: BloodVial becomes "Icon_BloodVial".
        spriteIcon.spriteName = "Icon_" + type;
        labelName.text = type.ToString();
        labelNum.text = GetNumText();
        objectButtonUse.SetActiveRecursively(type == DropGoodsType.BloodVial || type == DropGoodsType.BigBloodVial);
    }

    private string GetNumText()
    {
        switch (goodsType)
        {
            case DropGoodsType.BloodVial:
                return GameDataSave.MinBloodCurNum + "/" + GameDataSave.MinBloodMaxNum;
            case DropGoodsType.BigBloodVial:
                return GameDataSave.MaxBloodCurNum + "/" + GameDataSave.MaxBloodMaxNum;
            case DropGoodsType.PistolAmmo:
                return GameDataSave.PistolBullet + "/" + GameDataSave.PistolBulletMax;
            case DropGoodsType.ShotgunAmmo:
                return GameDataSave.ShotgunBullet + "/" + GameDataSave.ShotgunBulletMax;
            case DropGoodsType.RifleAmmo:
                return GameDataSave.RilfeBullet + "/" + GameDataSave.RilfeBulletMax;
            default:
                // Goods without a current/max pair are counted in PlayerPrefs under "DropGoods_"
                // plus the enum name. The default is 0, so an unrecorded type shows "x0".
                return "x" + PlayerPrefs.GetInt("DropGoods_" + goodsType, 0);
        }
    }

    private void ButtonOnClicked(GameObject button)
    {
        AudioController.GetInstance().PlaySound(AudioName.ui_button_normal, 1);
        if (button == objectButtonUse)
        {
            if (goodsType == DropGoodsType.BloodVial)
            {
                UI_PlayingUI_BloodAdd.instance.AddBlood();
            }
            else
            {
                UI_PlayingUI_BloodAdd.instance.AddBloodBig();
            }
            uiParent.UpdateState();
        }
        else
        {
            uiParent.uiPackExpand.Show(goodsType, labelNum.text);
        }
    }
}
