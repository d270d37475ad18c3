/*
 * Runs the on-foot gun, knife, horse-mounting, dismounting and mounted-riding behaviour of the
 * locally controlled player, each as a singleton state of a generic state machine over
 * MyCtrlPlayer. Each state keeps its progress in an enum field of player.m_dMyCtrlPlayerData,
 * resets it in Enter and advances it by at most one step per Execute call, while m_tTimeRegulator
 * is shared by several states as a timeout. None of these states switches state directly; each
 * asks for the next one by dispatching an FSMMessageType message from the player to itself. The
 * gun state hands over to the knife state when shooting with no bullets left, both fall back to
 * running on foot, and the horse states chain mounting, riding and dismounting in the same
 * message-driven way.
 */
using UnityEngine;
using MyCtrlPlayerStates;

namespace MyCtrlPlayerStates
{
    /// <summary>
    /// Gun handling on foot: drawing the gun, idling with it, aiming, firing one or two shots per
    /// trigger cycle, reloading and holstering, driven by currentShootWithoutHorseState.
    /// </summary>
    internal class ShootWithoutHorseState : State<MyCtrlPlayer>
    {
        /// <summary>
        /// Lazily created single instance; the class has no other fields, so all per-player
        /// progress lives in the player's data object and one instance can serve any player.
        /// </summary>
        private static ShootWithoutHorseState instance;

        /// <summary>
        /// Private so that Instance is the only way to obtain the state object.
        /// </summary>
        private ShootWithoutHorseState() { }

        public static ShootWithoutHorseState Instance
        {
            get
            {
                if (instance == null)
                    instance = new ShootWithoutHorseState();
                return instance;
            }
        }

