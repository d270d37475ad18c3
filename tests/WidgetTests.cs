/*
 * Checks UI widgets that run on timers or frames: window close animations, timed word hints, the
 * logo scroll, scaling in the character list, the mission timer, screen colour flashes, the
 * loading spinner and the shop's pentagon mesh. Each test moves EngineHost time forward with Wait
 * or RunFrames and asserts what is shown before and after a widget's timing ends. Private state,
 * such as the logo's scroll offset, is read through reflection.
 */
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
		// Escape closes the settings window, but it is still shown after three frames while its
		// out animation plays, and gone after half a second.
		EngineHost.PressKey(KeyCode.Escape);
		EngineHost.RunFrames(3);
		Assert.True(IsShown("UI_Setting"));
		EngineHost.Wait(0.5f);
		Assert.False(IsShown("UI_Setting"));
		UI_WordsHints hints = UI_Manage.GetInstance().uiCommon.uiWordHints;
		// A hint given 1 is still shown at 0.9 seconds and gone by 1.5, so the second argument
		// works as its duration.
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
		// Two and a half seconds after a reset, the offset's x lies between -0.2 and 0.
		Assert.InRange(((Vector2)offset.GetValue(logo)).x, -0.2f, 0.0f);
		UI_Manage.GetInstance().HandleMessage(UI_Manage_Message.UMM_Character_Show, null); // UIScale: the centred item biggest
		EngineHost.RunFrames(3);
		// Scale falls with distance from the centre: the centred Fox at 1, then Deer at 0.65 and
		// Bear at 0.3, each checked to three decimals.
		Assert.Equal(1f, EngineHost.Find("Scroll/Grid/Fox").transform.localScale.x, 3);
		Assert.Equal(0.65f, EngineHost.Find("Scroll/Grid/Deer").transform.localScale.x, 3);
		Assert.Equal(0.3f, EngineHost.Find("Scroll/Grid/Bear").transform.localScale.x, 3);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void TimeLeftInTheHudCountsDownThenFailsTheMission()
	{
		GameDataSave.HasPlayedTutorial = true;
		Fight();
		// A main mission is accepted first so that the timer running out has a mission to fail.
		MissionCtrl.GetInstance().AcceptMission(MissionUnlockType.Main, 0);
		UI_TimeLeft time = UI_PlayingUI.instance.transform.Find("TimeLeft").GetComponent<UI_TimeLeft>();
		time.SetTimeLeft(61);
		// 61 seconds shows as 00 hours, 01 minute and 01 second; two seconds later the seconds
		// label reads 59.
		Assert.Equal("00 01 01", time.labelTimeHour.text + " " + time.labelTimeMinute.text + " " + time.labelTimeSecond.text);
		EngineHost.Wait(2);
		Assert.Equal("59", EngineHost.Find("UI_PlayingUI/TimeLeft/Second").GetComponent<UILabel>().text);
		// From 1 second the timer reaches 00 within 1.5 seconds, and the mission window opens.
		time.SetTimeLeft(1);
		EngineHost.Wait(1.5f);
		Assert.Equal("00", time.labelTimeSecond.text);
		Assert.True(IsShown("UI_MissionRelate"));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void ScreenEffectShowsEachScreenThenHidesIt()
	{
		Boot();
		UI_ScreenEffect effect = EngineHost.Find("UI_ScreenEffect").GetComponent<UI_ScreenEffect>();
		// Every ScreenColorEffect value needs a child of the same name under UI_ScreenEffect,
		// shown within three frames and hidden again after 0.6 seconds.
		foreach (ScreenColorEffect color in System.Enum.GetValues(typeof(ScreenColorEffect)))
		{
			effect.ShowScreenEffect(color);
			EngineHost.RunFrames(3);
			Assert.True(IsShown("UI_ScreenEffect/" + color), color.ToString());
			EngineHost.Wait(0.6f);
			Assert.False(IsShown("UI_ScreenEffect/" + color), color.ToString());
		}
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void SpinnerTurnsWhileLoadingAndShopDrawsThePentagon()
	{
		// Host.Boot without Boot's wait leaves the loading screen up, so the spinner can be
		// measured: three frames turn it by 350 degrees modulo 360, checked to one decimal.
		Host.Boot();
		Transform spinner = EngineHost.Find("UI_Common/Loading/Spinner").transform;
		float z = spinner.localEulerAngles.z;
		EngineHost.RunFrames(3);
		Assert.Equal((z + 350f) % 360f, spinner.localEulerAngles.z, 1);
		EngineHost.Wait(1f);
		Click("Store");
		Click("Gun");
		GameObject chart = EngineHost.Find("UI_Shop/Pentagon/Chart");
		// Nine triangle indices make three triangles in the pentagon chart's mesh.
		Assert.Equal(9, chart.GetComponent<MeshFilter>().sharedMesh.triangles.Length);
		Assert.NotNull(chart.GetComponent<MeshRenderer>().sharedMaterial);
		Assert.Empty(EngineHost.Errors);
	}
}
