/*
 * Opens the in-fight map from the HUD and checks its backpack tabs, the item detail window, the
 * trip to the store and back, and the tutorial highlighting of its buttons. Both tests start from
 * the first fight through OpenMap, so the item counts are those of a new player.
 */
using UnityEngine;
using Xunit;

public class MapTests : GameTest
{
	static void OpenMap()
	{
		Fight();
		Click("UI_PlayingUI/Map");
	}

	/// <summary>
	/// Reads the count label of a backpack slot; what the count means depends on the open tab,
	/// potions at first and bullets after the Bullet tab.
	/// </summary>
	static string Num(int item)
	{
		return EngineHost.Find("BackPack/Item" + item + "/Num").GetComponent<UILabel>().text;
	}

	[Fact]
	public void HudMapShowsTheBackpackTabsAndGoesBack()
	{
		OpenMap();
		Assert.True(IsShown("UI_Map"));
		// The open map pauses the game: timeScale stays 0 until the map closes and then returns to
		// 1.
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal("2/5", Num(0));
		// Health is set below full before Use, and the potion count then falls from 2/5 to 1/5.
		MyPlayerLoader.GetMyPlayerRealtimeData().current_blood = 50;
		Click("Item0/Use");
		Assert.Equal("1/5", Num(0));
		Click("BackPack/Bullet");
		Assert.Equal("30/60", Num(0));
		Assert.Equal("10/30", Num(2));
		Assert.False(IsShown("BackPack/Item3"));
		Click("BackPack/GunPart");
		Assert.Equal("GunPart1", EngineHost.Find("Item0/Name").GetComponent<UILabel>().text);
		Click("BackPack/AniSkin");
		Assert.Equal("x0", Num(4));
		Click("BackPack/Item4");
		Assert.Equal("CheetahSkin", EngineHost.Find("Expand/Name").GetComponent<UILabel>().text);
		Click("Expand/Close");
		Click("UI_Map/Store");
		EngineHost.Wait(1f);
		Assert.False(IsShown("UI_Map"));
		Assert.Equal("CLOTHES", UI_Shop.instance.uiEquipmentList.lTypeName.text);
		Click("UI_Shop/Back");
		EngineHost.Wait(1f);
		Assert.True(IsShown("UI_Map"));
		Click("BackMoneyBlood/Back");
		EngineHost.Wait(1f);
		Assert.False(IsShown("UI_Map"));
		Assert.Equal(1f, Time.timeScale);
		Assert.True(GameDataSave.TutorialMapFinshed);
		Assert.True(UI_PlayingUI.instance.buttonMap.isEnabled);
		Click("UI_PlayingUI/Map"); // the map step ended: no tutorial words come back
		Click("BackMoneyBlood/Back");
		Assert.False(IsShown("UI_Common/Tutorial"));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void TutorialStepsRaiseAndDropTheirButtons()
	{
		OpenMap();
		UI_Map map = UI_Map.instance;
		GameObject use = map.uiBackPackCtrl.uiMapList[0].objectButtonUse, back = EngineHost.Find("BackMoneyBlood/Back");
		map.SetTutorialStep(UIMapTutorialStep.Step_ClickUseBlood);
		// The current step's button gets a UIPanel at depth 22; the next step removes it only
		// after a frame, so a frame runs before the Null check.
		Assert.Equal(22, use.GetComponent<UIPanel>().depth);
		map.SetTutorialStep(UIMapTutorialStep.Step_ClickBack);
		EngineHost.RunFrames(1);
		Assert.Null(use.GetComponent<UIPanel>());
		Assert.Equal(22, back.GetComponent<UIPanel>().depth);
		map.SetTutorialStep(UIMapTutorialStep.Step_Recoiver);
		EngineHost.RunFrames(1);
		Assert.Null(back.GetComponent<UIPanel>());
		UI_Tutorial tutorial = UI_Manage.GetInstance().uiCommon.uiTutorial;
		tutorial.SetTutorialShow(TutorialStep.MapItem0_Expand);
		// A touch anywhere moves the tutorial from the item-expand step to FinishedAll.
		EngineHost.Touch(100, 100);
		EngineHost.RunFrames(1);
		Assert.Equal(TutorialStep.FinishedAll, tutorial.GetCurStep());
		Assert.Empty(EngineHost.Errors);
	}
}
