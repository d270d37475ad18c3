/// <summary>
/// Supply panel for bullets and blood vials: shows the name, the price and how many the player
/// holds out of the cap, as cur/max.
/// </summary>
public class UI_Shop_Supply : UI_Shop_Info
{
    public void Show(SupplyType type, int id)
    {
        gameObject.SetActiveRecursively(true);
        UpdateState(type, id);
    }

    public void UpdateState(SupplyType type, int id)
    {
        int cur, max;
        if (type == SupplyType.Bullet)
        {
            BulletOriData bullet = BulletLoader.GetBulletOriData(id);
            labelName.text = bullet.name;
            // For example, price_gold 100 and sell_num 30 show "100 GOLD x30".
            labelPrice.text = bullet.price_gold + " GOLD x" + bullet.sell_num;
            cur = GetBulletNum(bullet.bullet_type, out max);
        }
        else
        {
            BloodOriData blood = BloodLoader.GetBloodOriData(id);
            labelName.text = blood.name;
            labelPrice.text = blood.price_gold + " GOLD";
            // Id 0 reads the small vial counters; any other id reads the big vial counters.
            cur = id == 0 ? GameDataSave.MinBloodCurNum : GameDataSave.MaxBloodCurNum;
            max = id == 0 ? GameDataSave.MinBloodMaxNum : GameDataSave.MaxBloodMaxNum;
        }
        labelState.text = cur + "/" + max;
    }

    /// <summary>
    /// Pistol and shotgun bullet types read their own counters, and any other type reads the rifle
    /// counters. It returns the count and gives the cap through max.
    /// </summary>
    public static int GetBulletNum(int bulletType, out int max)
    {
        switch (bulletType)
        {
            case (int)BulletType.Pistol_Pal:
                max = GameDataSave.PistolBulletMax;
                return GameDataSave.PistolBullet;
            case (int)BulletType.Shotgun_Bul:
                max = GameDataSave.ShotgunBulletMax;
                return GameDataSave.ShotgunBullet;
            default:
                max = GameDataSave.RilfeBulletMax;
                return GameDataSave.RilfeBullet;
        }
    }
}