        /// <summary>
        /// Switches movement to RockCtrl, restarts the gun sub-state at Null and tells GameCtrl a
        /// gun is held; Exit clears that flag again.
        /// </summary>
        public override void Enter(MyCtrlPlayer player)
        {
            player.ctrlPlayer.SetCurrentMoveStates(CommonMoveStates.MoveType.RockCtrl, null);
            player.m_dMyCtrlPlayerData.currentShootWithoutHorseState = ShootWithoutHorseStates.Null;
            player.m_dMyCtrlPlayerData.m_tTimeRegulator.ResetPeriodTime(0);
            // Replaces any shot wait left over from an earlier visit with a zero-length period, so
            // the first shot here is not held back by it.
            player.m_dMyCtrlPlayerData.m_tTimeShootRegulator.ResetPeriodTime(0);
            GameCtrl.GetInstance().SetIsHoldingGun(true);
        }
        /// <summary>
        /// Runs once per update; the mount-horse button is checked before anything else and ends
        /// the call, so no gun step happens on a frame where the player tries to mount.
        /// </summary>
        public override void Execute(MyCtrlPlayer player)
        {
            if (InputPool.buttonOnHorse)
            {
                // Mounting is allowed either when a mount type is detected or when CanRideHorse
                // agrees; because of the short-circuit, CanRideHorse is only called (and only
                // fills tips) when no mount type is found.
                GetOnHorseType getOnHorseType = player.JudgePlayerGetOnHorseType();
                string tips = string.Empty;
                if (getOnHorseType != GetOnHorseType.Null || player.CanRideHorse(ref tips))
                {
                    MessageDispatcher.Instance.DispatchMsg(player.ID(), player.ID(), FSMMessageType.GetOnHorse);
                }
                else
                {
                    // Shows the refusal reason that CanRideHorse wrote into tips.
                    UI_Manage.GetInstance().uiCommon.uiWordHints.PlayDisappearAni(tips, 4f);
                }
                // The horse button is cleared whether or not mounting was allowed, so one press is
                // handled only once.
                InputPool.ClearHorseButtons();
                return;
            }
            // The idle-holding flag is cleared at the start of every call and set again only in
            // GunOnHandsIdle, so it is true only on frames spent in that sub-state.
            player.ctrlPlayer.IsHoldingGunIdle(false);
            switch (player.m_dMyCtrlPlayerData.currentShootWithoutHorseState)
            {
                case ShootWithoutHorseStates.Null:
                case ShootWithoutHorseStates.NoGunOnHands:
                    // A gun already in hand skips the draw animation and goes straight to waiting
                    // for the draw to finish.
                    if (player.ctrlPlayer.IsHoldingGun()) // 枪已经在手里
                    {
                        player.m_dMyCtrlPlayerData.currentShootWithoutHorseState = ShootWithoutHorseStates.IsTakingGuns_AfterMount;
                    }
                    else if (InputPool.buttonShootPressing || player.m_dMyCtrlPlayerData.ReadyToReloadBullets) // 枪不在手里
                    {
                        // Drawing starts only when the player presses shoot or a reload is
                        // pending; the gun is first attached at the foot, then moved to the hands
                        // in IsTakingGuns_BeforeMount once the animation allows it.
                        player.ctrlPlayer.MountGunToFoot();
                        player.ctrlPlayer.EnableGun();
                        player.ctrlPlayer.PlayTakingGun_Player();
                        player.m_dMyCtrlPlayerData.currentShootWithoutHorseState = ShootWithoutHorseStates.IsTakingGuns_BeforeMount;
                    }
                    else
                    {
                        // Nothing asks for the gun, so the player goes back to running on foot
                        // without drawing.
                        MessageDispatcher.Instance.DispatchMsg(player.ID(), player.ID(), FSMMessageType.MyCtrl_RunWithoutHorse);
                    }
                    break;
                case ShootWithoutHorseStates.IsTakingGuns_BeforeMount:
                    // Waits, possibly over many frames, until the draw animation reaches the point
                    // where the gun may be moved into the hands.
                    if (player.ctrlPlayer.CanMountGunsOut_Player())
                    {
                        player.ctrlPlayer.MountGunToHands();
                        player.m_dMyCtrlPlayerData.currentShootWithoutHorseState = ShootWithoutHorseStates.IsTakingGuns_AfterMount;
                    }
                    break;
                case ShootWithoutHorseStates.IsTakingGuns_AfterMount:
                    // Waits for the draw animation to pass 0.6f, then starts the holster timeout
                    // and the aim-target refresh timer before entering idle.
                    if (player.ctrlPlayer.IsTakingGunFinished_Player(0.6f))
                    {
                        // Only the two long-gun types get an extra idle animation here; other gun
                        // types keep the current animation.
                        switch (player.ctrlPlayer.GetCurrentGunType())
                        {
                            case GunType.LongGunShotgun:
                            case GunType.LongGunRilfe:
                                player.ctrlPlayer.animationCtrl.PlayAnimation(1, 0.2f, AnimationType.rifeIdle_01, 0, true);
                                break;
                        }
                        player.m_dMyCtrlPlayerData.m_tTimeRegulator.ResetPeriodTime(ParamData.PullInGunFromIdle);
                        player.m_dMyCtrlPlayerData.m_tTimeUpdateAimTarget.ResetPeriodTime(ParamData.AimTargetUpdateTime);
                        player.m_dMyCtrlPlayerData.currentShootWithoutHorseState = ShootWithoutHorseStates.GunOnHandsIdle;
                    }
                    break;
                // Chooses one action per frame in a fixed priority: the holster timeout is checked
                // first, and any bullet or shoot decision below overwrites it.
                case ShootWithoutHorseStates.GunOnHandsIdle:
                    player.ctrlPlayer.IsHoldingGunIdle(true);
                    player.UpdateAimTarget();
                    bool bullets_clip = player.ctrlPlayer.HasBulletsClip();
                    bool bullets_gunType = player.ctrlPlayer.HasBulletsGunType();
                    StateForIdle state_for_idle = StateForIdle.Nothing;
                    // Example: the timeout has ended but the clip still has bullets and shoot is
                    // pressed, so PullingGun is replaced by AttackWithGun; with an empty clip, no
                    // spare bullets and no input, PullingGun stays.
                    if (player.m_dMyCtrlPlayerData.m_tTimeRegulator.IsTimeEnd()) // 不等了，进入收枪状态
                        state_for_idle = StateForIdle.PullingGun;
                    
                    // A reload from idle happens either on request (ReadyToReloadBullets) while
                    // the clip still has bullets and CanReloadBullets agrees, or automatically
                    // when the clip is empty but bullets of this gun type remain.
                    if (bullets_clip)
                    {
                        if (InputPool.buttonShootPressing) // 射击
                            state_for_idle = StateForIdle.AttackWithGun;
                        else if (player.m_dMyCtrlPlayerData.ReadyToReloadBullets && player.ctrlPlayer.CanReloadBullets()) // 射完子弹后再上膛
                            state_for_idle = StateForIdle.ReloadBullets;
                        else // 无行为
                        {
                        }
                    }
                    else if (bullets_gunType) // 子弹不够，当前子弹弹夹没有子弹，但子弹总数还有子弹, 换子弹
                        state_for_idle = StateForIdle.ReloadBullets;
                    else if (InputPool.buttonShootPressing) // 刀砍
                        state_for_idle = StateForIdle.ChangeToKnifeAttack;
                    
                    switch (state_for_idle)
                    {
                        // Entering aim does not fire yet; the shot is fired from GunOnHandsAimed
                        // on a later frame if shoot is still pressed and the shot wait has ended.
                        case StateForIdle.AttackWithGun:
                            player.ctrlPlayer.SetRotationCameraDir();
                            player.ctrlPlayer.PlayGunHoldingAim_Player();
                            // Aiming uses its own timeout, PullInGunFromAim, before the gun is
                            // lowered back to idle.
                            player.m_dMyCtrlPlayerData.m_tTimeRegulator.ResetPeriodTime(ParamData.PullInGunFromAim);
                            player.m_dMyCtrlPlayerData.currentShootWithoutHorseState = ShootWithoutHorseStates.GunOnHandsAimed;
                            player.ctrlPlayer.EnableLook(LookType.gun_look, 0.1f);
                            player.ctrlPlayer.IsHoldingGunIdle(false); 
                            break;
                        case StateForIdle.ChangeToKnifeAttack:
                            MessageDispatcher.Instance.DispatchMsg(player.ID(), player.ID(), FSMMessageType.MyCtrl_KnifeAttack); 
                            break;
                        case StateForIdle.Nothing: 
                            break;
                        case StateForIdle.ReloadBullets:
                            player.ctrlPlayer.DisableLook(LookType.gun_look, 0.3f);
                            // The gun is moved into the hands again before the reload animation
                            // starts.
                            player.ctrlPlayer.MountGunToHands();
                            player.ctrlPlayer.PlayReloadBullet_Player();
                            // The same regulator is restarted with the gun's reload time while
                            // reloading.
                            player.m_dMyCtrlPlayerData.m_tTimeRegulator.ResetPeriodTime(player.GetReloadTime());
                            player.m_dMyCtrlPlayerData.currentShootWithoutHorseState = ShootWithoutHorseStates.GunBulletReload;
                            player.ctrlPlayer.IsHoldingGunIdle(false); 
                            break;
                        case StateForIdle.PullingGun: 
                            // Holstering clears the aim target and then runs the two-step pull-in:
                            // wait for the mount point, move the gun to the foot, wait for the
                            // animation to end.
                            player.SetAimState(MyCtrlPlayer.AimTargetState.Nobody);
                            player.ctrlPlayer.PlayPullInGunsFromIdle();
                            player.m_dMyCtrlPlayerData.currentShootWithoutHorseState = ShootWithoutHorseStates.IsPullInGuns_BeforeMount;
                            player.ctrlPlayer.IsHoldingGunIdle(false); 
                            break;
                    }
                    break;
                // Stationary players turn with the camera; moving players use JudgeRunBackFront
                // instead.
                case ShootWithoutHorseStates.GunOnHandsAimed:
                    player.UpdateAimTarget();
                    if (!player.ctrlPlayer.IsMoving())
                    {
                        player.ctrlPlayer.RotateToCameraDir();
                    }
                    else
                    {
                        player.ctrlPlayer.JudgeRunBackFront();
                    }
                    // These variables were declared in the GunOnHandsIdle section; all sections of
                    // one switch share a scope, so they are reused here and reassigned before use.
                    bullets_clip = player.ctrlPlayer.HasBulletsClip();
                    bullets_gunType = player.ctrlPlayer.HasBulletsGunType();
                    state_for_idle = StateForIdle.Nothing;
                    if (player.m_dMyCtrlPlayerData.m_tTimeRegulator.IsTimeEnd()) // 不等了，进入收枪状态
                        state_for_idle = StateForIdle.PullingGun;
                    if (bullets_clip)
                    {
                        if (InputPool.buttonShootPressing) // 射击
                            state_for_idle = StateForIdle.AttackWithGun;
                        else if (player.m_dMyCtrlPlayerData.ReadyToReloadBullets && player.ctrlPlayer.CanReloadBullets()) // 射完子弹后再上膛
                            state_for_idle = StateForIdle.ReloadBullets;
                        else // 无行为
                        {
                        }
                    }
                    else if (bullets_gunType) // 子弹不够，当前子弹弹夹没有子弹，但子弹总数还有子弹, 换子弹
                        state_for_idle = StateForIdle.ReloadBullets;
                    else if (InputPool.buttonShootPressing) // 刀砍
                        state_for_idle = StateForIdle.ChangeToKnifeAttack;
                    switch (state_for_idle)
                    {
                        case StateForIdle.AttackWithGun:
                            // Holding shoot fires only once the shot wait set after the previous
                            // shot has ended; until then the state stays aimed and repeats this
                            // check each frame.
                            if (player.m_dMyCtrlPlayerData.m_tTimeShootRegulator.IsTimeEnd())
                            {
                                // The shooting flag set here is cleared when the shot animation
                                // finishes or when the state exits.
                                GameCtrl.GetInstance().SetIsShooting(true);
                                player.ctrlPlayer.PlayShootingAni_Player();
                                player.m_dMyCtrlPlayerData.currentShootWithoutHorseState = ShootWithoutHorseStates.GunOnReadToShoot_BeforeShoot1;
                            }
                            break;
                        case StateForIdle.ChangeToKnifeAttack:
                            MessageDispatcher.Instance.DispatchMsg(player.ID(), player.ID(), FSMMessageType.MyCtrl_KnifeAttack); 
                            break;
                        case StateForIdle.Nothing: 
                            break;
                        // From aim, the reload starts from the current hand position and the
                        // holster timer is left as it was.
                        case StateForIdle.ReloadBullets:
                            player.ctrlPlayer.DisableLook(LookType.gun_look, 0.3f);
                            player.ctrlPlayer.PlayReloadBullet_Player();
                            player.m_dMyCtrlPlayerData.currentShootWithoutHorseState = ShootWithoutHorseStates.GunBulletReload;
                            break;
                        // Lowering from aim goes back to idle with a fresh PullInGunFromIdle
                        // timeout, so without input the gun is holstered only after
                        // PullInGunFromAim and then PullInGunFromIdle have both run out.
                        case StateForIdle.PullingGun:
                            player.SetAimState(MyCtrlPlayer.AimTargetState.Nobody);
                            player.ctrlPlayer.PlayGunHoldingIdle_Player();
                            player.m_dMyCtrlPlayerData.m_tTimeRegulator.ResetPeriodTime(ParamData.PullInGunFromIdle);
                            player.m_dMyCtrlPlayerData.currentShootWithoutHorseState = ShootWithoutHorseStates.GunOnHandsIdle;
                            player.ctrlPlayer.DisableLook(LookType.gun_look, 0.5f);
                            break;
                    }
                    break;
                case ShootWithoutHorseStates.GunBulletReload:
                    player.UpdateAimTarget();
                    // Bullets are refilled only when the reload animation passes 0.8f;
                    // ReadyToReloadBullets is cleared at the same time so the request is not
                    // repeated.
                    if (player.ctrlPlayer.IsReloadBulletFinish_Player(0.8f))
                    {
                        player.m_dMyCtrlPlayerData.ReadyToReloadBullets = false;
                        player.ctrlPlayer.ReloadBullets();
                        player.ctrlPlayer.PlayGunHoldingIdle_Player();
                        player.m_dMyCtrlPlayerData.m_tTimeRegulator.ResetPeriodTime(ParamData.PullInGunFromIdle);
                        player.m_dMyCtrlPlayerData.currentShootWithoutHorseState = ShootWithoutHorseStates.GunOnHandsIdle;
                    }
                    break;
                // Fires the first shot when the shot animation reaches its first hit point; the
                // player keeps turning with the camera or running while waiting.
                case ShootWithoutHorseStates.GunOnReadToShoot_BeforeShoot1:
                    player.UpdateAimTarget();
                    if (!player.ctrlPlayer.IsMoving())
                    {
                        player.ctrlPlayer.RotateToCameraDir();
                    }
                    else
                    {
                        player.ctrlPlayer.JudgeRunBackFront();
                    }
                    if (player.ctrlPlayer.IsAniReachShoot1_Player())
                    {
                        // The hit is resolved before the bullet is subtracted.
                        player.MyGunShootHit(player.ctrlPlayer.GetPosition(), false);
                        player.ctrlPlayer.SubBullets();
                        switch (player.ctrlPlayer.GetCurrentGunType())
                        {
                            // A DoubleGun fires a second shot only if HasBulletsClip is still true
                            // after the first SubBullets; otherwise it goes straight to waiting
                            // for the animation to end.
                            case GunType.DoubleGun:
                                if (player.ctrlPlayer.HasBulletsClip())
                                    player.m_dMyCtrlPlayerData.currentShootWithoutHorseState = ShootWithoutHorseStates.GunOnReadToShoot_BeforeShoot2;
                                else
                                    player.m_dMyCtrlPlayerData.currentShootWithoutHorseState = ShootWithoutHorseStates.GunOnReadToShoot_AfterShoot;
                                break;
                            // Only the gun types listed in this switch change the sub-state here.
                            case GunType.RightGun:
                            case GunType.LongGunShotgun:
                            case GunType.LongGunRilfe:
                                player.m_dMyCtrlPlayerData.currentShootWithoutHorseState = ShootWithoutHorseStates.GunOnReadToShoot_AfterShoot;
                                break;
                        }
                    }
                    break;
                case ShootWithoutHorseStates.GunOnReadToShoot_BeforeShoot2:
                    player.UpdateAimTarget();
                    if (!player.ctrlPlayer.IsMoving())
                    {
                        player.ctrlPlayer.RotateToCameraDir();
                    }
                    else
                    {
                        player.ctrlPlayer.JudgeRunBackFront();
                    }
                    // Second shot of a DoubleGun, fired at the animation's second hit point with
                    // true passed to MyGunShootHit, where the first shot passed false.
                    if (player.ctrlPlayer.IsAniReachShoot2_Player())
                    {
                        player.m_dMyCtrlPlayerData.currentShootWithoutHorseState = ShootWithoutHorseStates.GunOnReadToShoot_AfterShoot;
                        player.MyGunShootHit(player.ctrlPlayer.GetPosition(), true);
                        player.ctrlPlayer.SubBullets();
                    }
                    break;
                case ShootWithoutHorseStates.GunOnReadToShoot_AfterShoot:
                    player.UpdateAimTarget();
                    if (!player.ctrlPlayer.IsMoving())
                    {
                        player.ctrlPlayer.RotateToCameraDir();
                    }
                    else
                    {
                        player.ctrlPlayer.JudgeRunBackFront();
                    }
                    // After the shot animation passes 0.9f, the shot wait from GetShootWaitTime
                    // starts and the state returns to aiming, so holding shoot repeats the cycle
                    // at a rate limited by that wait.
                    if (player.ctrlPlayer.IsShootAniFinish_Player(0.9f))
                    {
                        GameCtrl.GetInstance().SetIsShooting(false);
                        player.m_dMyCtrlPlayerData.m_tTimeShootRegulator.ResetPeriodTime(player.GetShootWaitTime());
                        player.ctrlPlayer.PlayGunHoldingAim_Player();
                        player.m_dMyCtrlPlayerData.m_tTimeRegulator.ResetPeriodTime(ParamData.PullInGunFromAim);
                        player.m_dMyCtrlPlayerData.m_tTimeUpdateAimTarget.ResetPeriodTime(ParamData.AimTargetUpdateTime);
                        player.m_dMyCtrlPlayerData.currentShootWithoutHorseState = ShootWithoutHorseStates.GunOnHandsAimed;
                    }
                    break;
                case ShootWithoutHorseStates.IsPullInGuns_BeforeMount:
                    // Waits until the holster animation allows the gun to be moved from the hands
                    // back to the foot.
                    if (player.ctrlPlayer.CanMountGunsIn())
                    {
                        player.ctrlPlayer.MountGunToFoot();
                        player.m_dMyCtrlPlayerData.currentShootWithoutHorseState = ShootWithoutHorseStates.IsPullInGuns_AfterMount;
                    }
                    break;
                case ShootWithoutHorseStates.IsPullInGuns_AfterMount:
                    // Holstering counts as done once the pull-in animation passes 0.9f.
                    if (player.ctrlPlayer.IsPullInGunFinishedFromIdle(0.9f))
                        player.m_dMyCtrlPlayerData.currentShootWithoutHorseState = ShootWithoutHorseStates.GunMountInFinished;
                    break;
                case ShootWithoutHorseStates.GunMountInFinished:
                    // This message is sent again on every call for as long as the state stays at
                    // GunMountInFinished.
                    MessageDispatcher.Instance.DispatchMsg(player.ID(), player.ID(), FSMMessageType.MyCtrl_RunWithoutHorse);
                    break;
            }
        }
        /// <summary>
        /// Clears every flag and look effect this state sets, whichever sub-state it is left from.
        /// </summary>
        public override void Exit(MyCtrlPlayer player)
        {
            GameCtrl.GetInstance().SetIsShooting(false);
            player.SetAimState(MyCtrlPlayer.AimTargetState.Nobody);
            player.ctrlPlayer.DisableLook(LookType.gun_look, 0.5f);
            player.ctrlPlayer.IsHoldingGunIdle(false);
            GameCtrl.GetInstance().SetIsHoldingGun(false);
        }
        /// <summary>
        /// Only a weapon change is handled here; it returns true, and every other message returns
        /// false.
        /// </summary>
        public override bool OnMessage(MyCtrlPlayer player, Telegram telegram)
        {
            switch (telegram.msg)
            {
                case FSMMessageType.MyCtrl_ChangedWeapon:
                    // Resets the sub-state so the next entry starts from Null, enables the gun
                    // again only if the realtime data says a gun is in use, then returns to
                    // running on foot.
                    player.ctrlPlayer.animationCtrl.PlayAnimation(1f, AnimationType.horseIdleForTransition, true);
                    player.m_dMyCtrlPlayerData.currentShootWithoutHorseState = ShootWithoutHorseStates.Null;
                    player.SetAimState(MyCtrlPlayer.AimTargetState.Nobody);
                    player.ctrlPlayer.DisableLook(LookType.gun_look, 0.5f);
                    if (MyPlayerLoader.GetMyPlayerRealtimeData().isUsingGun)
                        player.ctrlPlayer.EnableGun();
                    MessageDispatcher.Instance.DispatchMsg(player.ID(), player.ID(), FSMMessageType.MyCtrl_RunWithoutHorse);                
                    return true;
                default:
                    return false;
            }
        }
        /// <summary>
        /// Per-frame decision used only inside GunOnHandsIdle and GunOnHandsAimed; Nothing means
        /// stay in the current sub-state.
        /// </summary>
        private enum StateForIdle
        {
            ReloadBullets,
            AttackWithGun,
            ChangeToKnifeAttack,
            PullingGun,
            Nothing,
        }
    }
    /// <summary>
    /// Knife handling on foot: drawing the knife, one two-hit attack per press and putting the
    /// knife away, driven by currentKnifeAttackState.
    /// </summary>
    internal class KnifeAttackState : State<MyCtrlPlayer>
    {
        /// <summary>
        /// Single lazily created instance; per-player progress is kept in
        /// player.m_dMyCtrlPlayerData, not here.
        /// </summary>
        private static KnifeAttackState instance;

