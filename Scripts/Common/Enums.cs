// Scenes / loading
public enum GameScenes { Null = -1, NoviceVillage = 0, Bar, Canyon, Cell, Cemetery, Forest, Mine, ForMinYUI }
public enum SceneState { ForUI, ForFighting }
/// <summary>
/// Each enum here has no explicit values apart from GameScenes, so members are numbered from 0 in
/// the order written, and inserting a member shifts every later value.
/// </summary>
public enum DownloadingCall { MainMenu, GamePlaying }
public enum LoadingVecolity { quick }

// UI routing and common UI
public enum UIWindows { Null, MainMenu, PlayingUI, DartUI, Achievement, UISetting, MissionRelateUI, MissionRelateUI_MissionFailed, Shop, UIDieRecover, UIMap }
/// <summary>
/// Members come in Show/Hide pairs, so each Show has an even value and its Hide the next odd one
/// (UMM_Shop_Show = 4, UMM_Shop_Hide = 5); adding a lone member breaks that pattern.
/// </summary>
public enum UI_Manage_Message
{
	UMM_Character_Show, UMM_Character_Hide,
	UMM_PlayingUI_Show, UMM_PlayingUI_Hide,
	UMM_Shop_Show, UMM_Shop_Hide,
	UMM_Store_Show, UMM_Store_Hide,
	UMM_VipWindow_Show, UMM_VipWindow_Hide,
	UMM_MainMenu_Show, UMM_MainMenu_Hide,
	UMM_Setting_Show, UMM_Setting_Hide,
	UMM_Rate_Show, UMM_Rate_Hide,
	UMM_Credits_Show, UMM_Credits_Hide,
	UMM_Downloading_Show, UMM_Downloading_Hide,
	UMM_FreeReward_Show, UMM_FreeReward_Hide,
	UMM_Exit_Show, UMM_Exit_Hide,
	UMM_Achievement_Show, UMM_Achievement_Hide,
	UMM_Pause_Show, UMM_Pause_Hide,
	UMM_ReplayMission_Show, UMM_ReplayMission_Hide,
	UMM_MissionRelate_Show, UMM_MissionRelate_Hide,
	UMM_ShootPractice_Show, UMM_ShootPractice_Hide,
	UMM_QuickDraw_Show, UMM_QuickDraw_Hide,
	UMM_HorseRide_Show, UMM_HorseRide_Hide,
	UMM_Dart_Show, UMM_Dart_Hide,
	UMM_TwentyOne_Show, UMM_TwentyOne_Hide,
	UMM_Map_Show, UMM_Map_Hide,
	UMM_SpecialOffer_Show, UMM_SpecialOffer_Hide,
	UMM_SevenDaily_Show, UMM_SevenDaily_Hide,
	UMM_DiedRecover_Show, UMM_DiedRecover_Hide,
	UMM_Warnning_Show, UMM_Warnning_Hide
}
public enum UICommonType { Loading, Coin_Gem, Blood, Back }
public enum UICommonButtons { GemAdd, GoldAdd, BloodAdd, Back }
public enum UIAnimationType { Null, Alpha, Scale, Position, Alpha_Scale }
/// <summary>
/// FinishedAll is last, with value 8, after the six main-menu and map steps and the two
/// mission-failed steps.
/// </summary>
public enum TutorialStep { MainMenuStart, MapItem0_Expand, MapItem1_Expand, MapItem2_Expand, MapItem3_Expand, MapItem4_Expand, MissionFailedCloseGiveUp, MissionFailedBuyWeapon, FinishedAll }
public enum UIMapTutorialStep { Step_ClickUseBlood, Step_ClickBack, Step_Recoiver }
public enum MiniMapState { MiniMap, MiniMapWithHints }
public enum ScreenColorEffect { Black, Red, BloodLeft, BloodRight, BloodTop, BloodDown }
public enum CameraDragArea { Fullscreen }
public enum SelectedButton { Yes, No }

