/*
 * The player's global state is a single lazily created object whose OnMessage turns messages into
 * actions. Movement and horse messages switch the player's FSM to the matching state. A recover
 * message restores the player to a known condition: living blood, off the horse, on foot. The
 * twenty-one table's messages are passed on to TwentyOneCtrl, so that game advances only through
 * these calls. Enter, Execute and Exit do nothing. Messages that are not listed are reported as
 * not handled.
 */
using UnityEngine;

namespace MyCtrlPlayerStates
{
    // Switches the player's states on messages; the twenty-one table's messages go to TwentyOneCtrl.
    internal class MyCtrlPlayerGlobalState : State<MyCtrlPlayer>
    {
        private static MyCtrlPlayerGlobalState instance;

        /// <summary>
        /// The constructor is private, so the Instance property is the only way to get this state.
        /// </summary>
        private MyCtrlPlayerGlobalState() { }

        public static MyCtrlPlayerGlobalState Instance
        {
            get
            {
                // The object is created on first access and then reused for every later call.
                if (instance == null)
                    instance = new MyCtrlPlayerGlobalState();
                return instance;
            }
        }

        public override void Enter(MyCtrlPlayer player)
        {
            ;
        }
        public override void Execute(MyCtrlPlayer player)
        {
            ;
        }
        public override void Exit(MyCtrlPlayer player)
        {
            ;
        }
        public override bool OnMessage(MyCtrlPlayer player, Telegram telegram)
        {
            switch (telegram.msg)
            {
                case FSMMessageType.MyCtrl_RunWithoutHorse:
                    player.GetFSM().ChangeState(RunWithoutHorseState.Instance);
                    return true;
                case FSMMessageType.MyCtrl_ShootWithHorse:
                    player.GetFSM().ChangeState(ShootWithHorseState.Instance);
                    return true;
                case FSMMessageType.MyCtrl_KnifeAttack:
                    player.GetFSM().ChangeState(KnifeAttackState.Instance);
                    return true;
                case FSMMessageType.GetOnHorse:
                    player.GetFSM().ChangeState(GetOnHorse.Instance);
                    return true;
                case FSMMessageType.GetOffHorse:
                    player.GetFSM().ChangeState(GetOffHorse.Instance);
                    return true;
                case FSMMessageType.MyCtrl_RunWithHorse:
                    player.GetFSM().ChangeState(RunWithHorseState.Instance);
                    return true;
                case FSMMessageType.MyCtrl_RecoverSuccess:
                    MyPlayerRealtimeData playerData = MyPlayerLoader.GetMyPlayerRealtimeData();
                    // Blood is refilled only when the player has none left. A player who is still
                    // alive keeps their current blood.
                    if (playerData.current_blood <= 0)
                        playerData.current_blood = playerData.max_blood;
                    UI_Manage.GetInstance().uiPlayingUICreator.CheckBloodHints();
                    // The player gets off the horse before the switch to the on-foot running
                    // state.
                    if (player.isOnHorse)
                        player.GetOffHorse(false);
                    // A reload that was pending, such as one set by GameCtrl.BuyedBullets, is
                    // dropped.
                    player.m_dMyCtrlPlayerData.ReadyToReloadBullets = false;
                    player.GetFSM().ChangeState(RunWithoutHorseState.Instance);
                    return true;
                // This message is reported as handled but changes nothing.
                case FSMMessageType.MyCtrl_ChangedWeapon:
                    return true;
                // The bet message deals a fresh deck. It follows MyCtrl_TwentyOneRetry, which
                // clears the hands and waits for the bet.
                case FSMMessageType.MyCtrl_TwentyOneFinishBet:
                    TwentyOneCtrl.FinishBet();
                    return true;
                case FSMMessageType.MyCtrl_TwentyOneInsuranceYes:
                    TwentyOneCtrl.InsuranceYes();
                    return true;
                case FSMMessageType.MyCtrl_TwentyOneInsuranceNo:
                    TwentyOneCtrl.InsuranceNo();
                    return true;
                case FSMMessageType.MyCtrl_TwentyOneRetry:
                    TwentyOneCtrl.Retry();
                    return true;
                // Returning false reports the message as unhandled.
                default:
                    return false;
            }
        }
    }
}
