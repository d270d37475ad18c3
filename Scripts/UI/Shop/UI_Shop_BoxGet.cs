// Collects a chest reward kept for later (the item shows "Open").
public class UI_Shop_BoxGet : UI_Shop_BoxOpen
{
    /// <summary>
    /// Clears the later-reward flag for this chest's kind before base.Show grants the gold, so a
    /// kept reward is collected once. Kinds outside the four listed clear nothing.
    /// </summary>
    public override void Show(int id)
    {
        BoxRealtimeData data = BoxLoader.GetBoxRealtimeData();
        switch (BoxLoader.GetBoxOriData(id).boxType)
        {
            case BoxType.Wooden:
                data.HasLaterRewardWooden = false;
                break;
            case BoxType.Bronze:
                data.HasLaterRewardBronze = false;
                break;
            case BoxType.Silver:
                data.HasLaterRewardSilver = false;
                break;
            case BoxType.Gold:
                data.HasLaterRewardGold = false;
                break;
        }
        // Grants and shows the reward.
        base.Show(id);
    }
}
