/*
 * Show fills the icon, name and count passed in by a backpack item and activates the panel. The
 * close button plays a sound and deactivates the panel.
 */
using UnityEngine;

// The backpack item's enlarged view.
public class UI_Map_PackExpand : MonoBehaviour
{
    public UISprite spriteIcon;
    public UILabel labelName, labelNum;
    public UIButton buttonClose;

    void Start()
    {
        UIEventListener.Get(buttonClose.gameObject).onClick = ButtonOnClicked;
    }

    public void Show(DropGoodsType type, string num)
    {
        gameObject.SetActiveRecursively(true);
        // Uses the same "Icon_" plus enum name scheme as the backpack item, so both show the same
        // sprite.
        spriteIcon.spriteName = "Icon_" + type;
        labelName.text = type.ToString();
        labelNum.text = num;
    }

    public void Hide(bool enforce)
    {
        gameObject.SetActiveRecursively(false);
    }

    private void ButtonOnClicked(GameObject button)
    {
        AudioController.GetInstance().PlaySound(AudioName.ui_button_close, 1);
        Hide(true);
    }
}
