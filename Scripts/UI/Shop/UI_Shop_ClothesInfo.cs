/// <summary>
/// Outfit panel: lists the head, body and pants names joined by slashes and shows their hp summed
/// as defence. For example, 10, 20 and 5 hp give DEFENCE 35.
/// </summary>
public class UI_Shop_ClothesInfo : UI_Shop_Info
{
    public void Show(int headID, int bodyID, int pantID)
    {
        gameObject.SetActiveRecursively(true);
        UpdateState(headID, bodyID, pantID);
    }

    public void UpdateState(int headID, int bodyID, int pantID)
    {
        ClothesOriData head = ClothesLoader.GetClothesOriDataID(headID);
        ClothesOriData body = ClothesLoader.GetClothesOriDataID(bodyID);
        ClothesOriData pant = ClothesLoader.GetClothesOriDataID(pantID);
        labelName.text = head.name + " / " + body.name + " / " + pant.name;
        labelState.text = "DEFENCE " + (head.hp + body.hp + pant.hp);
    }
}
