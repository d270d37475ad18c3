/*
 * GameCtrl is the fight scene's controller and is reached through the static GetInstance. Awake
 * creates the game-control entity, the mission entity and the player controller. It stops any
 * darts or twenty-one game left in static state from before, shows the playing UI and starts
 * closing the loading screen. Every frame Update advances the entity, then the player, then the
 * darts game. Twenty-one is moved on by calls and messages instead. The remaining public methods
 * are the UI's entry points for the mini-games, the shop and the player. Quit leaves through a
 * loading screen.
 */
using UnityEngine;
using System.Collections;

public class GameCtrl : MonoBehaviour
{
	public CameraCtrl cameraCtrl;

	[HideInInspector]
	public GameCtrlEntity gameCtrlEntity;
	[HideInInspector]
	public MissionEntity m_MissionEntity;
	[HideInInspector]
	public MyCtrlPlayer m_pCtrlPlayer;

	[HideInInspector]
	public bool isHoldingGun = false;

	// Who opened the darts table: a retry reopens it as DartUI, leaving goes back here
	private UIWindows dartCaller = UIWindows.PlayingUI;

	private static GameCtrl instance;


	public static GameCtrl GetInstance()
	{
		return instance;
	}

	public static void SetTimeScale(float scale)
	{
		Time.timeScale = scale;
	}

	public static void RecoverTimeScale()
	{
		Time.timeScale = 1;
	}


	void Awake()
	{
		instance = this;

		gameCtrlEntity = new GameCtrlEntity(this);
		m_MissionEntity = new MissionEntity();
		m_pCtrlPlayer = new MyCtrlPlayer();

		// DartCtrl and TwentyOneCtrl keep static state across scene loads, so a game still running
		// from a previous scene is stopped here.
		DartCtrl.Stop();
		TwentyOneCtrl.Stop();

		UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_PlayingUI_Show, null);
		// The coroutine runs only once per Awake. It does nothing when the loading screen is
		// already inactive.
		StartCoroutine(WaitingToCloseLoading());
	}

	void OnDestroy()
	{
		// The instance is cleared only when it is this object, so a GameCtrl that has already
		// taken its place stays registered.
		if (instance == this)
		{
			instance = null;
		}
	}

	IEnumerator WaitingToCloseLoading()
	{
		UI_Loading loading = UI_Manage.GetInstance().uiCommon.uiLoading;
		if (loading.gameObject.active)
		{
			// This pushes the loading bar to full at the quick speed. The coroutine then waits one
			// frame at a time until the bar reports finished, and only after that hides it.
			loading.SetCurrentProgress(LoadingVecolity.quick, 1f);
			while (!loading.GetLoadingFinished())
			{
				yield return null;
			}
			UI_Manage.GetInstance().uiCommon.Hide(UICommonType.Loading);
		}
	}

	void Update()
	{
		gameCtrlEntity.MyUpdate();
		m_pCtrlPlayer.Update();
		// Only darts needs a per-frame update. Twenty-one moves on through direct calls and player
		// messages.
		DartCtrl.Update();
	}


	public void Quit(GameScenes scene, SceneState state)
	{
		// Time.timeScale is global and stays set across scene loads. It is reset here so that a 0
		// left by DartGameOverRetry does not freeze the next scene.
		SetTimeScale(1);
		UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_PlayingUI_Hide, null);
		UI_Manage.GetInstance().uiCommon.Show(UICommonType.Loading, null);
		GameSceneCtrl.LoadingScene(scene, state);
	}


	// Darts
	public void AcceptDartGame()
	{
		UI_Dart_Creator dartCreator = UI_Manage.GetInstance().uiDartCreator;
		// The caller is stored when the game starts, because the darts UI's whichCallMe can change
		// before the game ends.
		dartCaller = MonoInstance<UI_Dart>.instance.uiPara.whichCallMe;
		DartCtrl.StartGame(dartCreator.GetBetNumber(), dartCreator.GetPlayerNumber());
		dartCreator.SetCurrentWindow(DartWindows.Shooting, dartCaller);
	}

	public void DartGameGiveUp()
	{
		MonoInstance<UI_Dart>.instance.uiDartShooting.uiGiveUp.Hide(true);
		DartCtrl.GiveUpGame();
	}

	public void DartGameOverRetry()
	{
		// This restores the original caller on the darts UI and pauses time with a scale of 0.
		MonoInstance<UI_Dart>.instance.uiPara.whichCallMe = dartCaller;
		DartCtrl.Stop();
		SetTimeScale(0);
	}

	public void DartGameOverLeave()
	{
		DartCtrl.Stop();

		UIDartPara para = MonoInstance<UI_Dart>.instance.uiPara;
		// Nothing is hidden unless the game-over window is the one being shown.
		if (para.showWhich == DartWindows.GameOver)
		{
			UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_Dart_Hide, null);
			UI_Manage.GetInstance().uiCommon.Hide(UICommonType.Coin_Gem);
			BackToCaller(para.whichCallMe);
		}
	}


	// Twenty-one
	public void AcceptTwentyOneGame()
	{
		UI_Manage.GetInstance().uiTwentyOneCreator.SetCurrentWindow(TwentyOneWindows.Playing);
		TwentyOneCtrl.Retry();
	}

	public void TwentyOneGameOverLeave()
	{
		TwentyOneCtrl.Stop();

		UI_TwentyOne uiTwentyOne = MonoInstance<UI_TwentyOne>.instance;
		if (uiTwentyOne.gameObject.active)
		{
			UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_TwentyOne_Hide, null);
			UI_Manage.GetInstance().uiCommon.Hide(UICommonType.Coin_Gem);
			BackToCaller(uiTwentyOne.uiPara.whichCallMe);
		}
	}

	private void BackToCaller(UIWindows whichCallMe)
	{
		// Only a PlayingUI caller gets its common UI and buttons back. Any other caller is left as
		// it is.
		if (whichCallMe == UIWindows.PlayingUI)
		{
			UI_Manage.GetInstance().uiPlayingUICreator.ShowUICommon();
			UI_Manage.GetInstance().uiPlayingUICreator.EnableButtons();
		}
	}


	// Shop
	public void ChangeClothes(ClothesType type, int id)
	{
		m_pCtrlPlayer.ChangeClothes(type, id);
	}

	public void ChangeHorse(int id)
	{
		m_pCtrlPlayer.ChangeHorse(id);
	}

	public void BuyedBullets()
	{
		m_pCtrlPlayer.m_dMyCtrlPlayerData.ReadyToReloadBullets = true;
	}


	// Player
	public void SetIsHoldingGun(bool b)
	{
		isHoldingGun = b;
	}

	public void SetIsShooting(bool b)
	{
	}
}