        private KnifeAttackState() { }

        public static KnifeAttackState Instance
        {
            get
            {
                if (instance == null)
                    instance = new KnifeAttackState();
                return instance;
            }
        }

        /// <summary>
        /// Restarting at Null makes the first Execute call set up the knife.
        /// </summary>
        public override void Enter(MyCtrlPlayer player)
        {
            player.m_dMyCtrlPlayerData.currentKnifeAttackState = KnifeAttackStates.Null;
        }
        public override void Execute(MyCtrlPlayer player)
        {
            // Same mount check as the gun state: it runs first, the horse button is cleared either
            // way, and no knife step runs on that frame.
            if (InputPool.buttonOnHorse)
            {
                GetOnHorseType getOnHorseType = player.JudgePlayerGetOnHorseType();
                string tips = string.Empty;
                if (getOnHorseType != GetOnHorseType.Null || player.CanRideHorse(ref tips))
                {
                    MessageDispatcher.Instance.DispatchMsg(player.ID(), player.ID(), FSMMessageType.GetOnHorse);
                }
                else
                {
                    UI_Manage.GetInstance().uiCommon.uiWordHints.PlayDisappearAni(tips, 4f);
                }
                InputPool.ClearHorseButtons();
                return;
            }
            switch (player.m_dMyCtrlPlayerData.currentKnifeAttackState)
            {
                // Set-up step that runs once per entry: removes gun aiming, shows the knife and
                // starts the knife idle timeout.
                case KnifeAttackStates.Null:
                    player.SetAimState(MyCtrlPlayer.AimTargetState.Nobody);
                    player.ctrlPlayer.DisableLook(LookType.gun_look, 0.5f);
                    player.ctrlPlayer.EnableKnife();
                    player.ctrlPlayer.PlayGunHoldingIdle_Player();
                    player.m_dMyCtrlPlayerData.m_tTimeRegulator.ResetPeriodTime(ParamData.PullInKnifeTime);
                    player.m_dMyCtrlPlayerData.currentKnifeAttackState = KnifeAttackStates.KnifeOnHandsIdle;
                    break;
                case KnifeAttackStates.KnifeOnHandsIdle:
                    // Switching back to the gun comes first: if a gun is in use and bullets of its
                    // type exist, the knife is put away at once.
                    if (MyPlayerLoader.GetMyPlayerRealtimeData().isUsingGun && player.ctrlPlayer.HasBulletsGunType())
                        player.m_dMyCtrlPlayerData.currentKnifeAttackState = KnifeAttackStates.KnifePullIn;
                    else if (InputPool.buttonShootPressing)
                    {
                        // With no touch on the on-screen stick the attack faces the camera
                        // direction; otherwise the facing comes from the stick.
                        if (!InputPool.IsTouchingRock) // 按键攻击
                        {
                            player.ctrlPlayer.SetRotationCameraDir();
                            player.ctrlPlayer.PlayShootingAni_Player();
                            // Movement type is set to Idle for the swing and restored to RockCtrl
                            // in KnifeAfterHit.
                            player.ctrlPlayer.SetCurrentMoveStates(CommonMoveStates.MoveType.Idle, null);
                            player.m_dMyCtrlPlayerData.currentKnifeAttackState = KnifeAttackStates.KnifeBeforeHit1;
                            AudioController.GetInstance().PlaySound(AudioName.player_knife_stab, 1f);
                        }
                        else
                        {
                            // Builds a horizontal facing: the camera forward with y removed,
                            // turned about the Y axis by the stick's finger angle, then flattened
                            // and normalized again.
                            Vector3 cameraFront = GameCtrl.GetInstance().cameraCtrl.transform.forward;
                            cameraFront.y = 0;
                            float angleToPosi = MathfVec.GetFingerAngle(InputPool.RockTouchingPos);
                            Vector3 rotatedCameraDir = MathfVec.TurnVec3WithAngle(cameraFront, angleToPosi, RotatePlane.Y);
                            rotatedCameraDir.y = 0;
                            rotatedCameraDir = rotatedCameraDir.normalized;
                            player.ctrlPlayer.SetRotation(rotatedCameraDir);
                            player.ctrlPlayer.PlayShootingAni_Player();
                            player.ctrlPlayer.SetCurrentMoveStates(CommonMoveStates.MoveType.Idle, null);
                            player.m_dMyCtrlPlayerData.currentKnifeAttackState = KnifeAttackStates.KnifeBeforeHit1;
                            AudioController.GetInstance().PlaySound(AudioName.player_knife_stab, 1f);
                        }
                    }
                    else if (player.ctrlPlayer.IsMoving()) // 在刀待机状态下移动
                        player.m_dMyCtrlPlayerData.currentKnifeAttackState = KnifeAttackStates.KnifePullIn;
                    else if (player.m_dMyCtrlPlayerData.m_tTimeRegulator.IsTimeEnd()) // 待机时间够了
                    {
                        // The regulator is disabled when the knife idle time runs out before the
                        // knife is put away.
                        player.m_dMyCtrlPlayerData.m_tTimeRegulator.DisableRegulator();
                        player.m_dMyCtrlPlayerData.currentKnifeAttackState = KnifeAttackStates.KnifePullIn;
                    }
                    break;
                case KnifeAttackStates.KnifeBeforeHit1:
                    // First hit point of the attack animation strikes in front of the player.
                    if (player.ctrlPlayer.IsAniReachShoot1_Player())
                    {
                        player.MyKnifeHitFront(player.ctrlPlayer.GetPosition());
                        player.m_dMyCtrlPlayerData.currentKnifeAttackState = KnifeAttackStates.KnifeBeforeHit2;
                    }
                    break;
                case KnifeAttackStates.KnifeBeforeHit2:
                    // Second hit point strikes the surrounding range.
                    if (player.ctrlPlayer.IsAniReachShoot2_Player())
                    {
                        player.MyKnifeHitRange(player.ctrlPlayer.GetPosition());
                        player.m_dMyCtrlPlayerData.currentKnifeAttackState = KnifeAttackStates.KnifeAfterHit;
                    }
                    break;
                case KnifeAttackStates.KnifeAfterHit:
                    // After the animation passes 0.7f, the player is stopped, stick movement
                    // returns and the idle timeout restarts, so each swing extends the time before
                    // the knife is put away.
                    if (player.ctrlPlayer.IsShootAniFinish_Player(0.7f))
                    {
                        player.ctrlPlayer.SetCurrentVelocity(Vector3.zero);
                        player.ctrlPlayer.SetCurrentMoveStates(CommonMoveStates.MoveType.RockCtrl, null);
                        player.m_dMyCtrlPlayerData.m_tTimeRegulator.ResetPeriodTime(ParamData.PullInKnifeTime);
                        player.ctrlPlayer.PlayGunHoldingIdle_Player();
                        player.m_dMyCtrlPlayerData.currentKnifeAttackState = KnifeAttackStates.KnifeOnHandsIdle;
                    }
                    break;
                case KnifeAttackStates.KnifePullIn:
                    // Runs on every call until the state changes, sending RunWithoutHorse again
                    // each time.
                    player.ctrlPlayer.DisableKnife();
                    player.ctrlPlayer.animationCtrl.PlayAnimation(1f, AnimationType.bothHandsIdle_01_ForTransition, true);
                    MessageDispatcher.Instance.DispatchMsg(player.ID(), player.ID(), FSMMessageType.MyCtrl_RunWithoutHorse);
                    break;
            }
        }

