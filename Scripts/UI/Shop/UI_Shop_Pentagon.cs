/// <summary>
/// Gun panel: shows the gun's name and price, in gems when above zero.
/// </summary>
public class UI_Shop_Pentagon : UI_Shop_Info
{
    public void Show(int id)
    {
        gameObject.SetActiveRecursively(true);
        GunOriData gun = GunLoader.GetGunOriData(id);
        SetInfo(gun.name, gun.price_gold, gun.price_gem);
    }
}
