/*
 * Spends a saved vial to refill the player's blood. The small vial adds 30% of max blood and the
 * big one fills it. No vial is spent while blood is already full. Both buttons share one click
 * handler, which tells them apart by the sender.
 */
using UnityEngine;

// The HUD's blood vials: drinking one heals the player.
public class UI_PlayingUI_BloodAdd : MonoBehaviour
{
    public static UI_PlayingUI_BloodAdd instance;
    public UIButton buttonBlood, buttonBigBlood;

    private const float SmallHeal = 0.3f;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        UIEventListener.Get(buttonBlood.gameObject).onClick = ButtonOnClicked;
        UIEventListener.Get(buttonBigBlood.gameObject).onClick = ButtonOnClicked;
    }

    public void AddBlood()
    {
        if (GameDataSave.MinBloodCurNum > 0 && IsHurt())
        {
            GameDataSave.MinBloodCurNum--;
            Heal(SmallHeal);
        }
    }

    public void AddBloodBig()
    {
        if (GameDataSave.MaxBloodCurNum > 0 && IsHurt())
        {
            GameDataSave.MaxBloodCurNum--;
            Heal(1f);
        }
    }

    private bool IsHurt()
    {
        MyPlayerRealtimeData player = MyPlayerLoader.GetMyPlayerRealtimeData();
        return player.current_blood < player.max_blood;
    }

    private void Heal(float part)
    {
        MyPlayerRealtimeData player = MyPlayerLoader.GetMyPlayerRealtimeData();
        // Adds the truncated share of max blood and caps the result at max. For example, with max
        // 200, current 150 and the small vial: 150 + 60 = 210, capped to 200. The blood hints are
        // rechecked afterwards.
        player.current_blood = Mathf.Min(player.max_blood, player.current_blood + (int)(player.max_blood * part));
        UI_Manage.GetInstance().uiPlayingUICreator.CheckBloodHints();
    }

    private void ButtonOnClicked(GameObject button)
    {
        AudioController.GetInstance().PlaySound(AudioName.ui_button_normal, 1);
        if (button == buttonBlood.gameObject)
        {
            AddBlood();
        }
        else
        {
            AddBloodBig();
        }
    }
}
