/*
 * Runs a step machine, kept in currentShootWithHorseState, for drawing, aiming, shooting,
 * reloading and holstering the gun while mounted. Each Execute call advances at most one step, and
 * most steps wait by polling CtrlPlayer's animation checks, which compare time played against a
 * fraction of a fixed clip length and also report done once another clip has replaced the one
 * asked about. Aim, Reload and PullIn are the shared transitions, and holstering ends by messaging
 * the player to return to plain riding.
 */
using UnityEngine;

namespace MyCtrlPlayerStates
{
    // On the horse with the gun out: aim, shoot, reload; the horse keeps running with the joystick.
    internal class ShootWithHorseState : State<MyCtrlPlayer>
    {
        private static ShootWithHorseState instance;

        private ShootWithHorseState() { }

        public static ShootWithHorseState Instance
        {
            get
            {
                if (instance == null)
                    instance = new ShootWithHorseState();
                return instance;
            }
        }

        public override void Enter(MyCtrlPlayer player)
        {
            // Every entry starts again from drawing the gun, whatever step the last visit stopped
            // at; the shot cooldown is reset with a zero period.
            player.m_dMyCtrlPlayerData.currentShootWithHorseState = ShootWithHorseStates.Null;
            player.m_dMyCtrlPlayerData.m_tTimeShootRegulator.ResetPeriodTime(0);
            GameCtrl.GetInstance().SetIsHoldingGun(true);
        }
        public override void Execute(MyCtrlPlayer player)
        {
            // The mount button dismounts even mid-shot; Exit then clears the shooting and holding
            // flags.
            if (InputPool.buttonOnHorse)
            {
                MessageDispatcher.Instance.DispatchMsg(player.ID(), player.ID(), FSMMessageType.GetOffHorse);
                InputPool.ClearHorseButtons();
                return;
            }
            MyCtrlPlayerData data = player.m_dMyCtrlPlayerData;
            switch (data.currentShootWithHorseState)
            {
                case ShootWithHorseStates.Null:
                    player.ctrlPlayer.EnableGun();
                    player.ctrlPlayer.MountGunToHands();
                    player.ctrlPlayer.PlayTakingGun_Player();
                    data.currentShootWithHorseState = ShootWithHorseStates.IsTakingGuns;
                    break;
                case ShootWithHorseStates.IsTakingGuns:
                    // 0.6 of the 0.6 s draw clip, about 0.36 s.
                    if (player.ctrlPlayer.IsTakingGunFinished_Player(0.6f))
                        Aim(player);
                    break;
                case ShootWithHorseStates.GunOnHandsAimed:
                    // Branch order matters: an empty clip is handled first, and a held shoot
                    // button comes before the idle timeout, so the gun is never put away while the
                    // button is held.
                    player.UpdateAimTarget();
                    player.ctrlPlayer.RotateToCameraDir();
                    // After the last shot Aim brings the step back here, so the next frame starts
                    // a reload if the pack still has bullets outside the clip, or holsters
                    // otherwise.
                    if (!player.ctrlPlayer.HasBulletsClip())
                    {
                        if (player.ctrlPlayer.HasBulletsGunType())
                            Reload(player);
                        else
                            PullIn(player);
                    }
                    else if (InputPool.buttonShootPressing)
                    {
                        // The cooldown is set in AfterShoot from GetShootWaitTime, e.g. 0.2 s for
                        // RightGun; until it ends a held button just waits.
                        if (data.m_tTimeShootRegulator.IsTimeEnd())
                        {
                            GameCtrl.GetInstance().SetIsShooting(true);
                            player.ctrlPlayer.PlayShootingAni_Player();
                            data.currentShootWithHorseState = ShootWithHorseStates.BeforeShoot1;
                        }
                    }
                    else if (data.ReadyToReloadBullets && player.ctrlPlayer.CanReloadBullets())
                        Reload(player);
                    else if (data.m_tTimeRegulator.IsTimeEnd())
                        PullIn(player);
                    break;
                case ShootWithHorseStates.GunBulletReload:
                    // 0.8 of the 1.2 s reload clip, 0.96 s; only then is the clip refilled and a
                    // pending reload request cleared.
                    if (player.ctrlPlayer.IsReloadBulletFinish_Player(0.8f))
                    {
                        data.ReadyToReloadBullets = false;
                        player.ctrlPlayer.ReloadBullets();
                        Aim(player);
                    }
                    break;
                case ShootWithHorseStates.BeforeShoot1:
                    // Shot one lands 0.3 into the 0.5 s shooting clip, 0.15 s; the hit goes to the
                    // current aim target and one bullet leaves both clip and pack.
                    if (player.ctrlPlayer.IsAniReachShoot1_Player())
                    {
                        player.MyGunShootHit(player.ctrlPlayer.GetPosition(), false);
                        player.ctrlPlayer.SubBullets();
                        // Only DoubleGun fires a second time per trigger, and only while the clip
                        // still holds a bullet, at 0.6 of the clip, 0.3 s.
                        if (player.ctrlPlayer.GetCurrentGunType() == GunType.DoubleGun && player.ctrlPlayer.HasBulletsClip())
                            data.currentShootWithHorseState = ShootWithHorseStates.BeforeShoot2;
                        else
                            data.currentShootWithHorseState = ShootWithHorseStates.AfterShoot;
                    }
                    break;
                case ShootWithHorseStates.BeforeShoot2:
                    if (player.ctrlPlayer.IsAniReachShoot2_Player())
                    {
                        player.MyGunShootHit(player.ctrlPlayer.GetPosition(), true);
                        player.ctrlPlayer.SubBullets();
                        data.currentShootWithHorseState = ShootWithHorseStates.AfterShoot;
                    }
                    break;
                case ShootWithHorseStates.AfterShoot:
                    // At 0.9 of the clip, 0.45 s, the cooldown starts and aiming resumes, which
                    // also restarts the idle timeout.
                    if (player.ctrlPlayer.IsShootAniFinish_Player(0.9f))
                    {
                        GameCtrl.GetInstance().SetIsShooting(false);
                        data.m_tTimeShootRegulator.ResetPeriodTime(player.GetShootWaitTime());
                        Aim(player);
                    }
                    break;
                case ShootWithHorseStates.IsPullInGuns:
                    // 0.9 of the 0.6 s pull-in clip, 0.54 s; the gun goes back to its rest
                    // position before the state change is requested.
                    if (player.ctrlPlayer.IsPullInGunFinishedFromIdle(0.9f))
                    {
                        player.ctrlPlayer.MountGunToFoot();
                        MessageDispatcher.Instance.DispatchMsg(player.ID(), player.ID(), FSMMessageType.MyCtrl_RunWithHorse);
                    }
                    break;
            }
        }

