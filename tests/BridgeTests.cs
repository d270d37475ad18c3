/*
 * Checks the game's link to its ad, video and payment SDKs through the test versions of those
 * SDKs, which record the videos, full-screen ads and alerts they were asked to show and pay only
 * for a purchase that was set to succeed. Touches, clicks and waits drive the game; assertions
 * read the recorded lists and the saved gold, gems and NoAds preference.
 */
using com.cowboy.interact;
using com.oldaimport;
using edccom.mostold;
using UnityEngine;
using Xunit;

public class BridgeTests : GameTest
{
	/// <summary>
	/// Touch needs one frame to run before its effect can be checked.
	/// </summary>
	static void TouchAt(float x, float y)
	{
		EngineHost.Touch(x, y);
		EngineHost.RunFrames(1);
	}

	[Fact]
	public void VideoIconTouchPlaysVideoAndRewards()
	{
		Boot();
		AriLienOld.shownVideos.Clear();
		TouchAt(640, 453);	// the main menu's title icon: a video, no reward set
		Assert.Equal("100000", AriLienOld.shownVideos[0]);
		Assert.Equal(20, GameDataSave.Gem);
		// Video icon 3 rewards 20 gems, but only for a touch on the icon itself; a touch in the
		// corner gives nothing.
		Adunion4Unity.Instance.ShowVideoIcon3();
		TouchAt(10, 10);
		Assert.Equal(20, GameDataSave.Gem);
		TouchAt(1150, 286);
		Assert.Equal(40, GameDataSave.Gem);
		Assert.Equal("40", UI_Manage.GetInstance().uiCommon.uiBackMoneyBlood.labelGem.text);
		Assert.Equal("Congratulations! Get Reward, Diamond: 20", AriLienOld.lastAlert);
		// Video icon 4 rewards gold at the same spot, and once the icon is hidden the same touch
		// rewards nothing.
		Adunion4Unity.Instance.ShowVideoIcon4();
		TouchAt(1150, 286);
		Assert.Equal(2000, GameDataSave.Gold);
		Adunion4Unity.Instance.HiddenVideoIcon();
		TouchAt(1150, 286);
		Assert.Equal(2000, GameDataSave.Gold);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void FullScreenAdsNowDelayedOrNotWithNoAds()
	{
		Boot();
		AriLienOld.shownFullAds.Clear();
		Click("Achievement");
		Assert.Equal(new[] { "23" }, AriLienOld.shownFullAds);
		// A delayed full-screen ad has not shown after 4.5 s but has after 5.5 s.
		AdVedioCallBack.Instance.ShowDelayFullScreen("11");
		EngineHost.Wait(4.5f);
		Assert.DoesNotContain("11", AriLienOld.shownFullAds);
		EngineHost.Wait(1f);
		Assert.Contains("11", AriLienOld.shownFullAds);
		// Cancelling right after the request keeps ad "5" from showing, and with NoAds set to 1 ad
		// "14" is skipped too, so only "23" and "11" are recorded.
		AdVedioCallBack.Instance.ShowDelayFullScreen("5");
		AdVedioCallBack.Instance.CancelPauseAd();
		EngineHost.Wait(1f);
		PlayerPrefs.SetInt("NoAds", 1);
		Adunion4Unity.Instance.ShowFullScreenAd("14");
		Assert.Equal(new[] { "23", "11" }, AriLienOld.shownFullAds);
	}

	[Fact]
	public void StoreCreditsOnlyPaidPacksAndPaysOffAds()
	{
		Boot();
		Click("Store");
		Click("GemAdd");
		Assert.True(IsShown("UI_Store"));
		// Pack1 is clicked with no paid answer set, so the gems stay at 20; AnswerNextPaid makes
		// only the next purchase succeed.
		Click("GemPacks/Pack1");
		Assert.Equal(20, GameDataSave.Gem);
		PayLikeOldst.AnswerNextPaid();
		Click("GemPacks/Pack0");
		Assert.Equal(80, GameDataSave.Gem);
		Click("GoldTab");
		PayLikeOldst.AnswerNextPaid();
		Click("GoldPacks/Pack0");
		Assert.Equal(6000, GameDataSave.Gold);
		// The first gold pack does not set NoAds, while Pack1 does, along with adding gold: 6000
		// becomes 36000.
		Assert.Equal(0, PlayerPrefs.GetInt("NoAds", 0));
		PayLikeOldst.AnswerNextPaid();
		Click("GoldPacks/Pack1");
		Assert.Equal(36000, GameDataSave.Gold);
		Assert.Equal("36000", UI_Manage.GetInstance().uiCommon.uiBackMoneyBlood.labelGold.text);
		Assert.Equal(1, PlayerPrefs.GetInt("NoAds", 0));
		Click("UI_Store/Back");
		EngineHost.Wait(0.5f);
		Assert.False(IsShown("UI_Store"));
		Assert.True(IsShown("UI_Shop"));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void SpecialOfferBoughtOnlyWhenPaid()
	{
		Boot();
		Click("SpecialOffer");
		Assert.Equal("Gunslinger Pack", EngineHost.Find("UI_SpecialOffer/Name").GetComponent<UILabel>().text);
		Click("Buy");
		Assert.Equal(20, GameDataSave.Gem);
		PayLikeOldst.AnswerNextPaid();
		Click("Buy");
		EngineHost.Wait(0.5f);
		Assert.Equal(120, GameDataSave.Gem);
		Assert.Equal(11000, GameDataSave.Gold);
		Assert.False(IsShown("UI_SpecialOffer"));
		Assert.False(IsShown("UI_MainMenu/SpecialOffer"));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void ExitYesAsksTheSdkToExit()
	{
		Boot();
		// Hiding the boot-time full-screen ad first lets Escape reach the exit dialog instead of
		// closing the ad.
		AndroidInteract.hideFullScreenSmall();
		AriLienOld.exitDialog = null;
		EngineHost.PressKey(KeyCode.Escape);
		EngineHost.RunFrames(3);
		Click("UI_Exit/Yes");
		EngineHost.Wait(0.5f);
		Assert.False(IsShown("UI_Exit"));
		Assert.NotNull(AriLienOld.exitDialog);
		Assert.Empty(EngineHost.Errors);
	}
}