        public override void Exit(MyCtrlPlayer player)
        {
            ;
        }
        /// <summary>
        /// NULL and weapon-change messages count as handled; everything else returns false.
        /// </summary>
        public override bool OnMessage(MyCtrlPlayer player, Telegram telegram)
        {
            switch (telegram.msg)
            {
                case FSMMessageType.NULL:
                    return true;
                case FSMMessageType.MyCtrl_ChangedWeapon:
                    // When the change selects the gun, the knife sub-state is reset and the player
                    // returns to running with the gun enabled; otherwise the knife object is
                    // activated again.
                    if (MyPlayerLoader.GetMyPlayerRealtimeData().isUsingGun)
                    {
                        player.ctrlPlayer.animationCtrl.PlayAnimation(1f, AnimationType.horseIdleForTransition, true);
                        player.m_dMyCtrlPlayerData.currentKnifeAttackState = KnifeAttackStates.Null;
                        player.SetAimState(MyCtrlPlayer.AimTargetState.Nobody);
                        player.ctrlPlayer.DisableLook(LookType.gun_look, 0.5f);
                        player.ctrlPlayer.EnableGun();
                        MessageDispatcher.Instance.DispatchMsg(player.ID(), player.ID(), FSMMessageType.MyCtrl_RunWithoutHorse);
                    }
                    else
                    {
                        player.ctrlPlayer.knife.SetActiveRecursively(true);
                    }
                    return true;
                default:
                    return false;
            }
        }
    }
    /// <summary>
    /// Mounting the horse: Execute keeps calling player.GetOnHorse until it returns true, then
    /// switches to riding.
    /// </summary>
    internal class GetOnHorse : State<MyCtrlPlayer>
    {
        private static GetOnHorse instance;

