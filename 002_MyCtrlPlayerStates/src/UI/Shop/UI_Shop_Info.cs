using UnityEngine;

// Common part of the shop's info panels: name, price and state labels.
public class UI_Shop_Info : MonoBehaviour
{
    public UILabel labelName, labelPrice, labelState;

    protected void SetInfo(string itemName, int gold, int gem, bool own, bool equiped)
    {
        labelName.text = itemName;
        labelPrice.text = gem > 0 ? gem + " GEM" : gold + " GOLD";
        labelState.text = equiped ? "EQUIPPED" : (own ? "OWNED" : "NOT OWNED");
    }

    public void Hide()
    {
        gameObject.SetActiveRecursively(false);
    }
}
