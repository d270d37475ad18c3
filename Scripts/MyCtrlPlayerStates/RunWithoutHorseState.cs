/*
 * Runs each frame while the player is on foot, with the mount button checked first and ending the
 * frame's work. Otherwise a held shoot button picks between the gun state and a knife message, and
 * a pending reload request either hands over to the gun state or is dropped.
 */
using UnityEngine;

namespace MyCtrlPlayerStates
{
    // On foot, no weapon out: walk with the joystick; shoot draws the gun, or the knife when no bullets are left.
    internal class RunWithoutHorseState : State<MyCtrlPlayer>
    {
        private static RunWithoutHorseState instance;

        private RunWithoutHorseState() { }

        public static RunWithoutHorseState Instance
        {
            get
            {
                if (instance == null)
                    instance = new RunWithoutHorseState();
                return instance;
            }
        }

        public override void Enter(MyCtrlPlayer player)
        {
            // Puts walking back under joystick control; SetCurrentMoveStates also zeroes the
            // velocity, so no motion from the previous state carries over.
            player.ctrlPlayer.SetCurrentMoveStates(CommonMoveStates.MoveType.RockCtrl, null);
            player.ctrlPlayer.DisableKnife();
        }
        public override void Execute(MyCtrlPlayer player)
        {
            if (InputPool.buttonOnHorse)
            {
                GetOnHorseType getOnHorseType = player.JudgePlayerGetOnHorseType();
                string tips = string.Empty;
                // Mounting goes ahead when the horse is within reach or the player owns one; when
                // the first test passes, CanRideHorse is skipped and tips stays empty.
                if (getOnHorseType != GetOnHorseType.Null || player.CanRideHorse(ref tips))
                {
                    MessageDispatcher.Instance.DispatchMsg(player.ID(), player.ID(), FSMMessageType.GetOnHorse);
                }
                else
                {
                    UI_Manage.GetInstance().uiCommon.uiWordHints.PlayDisappearAni(tips, 4f);
                }
                // Clearing the button keeps the same press from being handled again next frame.
                InputPool.ClearHorseButtons();
                return;
            }
            bool usingGun = MyPlayerLoader.GetMyPlayerRealtimeData().isUsingGun;
            if (InputPool.buttonShootPressing)
            {
                // HasBulletsGunType compares the pack total with the clip, so with an empty clip
                // it is true whenever the pack holds any bullet; without gun mode or bullets,
                // shooting becomes a knife attack.
                if (usingGun && (player.ctrlPlayer.HasBulletsClip() || player.ctrlPlayer.HasBulletsGunType()))
                    player.GetFSM().ChangeState(ShootWithoutHorseState.Instance);
                else
                    MessageDispatcher.Instance.DispatchMsg(player.ID(), player.ID(), FSMMessageType.MyCtrl_KnifeAttack);
            }
            else if (player.m_dMyCtrlPlayerData.ReadyToReloadBullets)
            {
                // A request that cannot be served is cleared so it does not linger into later
                // frames.
                if (usingGun && player.ctrlPlayer.CanReloadBullets())
                    player.GetFSM().ChangeState(ShootWithoutHorseState.Instance);
                else
                    player.m_dMyCtrlPlayerData.ReadyToReloadBullets = false;
            }
        }

        public override void Exit(MyCtrlPlayer player)
        {
            ;
        }
        public override bool OnMessage(MyCtrlPlayer player, Telegram telegram)
        {
            switch (telegram.msg)
            {
                // Holsters the gun, and DisableKnife then shows or hides it by the new gun-mode
                // choice.
                case FSMMessageType.MyCtrl_ChangedWeapon:
                    player.ctrlPlayer.MountGunToFoot();
                    player.ctrlPlayer.DisableKnife();
                    return true;
                default:
                    return false;
            }
        }
    }
}