// Shop / items / economy
public enum PriceType { Gem, Gold }
/// <summary>
/// Null is 0, so an unassigned ShopWindow or ShopModelType field reads as Null.
/// </summary>
public enum ShopWindow { Null, Weapon, Clothes, Supplies, Horse, Box }
public enum ShopButtonState { Buy, Owned, Equiped, Open }
public enum ShopModelType { Null, Weapon, Player, Supply, Horse, Box }
public enum ClothesType { Head, Body, Pants }
public enum SupplyType { Bullet, Blood }
public enum WeaponType { Gun_Short, Gun_Long, Knife }
/// <summary>
/// GunOriData.gun_type is written in the Guns table as one of these names and stored as its int, so
/// renaming a member makes that table fail to load and reordering changes the stored numbers.
/// </summary>
public enum GunType { RightGun, DoubleGun, LongGunShotgun, LongGunRilfe, LeftRightBothHands_LongGun }
/// <summary>
/// BulletOriData.bullet_type is read by member name the same way, so renaming or reordering these
/// members has the same effect on the Bullets table.
/// </summary>
public enum BulletType { Pistol_Pal, Shotgun_Bul, Rifle_Man }
/// <summary>
/// Member names are part of save keys: DailyMissionRealtimeData.SetOpenBox writes
/// "Daily_OpenBox&lt;name&gt;", and the Boxes table gives boxType as a name.
/// </summary>
public enum BoxType { Wooden, Bronze, Silver, Gold }
public enum PackWindow { Null, Blood, Bullet, GunPart, AniSkin }
public enum DropGoodsType { BloodVial, BigBloodVial, PistolAmmo, ShotgunAmmo, RifleAmmo, GunPart1, GunPart2, GunPart3, GunPart4, WHISKY, FoxSkin, DeerSkin, WolfSkin, BearSkin, CheetahSkin }

// Missions / achievements / mini-games
public enum MissionRelateWindows { MissionAccept, MissionSuccess, MissionFailed_Retry, MissionFailed_RetryContinue, MissionGiveUp }
public enum MissionUnlockType { Main, Branch }
public enum MissionSpecialType { Empty, Dart, TwentyOne }
public enum AchievementState { NotFinish, CanReward, Complete }
public enum MiniGameType { Dart, TwentyOne }
public enum DartWindows { Ready2Enter, Shooting, GameOver }
public enum DartScoreState { red_Bust_Finish, blue_Bust_Finish, red_Game_Finish, blue_Game_Finish }
public enum TeamColor { Red, Blue }
public enum TwentyOneVSresult { PlayerWin, PlayerBlackJack, DealerBust, DealerBlackJack_NoIns, PlayerBust, DealerWin, DealerBlackJack_BuyedIns, NoBodyWin }

// Audio
public enum AudioName { ui_button_close, ui_button_normal, ui_button_paper, ui_chestopen, game_jack_bet, env, music_main, win, lose, player_knife_stab, horse_call }

// Player FSM
public enum ShootWithoutHorseStates
{
	/// <summary>
	/// Null is 0, so it is the value of a fresh field of this type.
	/// </summary>
	Null, NoGunOnHands, IsTakingGuns_BeforeMount, IsTakingGuns_AfterMount, GunOnHandsIdle, GunOnHandsAimed, GunBulletReload,
	GunOnReadToShoot_BeforeShoot1, GunOnReadToShoot_BeforeShoot2, GunOnReadToShoot_AfterShoot,
	IsPullInGuns_BeforeMount, IsPullInGuns_AfterMount, GunMountInFinished
}
public enum KnifeAttackStates { Null, KnifeOnHandsIdle, KnifeBeforeHit1, KnifeBeforeHit2, KnifeAfterHit, KnifePullIn }
public enum GetOnHorseStates { Null }
public enum GetOffHorseStates { Null }
public enum RunWithHorseStates { Null, Idle, PlayingIdleAnimation, Running, Running2Idle }
public enum GetOnHorseType { Null, Left, Right, Back }
public enum AnimationType { rifeIdle_01, horseIdleForTransition, bothHandsIdle_01_ForTransition, IdleForTransition_horse }
public enum LookType { gun_look }
/// <summary>
/// MathfVec.TurnVec3WithAngle rotates in the X and Z planes by explicit cases; Y is handled by its
/// default branch, which any other value would also reach.
/// </summary>
public enum RotatePlane { X, Y, Z }
