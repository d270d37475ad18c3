/*
 * Presses and releases HUD controls during the first fight and checks the player's weapon,
 * ammunition and horse state afterwards. The frame count given to Press is how long each hold or
 * release runs before its assertions. The tests cover drawing, shooting, reloading and holstering
 * the gun, riding and calling a horse, the knife when the pistol is empty, and shooting from
 * horseback.
 */
using UnityEngine;
using Xunit;

public class PlayerStateTests : GameTest
{
	static MyCtrlPlayer P { get { return GameCtrl.GetInstance().m_pCtrlPlayer; } }

	/// <summary>
	/// Presses or releases a control under UI_PlayingUI, then runs the given number of frames so
	/// the press lasts that long.
	/// </summary>
	static void Press(string name, bool down, int frames)
	{
		UICamera.Press(EngineHost.Find("UI_PlayingUI/" + name), down);
		EngineHost.RunFrames(frames);
	}

	[Fact]
	public void HudDrawsShootsReloadsHolstersAndRides()
	{
		Fight();
		MyCtrlPlayer p = P;
		Press("Shoot", true, 50);
		Assert.True(p.ctrlPlayer.IsHoldingGun());
		Assert.True(GameCtrl.GetInstance().isHoldingGun);
		// After fifty held frames the clip holds 5 and the saved pistol total is 29; the reload
		// below brings the clip to 6 and leaves that total at 29.
		Assert.Equal(5, p.ctrlPlayer.GetClipBullets());
		Assert.Equal(29, GameDataSave.PistolBullet);
		Assert.Equal("29", EngineHost.Find("UI_PlayingUI/Bullet").GetComponent<UILabel>().text);
		// After 180 frames with Shoot released, the gun has been put away in both the player and
		// the controller.
		Press("Shoot", false, 180);
		Assert.False(p.ctrlPlayer.IsHoldingGun());
		Assert.False(GameCtrl.GetInstance().isHoldingGun);
		Click("UI_PlayingUI/Reload");
		EngineHost.RunFrames(60);
		Assert.Equal(6, p.ctrlPlayer.GetClipBullets());
		Assert.Equal(29, GameDataSave.PistolBullet);
		Click("UI_PlayingUI/Horse");
		EngineHost.RunFrames(30);
		Assert.True(p.isOnHorse);
		Vector3 at = p.myHorse.transform.position;
		Press("Joystick", true, 10);
		Assert.Equal(RunWithHorseStates.Running, p.m_dMyCtrlPlayerData.currentRunWithHorseStates);
		Assert.True(Vector3.Distance(at, p.myHorse.transform.position) > 2);
		Press("Joystick", false, 30);
		Assert.Equal(RunWithHorseStates.Idle, p.m_dMyCtrlPlayerData.currentRunWithHorseStates);
		Click("UI_PlayingUI/Horse");
		EngineHost.RunFrames(30);
		Assert.False(p.isOnHorse);
		MyPlayerLoader.GetMyPlayerRealtimeData().horse_ID = -1; // far from a horse he does not own, he cannot call it
		// The joystick is held at this touch position for thirty frames to walk away before Horse
		// is clicked again.
		UICamera.touchPos = new Vector2(160, 240);
		Press("Joystick", true, 30);
		Press("Joystick", false, 1);
		Click("UI_PlayingUI/Horse");
		Assert.False(p.isOnHorse);
		Assert.Equal(MyString.NoHorse, UI_Manage.GetInstance().uiCommon.uiWordHints.uiLabel.text);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void KnifeWithoutBulletsAndShootingFromTheHorse()
	{
		// With the pistol empty before the fight, Shoot brings out the knife and not the gun; the
		// bullets are then set to 3, and after the mounted hold both the clip and the saved total
		// read 2.
		GameDataSave.PistolBullet = 0;
		Fight();
		MyCtrlPlayer p = P;
		Press("Shoot", true, 10);
		Assert.True(p.ctrlPlayer.knife.activeSelf);
		Assert.False(p.ctrlPlayer.gun.activeSelf);
		Press("Shoot", false, 90);
		Assert.False(p.ctrlPlayer.knife.activeSelf);
		GameDataSave.PistolBullet = 3;
		Click("UI_PlayingUI/Horse");
		EngineHost.RunFrames(30);
		Press("Shoot", true, 60);
		Assert.True(p.isOnHorse && p.ctrlPlayer.IsHoldingGun());
		Assert.Equal(2, p.ctrlPlayer.GetClipBullets());
		Assert.Equal(2, GameDataSave.PistolBullet);
		Assert.Empty(EngineHost.Errors);
	}
}
