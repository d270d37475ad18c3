/// <summary>
/// Horse panel: shows the horse's name and price through SetInfo, in gems when above zero,
/// otherwise gold.
/// </summary>
public class UI_Shop_HorseInfo : UI_Shop_Info
{
    public void Show(int id)
    {
        gameObject.SetActiveRecursively(true);
        UpdateState(id);
    }

    public void UpdateState(int id)
    {
        HorseOriData horse = HorseLoader.GetHorseOriDataID(id);
        SetInfo(horse.name, horse.price_gold, horse.price_gem);
    }
}
