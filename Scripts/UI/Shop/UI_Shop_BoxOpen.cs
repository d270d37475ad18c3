/*
 * Chest-open panel: Show grants the chest's reward through GiveReward and prints it. Close hides
 * the panel and has the shop refresh its equipment list states.
 */
using UnityEngine;

public class UI_Shop_BoxOpen : UI_Shop_Info
{
    public UIButton buttonClose;
    /// <summary>
    /// Indexed by the BoxType's integer value, so only values 0 to 3 are valid.
    /// </summary>
    private static readonly int[] RewardGold = { 300, 800, 2000, 5000 };

    void Start()
    {
        UIEventListener.Get(buttonClose.gameObject).onClick = ButtonOnClicked;
    }

    public virtual void Show(int id)
    {
        gameObject.SetActiveRecursively(true);
        BoxOriData box = BoxLoader.GetBoxOriData(id);
        labelName.text = box.name;
        labelState.text = GiveReward(box.boxType);
    }

    // Gold by chest kind; silver and gold chests add a big blood vial while there is room.
    private string GiveReward(BoxType type)
    {
        int gold = RewardGold[(int)type];
        GameDataSave.AddGold(gold);
        string reward = gold + " GOLD";
        // For example, a silver chest opened with 2 of 3 big vials gives gold and a third vial; at
        // 3 of 3 it gives gold only.
        if (type >= BoxType.Silver && GameDataSave.MaxBloodCurNum < GameDataSave.MaxBloodMaxNum)
        {
            GameDataSave.MaxBloodCurNum++;
            reward += " + BIG BLOOD VIAL";
            UI_Manage.GetInstance().uiPlayingUICreator.CheckBloodHints();
        }
        UI_Manage.GetInstance().uiCommon.uiBackMoneyBlood.UpdateMoney();
        return reward;
    }

    private void ButtonOnClicked(GameObject button)
    {
        AudioController.GetInstance().PlaySound(AudioName.ui_button_close, 1);
        Hide();
        MonoInstance<UI_Shop>.instance.uiEquipmentList.UpdateItemState();
    }
}
