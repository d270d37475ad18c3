public class UI_Shop_Pentagon : UI_Shop_Info
{
    public void Show(int id)
    {
        gameObject.SetActiveRecursively(true);
        GunOriData gun = GunLoader.GetGunOriData(id);
        MyPlayerRealtimeData player = MyPlayerLoader.GetMyPlayerRealtimeData();
        SetInfo(gun.name, gun.price_gold, gun.price_gem, GunLoader.GetGunRealtimeData(id).own, player.pistol_ID == id || player.long_gun_ID == id);
    }
}
