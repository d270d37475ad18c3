using System.Reflection;
using UnityEngine;
using Xunit;

public class WidgetTests : GameTest
{
	[Fact]
	public void MenuWidgetsAnimateHintAndScroll()
	{
		Boot();
		Click("UI_MainMenu/Setting"); // UI_AnimationCtrl: out animation, then the window goes
		EngineHost.PressKey(KeyCode.Escape);
		EngineHost.RunFrames(3);
		Assert.True(IsShown("UI_Setting"));
		EngineHost.Wait(0.5f);
		Assert.False(IsShown("UI_Setting"));
		UI_WordsHints hints = UI_Manage.GetInstance().uiCommon.uiWordHints;
		hints.PlayDisappearAni("hi", 1);
		EngineHost.Wait(0.9f);
		Assert.True(IsShown("UI_Common/WordsHints"));
		EngineHost.Wait(0.6f);
		Assert.False(IsShown("UI_Common/WordsHints"));
		UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_Dart_Show, new UIDartPara(DartWindows.Ready2Enter, UIWindows.MainMenu));
		UI_Dart.instance.uiRounding.PlayAppearAni("Round 1", 1);
		EngineHost.Wait(0.9f);
		Assert.True(IsShown("UI_Dart/Rounding"));
		EngineHost.Wait(0.6f);
		Assert.False(IsShown("UI_Dart/Rounding"));
		UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_Dart_Hide, null);
		FieldInfo offset = typeof(UI_LogoScroll).GetField("offset", BindingFlags.NonPublic | BindingFlags.Instance);
		UI_LogoScroll logo = EngineHost.Find("UI_MainMenu/Logo").GetComponent<UI_LogoScroll>();
		logo.ResetScrolling();
		EngineHost.Wait(2.5f);
		Assert.InRange(((Vector2)offset.GetValue(logo)).x, -0.2f, 0.0f);
		UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_Character_Show, null); // UIScale: the centred item biggest
		EngineHost.RunFrames(3);
		Assert.Equal(1f, EngineHost.Find("Scroll/Grid/Fox").transform.localScale.x, 3);
		Assert.Equal(0.65f, EngineHost.Find("Scroll/Grid/Deer").transform.localScale.x, 3);
		Assert.Equal(0.3f, EngineHost.Find("Scroll/Grid/Bear").transform.localScale.x, 3);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void TimeLeftCountsDownThenFailsTheMission()
	{
		GameDataSave.HasPlayedTutorial = true;
		Boot();
		Click("UI_MainMenu/Start");
		EngineHost.Wait(2);
		MissionCtrl.GetInstance().AcceptMission(MissionUnlockType.Main, 0);
		GameObject go = new GameObject("TimeLeft");
		UI_TimeLeft time = go.AddComponent<UI_TimeLeft>();
		time.labelTimeHour = go.AddComponent<UILabel>();
		time.labelTimeMinute = new GameObject("M").AddComponent<UILabel>();
		time.labelTimeSecond = new GameObject("S").AddComponent<UILabel>();
		time.SetTimeLeft(61);
		Assert.Equal("00 01 01", time.labelTimeHour.text + " " + time.labelTimeMinute.text + " " + time.labelTimeSecond.text);
		EngineHost.Wait(2);
		Assert.Equal("59", time.labelTimeSecond.text);
		time.SetTimeLeft(1);
		EngineHost.Wait(1.5f);
		Assert.Equal("00", time.labelTimeSecond.text);
		Assert.True(IsShown("UI_MissionRelate"));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void ScreenEffectRoundAndPentagon()
	{
		GameObject go = new GameObject("Effect");
		UI_ScreenEffect effect = go.AddComponent<UI_ScreenEffect>();
		GameObject red = new GameObject("Red");
		red.transform.parent = go.transform;
		red.AddComponent<UISprite>();
		TweenAlpha alpha = red.AddComponent<TweenAlpha>();
		alpha.duration = 0.3f;
		effect.redScreen = red.AddComponent<UI_AnimationCtrl>();
		effect.redScreen.tweenAlpha = alpha;
		red.SetActiveRecursively(false);
		effect.ShowScreenEffect(ScreenColorEffect.Red);
		EngineHost.RunFrames(3);
		Assert.True(red.activeSelf);
		EngineHost.Wait(0.5f);
		Assert.False(red.activeSelf);
		go.AddComponent<UIRound>();
		EngineHost.Wait(0.5f);
		Assert.Equal(310f, go.transform.localEulerAngles.z, 0);
		UIPentagon pentagon = go.AddComponent<UIPentagon>();
		pentagon.meshFilter = go.GetComponent<MeshFilter>();
		pentagon.meshRender = go.GetComponent<MeshRenderer>();
		pentagon.largePoints = pentagon.smallPoints = new Transform[] { go.transform, go.transform, go.transform, go.transform, go.transform };
		EngineHost.RunFrames(1);
		Assert.Equal(9, pentagon.meshFilter.sharedMesh.triangles.Length);
		Assert.Empty(EngineHost.Errors);
	}
}
