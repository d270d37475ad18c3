using UnityEngine;

// Common part of the shop's info panels: name, price and state labels.
public class UI_Shop_Info : MonoBehaviour
{
    public UILabel labelName, labelPrice, labelState;

    protected void SetInfo(string itemName, int gold, int gem)
    {
        labelName.text = itemName;
        // A positive gem price is shown instead of gold; zero or less falls back to gold.
        labelPrice.text = gem > 0 ? gem + " GEM" : gold + " GOLD";
    }

    public void Hide()
    {
        gameObject.SetActiveRecursively(false);
    }
}