        private GetOnHorse() { }

        public static GetOnHorse Instance
        {
            get
            {
                if (instance == null)
                    instance = new GetOnHorse();
                return instance;
            }
        }

        /// <summary>
        /// Resets the mount sub-state and plays the horse call once when mounting begins.
        /// </summary>
        public override void Enter(MyCtrlPlayer player)
        {
            player.m_dMyCtrlPlayerData.currentGetOnHorseStates = GetOnHorseStates.Null;
            AudioController.GetInstance().PlaySound(AudioName.horse_call,1f);
        }
        public override void Execute(MyCtrlPlayer player)
        {
            // GetOnHorse is polled once per update; the state only ends on the call where it
            // returns true.
            if(player.GetOnHorse())
            {
                // Shoot and reload buttons are rechecked once mounted, before riding starts.
                UI_Manage.GetInstance().uiPlayingUICreator.CheckShootAndReloadButton();
                MessageDispatcher.Instance.DispatchMsg(player.ID(), player.ID(), FSMMessageType.MyCtrl_RunWithHorse);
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
                case FSMMessageType.NULL:
                    return true;
                default:
                    return false;
            }
        }
    }
    /// <summary>
    /// Dismounting: polls player.GetOffHorse(true) until it reports completion.
    /// </summary>
    internal class GetOffHorse : State<MyCtrlPlayer>
    {
        private static GetOffHorse instance;

