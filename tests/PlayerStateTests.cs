using UnityEngine;
using Xunit;

public class PlayerStateTests : GameTest
{
	MyCtrlPlayer p;

	void Fight()
	{
		DiedMissionTests.Fight();
		p = GameCtrl.GetInstance().m_pCtrlPlayer;
	}

	string State() { return p.GetFSM().CurrentState().GetType().Name; }

	static void Press(string name, bool down, int frames)
	{
		UICamera.Press(EngineHost.Find("UI_PlayingUI/" + name), down);
		EngineHost.RunFrames(frames);
	}

	[Fact]
	public void HudDrawsShootsReloadsHolstersAndRides()
	{
		Fight();
		Press("Shoot", true, 50);
		Assert.Equal("ShootWithoutHorseState", State());
		Assert.Equal(5, p.ctrlPlayer.GetClipBullets());
		Assert.Equal(29, GameDataSave.PistolBullet);
		Assert.Equal("29", EngineHost.Find("UI_PlayingUI/Bullet").GetComponent<UILabel>().text);
		Press("Shoot", false, 180);
		Assert.Equal("RunWithoutHorseState", State());
		Assert.False(p.ctrlPlayer.IsHoldingGun());
		Assert.False(GameCtrl.GetInstance().isHoldingGun);
		Click("UI_PlayingUI/Reload");
		EngineHost.RunFrames(60);
		Assert.Equal(6, p.ctrlPlayer.GetClipBullets());
		Assert.Equal(29, GameDataSave.PistolBullet);
		Click("UI_PlayingUI/Horse");
		EngineHost.RunFrames(30);
		Assert.Equal("RunWithHorseState", State());
		Assert.True(p.isOnHorse);
		Vector3 at = p.myHorse.transform.position;
		Press("Joystick", true, 10);
		Assert.Equal(RunWithHorseStates.Running, p.m_dMyCtrlPlayerData.currentRunWithHorseStates);
		Assert.True(Vector3.Distance(at, p.myHorse.transform.position) > 2);
		Press("Joystick", false, 30);
		Assert.Equal(RunWithHorseStates.Idle, p.m_dMyCtrlPlayerData.currentRunWithHorseStates);
		Click("UI_PlayingUI/Horse");
		EngineHost.RunFrames(30);
		Assert.Equal("RunWithoutHorseState", State());
		Assert.False(p.isOnHorse);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void KnifeWithoutBulletsAndShootingFromTheHorse()
	{
		GameDataSave.PistolBullet = 0;
		Fight();
		Press("Shoot", true, 10);
		Assert.Equal("KnifeAttackState", State());
		Assert.True(p.ctrlPlayer.knife.activeSelf);
		Assert.False(p.ctrlPlayer.gun.activeSelf);
		Press("Shoot", false, 90);
		Assert.Equal("RunWithoutHorseState", State());
		Assert.False(p.ctrlPlayer.knife.activeSelf);
		GameDataSave.PistolBullet = 3;
		Click("UI_PlayingUI/Horse");
		EngineHost.RunFrames(30);
		Press("Shoot", true, 60);
		Assert.Equal("ShootWithHorseState", State());
		Assert.Equal(2, p.ctrlPlayer.GetClipBullets());
		Assert.Equal(2, GameDataSave.PistolBullet);
		Assert.Empty(EngineHost.Errors);
	}
}
