/// <summary>
/// Chest info panel: shows a chest's name and price (gems when it costs any, otherwise gold) and
/// remembers which chest is shown.
/// </summary>
public class UI_Shop_BoxInfo : UI_Shop_Info
{
    public static UI_Shop_BoxInfo instance;
    private int curID;

    void Awake()
    {
        instance = this;
    }

    public void Show(int id)
    {
        gameObject.SetActiveRecursively(true);
        UpdateState(id);
    }

    public void UpdateState(int id)
    {
        curID = id;
        BoxOriData box = BoxLoader.GetBoxOriData(id);
        labelName.text = box.name;
        labelPrice.text = box.price_gem > 0 ? box.price_gem + " GEM" : box.price_gold + " GOLD";
    }

    // A watched video opens the shown chest for free.
    public void VideoCallBack(int id)
    {
        // Ignores id and opens the chest last passed to UpdateState.
        MonoInstance<UI_Shop>.instance.uiBoxOpen.Show(curID);
    }
}