        private GetOffHorse() { }

        public static GetOffHorse Instance
        {
            get
            {
                if (instance == null)
                    instance = new GetOffHorse();
                return instance;
            }
        }

        public override void Enter(MyCtrlPlayer player)
        {
            player.m_dMyCtrlPlayerData.currentGetOffHorseStates = GetOffHorseStates.Null;
        }
        public override void Execute(MyCtrlPlayer player)
        {
            // On completion the player goes back to running on foot and the mission entity is told
            // the player got off the horse.
            if (player.GetOffHorse(true))
            {
                UI_Manage.GetInstance().uiPlayingUICreator.CheckShootAndReloadButton();
                MessageDispatcher.Instance.DispatchMsg(player.ID(), player.ID(), FSMMessageType.MyCtrl_RunWithoutHorse);
                MessageDispatcher.Instance.DispatchMsg(player.ID(), GameCtrl.GetInstance().m_MissionEntity.ID(), FSMMessageType.GetOffHorse);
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
                case FSMMessageType.NULL:
                    return true;
                default:
                    return false;
            }
        }
    }
    /// <summary>
    /// Riding the horse: handles dismounting, switching to mounted shooting, and the horse's own
    /// idle, turning and running sub-states.
    /// </summary>
    internal class RunWithHorseState : State<MyCtrlPlayer>
    {
        private static RunWithHorseState instance;

