/// <summary>
/// Knife panel: shows name and price through SetInfo, in gems when above zero.
/// </summary>
public class UI_Shop_KnifeInfo : UI_Shop_Info
{
    public void Show(int id)
    {
        gameObject.SetActiveRecursively(true);
        KnifeOriData knife = KnifeLoader.GetKnifeOriData(id);
        SetInfo(knife.name, knife.price_gold, knife.price_gem);
    }
}