        /// <summary>
        /// Returns to the aim step: the look flag is set, the idle timeout restarts with
        /// ParamData.PullInGunFromAim, and the aim-target refresh timer gets a zero period.
        /// </summary>
        private void Aim(MyCtrlPlayer player)
        {
            player.ctrlPlayer.PlayGunHoldingAim_Player();
            player.ctrlPlayer.EnableLook(LookType.gun_look, 0.1f);
            player.m_dMyCtrlPlayerData.m_tTimeRegulator.ResetPeriodTime(ParamData.PullInGunFromAim);
            player.m_dMyCtrlPlayerData.m_tTimeUpdateAimTarget.ResetPeriodTime(0);
            player.m_dMyCtrlPlayerData.currentShootWithHorseState = ShootWithHorseStates.GunOnHandsAimed;
        }

        private void Reload(MyCtrlPlayer player)
        {
            player.ctrlPlayer.PlayReloadBullet_Player();
            player.m_dMyCtrlPlayerData.currentShootWithHorseState = ShootWithHorseStates.GunBulletReload;
        }

        private void PullIn(MyCtrlPlayer player)
        {
            player.SetAimState(MyCtrlPlayer.AimTargetState.Nobody);
            player.ctrlPlayer.DisableLook(LookType.gun_look, 0.5f);
            player.ctrlPlayer.PlayPullInGunsFromIdle();
            player.m_dMyCtrlPlayerData.currentShootWithHorseState = ShootWithHorseStates.IsPullInGuns;
        }

        /// <summary>
        /// Resets the shared flags and the look whatever step is left from, so leaving mid-shot or
        /// mid-aim leaves none of them set.
        /// </summary>
        public override void Exit(MyCtrlPlayer player)
        {
            GameCtrl.GetInstance().SetIsShooting(false);
            GameCtrl.GetInstance().SetIsHoldingGun(false);
            player.SetAimState(MyCtrlPlayer.AimTargetState.Nobody);
            player.ctrlPlayer.DisableLook(LookType.gun_look, 0.5f);
        }
        public override bool OnMessage(MyCtrlPlayer player, Telegram telegram)
        {
            switch (telegram.msg)
            {
                // A weapon change while mounted holsters the gun at once, with no pull-in clip,
                // and returns to plain riding.
                case FSMMessageType.MyCtrl_ChangedWeapon:
                    player.ctrlPlayer.MountGunToFoot();
                    MessageDispatcher.Instance.DispatchMsg(player.ID(), player.ID(), FSMMessageType.MyCtrl_RunWithHorse);
                    return true;
                default:
                    return false;
            }
        }
    }
}