        private RunWithHorseState() { }

        public static RunWithHorseState Instance
        {
            get
            {
                if (instance == null)
                    instance = new RunWithHorseState();
                return instance;
            }
        }

        /// <summary>
        /// Starting at Null makes the first Execute call show the bridge renderer and pick Idle or
        /// Running.
        /// </summary>
        public override void Enter(MyCtrlPlayer player)
        {
            player.m_dMyCtrlPlayerData.currentRunWithHorseStates = RunWithHorseStates.Null;
        }
        public override void Execute(MyCtrlPlayer player)
        {
            // Priority order each call: dismount button, then shooting while a gun is in use, then
            // a pending reload; each of these returns before any riding step.
            if (InputPool.buttonOnHorse)
            {
                MessageDispatcher.Instance.DispatchMsg(player.ID(), player.ID(), FSMMessageType.GetOffHorse);
                InputPool.ClearHorseButtons();
                return;
            }
            if (InputPool.buttonShootPressing && MyPlayerLoader.GetMyPlayerRealtimeData().isUsingGun)
            {
                MessageDispatcher.Instance.DispatchMsg(player.ID(), player.ID(), FSMMessageType.MyCtrl_ShootWithHorse);
                return;
            }
            // A reload can be pending even without pressing shoot, and also moves to the mounted
            // shooting state.
            if (player.m_dMyCtrlPlayerData.ReadyToReloadBullets && player.ctrlPlayer.CanReloadBullets())
            {
                MessageDispatcher.Instance.DispatchMsg(player.ID(), player.ID(), FSMMessageType.MyCtrl_ShootWithHorse);
                return;
            }
            switch (player.m_dMyCtrlPlayerData.currentRunWithHorseStates)
            {
                case RunWithHorseStates.Null:
                    // Bridge renderer is shown here and hidden again in Exit.
                    player.myHorse.bridgeRenderer.gameObject.SetActiveRecursively(true);
                    player.myHorse.bridgeRenderer.SetTransform(null, null);
                    // The camera follows the player's look only while the horse is running; every
                    // transition into or out of Running sets this flag to match.
                    if (player.myHorse.IsMoving()) // 移动
                    {
                        player.m_dMyCtrlPlayerData.currentRunWithHorseStates = RunWithHorseStates.Running;
                        GameCtrl.GetInstance().cameraCtrl.cameraTBOrbit.EnableFollowPlayerLook = true;
                    }
                    else // 待机
                    {
                        player.m_dMyCtrlPlayerData.currentRunWithHorseStates = RunWithHorseStates.Idle;
                        // Idle waits for a period of 3 before it may play the idle animation.
                        player.m_dMyCtrlPlayerData.m_tTimeRegulator.ResetPeriodTime(3);
                        GameCtrl.GetInstance().cameraCtrl.cameraTBOrbit.EnableFollowPlayerLook = false;
                    }
                    break;
                case RunWithHorseStates.Idle:
                    player.PlayPlayHorseTurnAni(false);
                    // Touching the stick starts running at once; otherwise the horse turns with
                    // the camera.
                    if (InputPool.IsTouchingRock) // 触屏移动
                    {
                        player.m_dMyCtrlPlayerData.currentRunWithHorseStates = RunWithHorseStates.Running;
                        GameCtrl.GetInstance().cameraCtrl.cameraTBOrbit.EnableFollowPlayerLook = true;
                        break;
                    }
                    else
                    {
                        player.myHorse.RotateToCameraDir();
                    }
                    if (player.m_dMyCtrlPlayerData.m_tTimeRegulator.IsTimeEnd()) // 待机等够时间
                    {
                        // If the horse is still turning when the wait ends, the wait restarts
                        // instead of playing the idle animation.
                        if (player.IsHorsePlayingTurning())
                        {
                            player.m_dMyCtrlPlayerData.m_tTimeRegulator.ResetPeriodTime(3);
                        }
                        else
                        {
                            player.PlayPlayHorseIdle();
                            player.m_dMyCtrlPlayerData.currentRunWithHorseStates = RunWithHorseStates.PlayingIdleAnimation;
                        }
                    }
                    break;
                case RunWithHorseStates.PlayingIdleAnimation:
                    player.PlayPlayHorseTurnAni(false);
                    player.myHorse.RotateToCameraDir();
                    // The idle animation ends early if the horse needs a rotate animation, and
                    // ends normally when it finishes; either way the next idle wait is a period of
                    // 5.
                    if (player.myHorse.HorseNeedPlayRotateAni() || player.IsIdleFinished())
                    {
                        player.m_dMyCtrlPlayerData.currentRunWithHorseStates = RunWithHorseStates.Idle;
                        player.m_dMyCtrlPlayerData.m_tTimeRegulator.ResetPeriodTime(5);
                        player.myHorse.animationCtrl.PlayAnimation(1f, AnimationType.IdleForTransition_horse, true);
                        player.ctrlPlayer.animationCtrl.PlayAnimation(1f, AnimationType.horseIdleForTransition, true);
                    }
                    // Checked after the idle-end test, so a touch on the same frame overrides it
                    // and the state ends up Running.
                    if (InputPool.IsTouchingRock) // 触屏移动
                    {
                        player.m_dMyCtrlPlayerData.currentRunWithHorseStates = RunWithHorseStates.Running;
                        player.myHorse.animationCtrl.PlayAnimation(1f, AnimationType.IdleForTransition_horse, true);
                        player.ctrlPlayer.animationCtrl.PlayAnimation(1f, AnimationType.horseIdleForTransition, true);
                        GameCtrl.GetInstance().cameraCtrl.cameraTBOrbit.EnableFollowPlayerLook = true;
                    }
                    break;
                case RunWithHorseStates.Running:
                    player.PlayPlayHorseTurnAni(false);
                    
                    // Releasing the stick stops the horse's turning and plays the stop animation
                    // before slowing to idle.
                    if (!InputPool.IsTouchingRock)
                    {
                        player.myHorse.StopRotate();
                        player.PlayStopAnimationNoGun();
                        player.m_dMyCtrlPlayerData.currentRunWithHorseStates = RunWithHorseStates.Running2Idle;
                        GameCtrl.GetInstance().cameraCtrl.cameraTBOrbit.EnableFollowPlayerLook = false;
                    }
                    break;
                case RunWithHorseStates.Running2Idle:
                    // Touching again also returns to Idle first; Idle then sees the touch on the
                    // next call and switches back to Running.
                    if (InputPool.IsTouchingRock || player.IsHorseSpeedFinished(0.9f))
                    {
                        player.m_dMyCtrlPlayerData.currentRunWithHorseStates = RunWithHorseStates.Idle;
                        player.m_dMyCtrlPlayerData.m_tTimeRegulator.ResetPeriodTime(5);
                        player.myHorse.animationCtrl.PlayAnimation(1f, AnimationType.IdleForTransition_horse, true);
                    }
                    break;
            }
        }

        /// <summary>
        /// Hides the bridge renderer and turns off camera follow, whichever sub-state riding ended
        /// in.
        /// </summary>
        public override void Exit(MyCtrlPlayer player)
        {
            player.myHorse.bridgeRenderer.gameObject.SetActiveRecursively(false);
            GameCtrl.GetInstance().cameraCtrl.cameraTBOrbit.EnableFollowPlayerLook = false;
        }
        /// <summary>
        /// Weapon changes are accepted but cause no action while riding; only NULL and weapon
        /// changes return true.
        /// </summary>
        public override bool OnMessage(MyCtrlPlayer player, Telegram telegram)
        {
            switch (telegram.msg)
            {
                case FSMMessageType.NULL:
                    return true;
                case FSMMessageType.MyCtrl_ChangedWeapon:
                    return true;
                default:
                    return false;
            }
        }
    }
}
