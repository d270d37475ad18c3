/*
 * Walks through the shop from the main menu and from the fight HUD: choosing, buying and equipping
 * guns and clothes, buying supplies up to their limits, opening chests, and the free-shotgun
 * tutorial. Item finds a list entry by its displayed name, and Tap clicks one of its buttons and
 * then runs three frames, so entries are looked up again after each tab change. Gold and saved
 * counts are checked after purchases, and the first test resets the engine to see what was saved.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopTests : GameTest
{
	static UI_Shop_EquipmentItem Item(string name)
	{
		// First throws when no entry in the grid shows that name, so a wrong open tab fails the
		// test here.
		return UI_Shop.instance.uiEquipmentList.uiGrid.GetComponentsInChildren<UI_Shop_EquipmentItem>().First(i => i.labelName.text == name);
	}

	static void Tap(Component button)
	{
		// The button's name is the failure message when the click is refused.
		Assert.True(UICamera.Click(button.gameObject), button.name);
		EngineHost.RunFrames(3);
	}

	[Fact]
	public void StoreButtonOpensTheShopWhereBoughtAndEquippedItemsLast()
	{
		GameDataSave.SaveGold(6000);
		Boot();
		Click("Store");
		Assert.Equal("CLOTHES", UI_Shop.instance.uiEquipmentList.lTypeName.text);
		Click("Gun");
		Tap(Item("Twin Colts").buttonBackground);
		Assert.Equal("Twin Colts", UI_Shop.instance.uiPentagon.labelName.text);
		Tap(Item("Twin Colts").buttonBuy);
		Tap(Item("Twin Colts").buttonEquip);
		Assert.True(Item("Twin Colts").objectEquiped.activeSelf);
		Click("Horse");
		Tap(Item("Mustang").buttonBuy);
		// The gold left does not buy the Mustang; the UI_Store window opens instead, and after the
		// reset below horse 1 is still not owned.
		Assert.True(IsShown("UI_Store"));
		Click("UI_Store/Back");
		Click("Clothes");
		Tap(Item("Stetson").buttonBuy);
		// While its buttons are disabled, Equip refuses a click; after EnableButtons it works
		// again.
		Item("Stetson").DisableButtons();
		Assert.False(UICamera.Click(Item("Stetson").buttonEquip.gameObject));
		Item("Stetson").EnableButtons();
		Tap(Item("Stetson").buttonEquip);
		Assert.Equal("Stetson / Old Shirt / Old Jeans", UI_Shop.instance.uiClothesInfo.labelName.text);
		Click("UI_Shop/Back");
		EngineHost.Wait(1f);
		Assert.True(IsShown("UI_MainMenu"));
		Assert.False(IsShown("UI_Shop"));
		Assert.Empty(EngineHost.Errors);

		// The engine is reset without clearing PlayerPrefs, so the ids, ownership and the 500 gold
		// left out of 6000 show what the purchases wrote to the save.
		EngineHost.Reset();
		MyPlayerRealtimeData player = MyPlayerLoader.GetMyPlayerRealtimeData();
		Assert.Equal(new[] { 101, 3 }, new[] { player.pistol_ID, player.head_ID });
		Assert.True(GunLoader.GetGunRealtimeData(101).own && ClothesLoader.GetClothesRealtimeData(3).own);
		Assert.False(HorseLoader.GetHorseRealtimeData(1).own);
		Assert.Equal(500, GameDataSave.Gold);
	}

	[Fact]
	public void SuppliesFillUpToTheMaximumAndChestsOpen()
	{
		// The gem price is changed before the tab opens and restored afterwards, yet the label
		// still reads 5, so the list takes its prices when it is built.
		BloodLoader.GetBloodOriData(1).price_gem = 5;
		Boot();
		Click("Store");
		Click("Supplies");
		BloodLoader.GetBloodOriData(1).price_gem = 0;
		Assert.Equal("5", Item("Big Blood Vial").labelMoney.text);
		UI_Shop_EquipmentItem pistol = Item("Pistol Ammo"), vial = Item("Blood Vial");
		Tap(pistol.buttonBuy);
		Tap(pistol.buttonBuy);
		// A third ammo buy at 60 bullets is refused with the package-full hint, and a vial then
		// costs 100, taking gold from 700 to 600.
		Assert.Equal(new[] { 60, 700 }, new[] { GameDataSave.PistolBullet, GameDataSave.Gold });
		Tap(pistol.buttonBuy);
		Assert.Equal(MyString.PackageIsFull, UI_Manage.GetInstance().uiCommon.uiWordHints.uiLabel.text);
		Tap(vial.buttonBuy);
		Assert.Equal(new[] { 3, 600 }, new[] { GameDataSave.MinBloodCurNum, GameDataSave.Gold });
		// With vials at 5 and then gold at 50, neither the vial nor the shells are bought: the
		// counts and gold stay the same and the store window appears.
		GameDataSave.MinBloodCurNum = 5;
		Tap(vial.buttonBuy);
		GameDataSave.SaveGold(50);
		Tap(Item("Shotgun Shells").buttonBuy);
		Assert.Equal(new[] { 5, 10, 50 }, new[] { GameDataSave.MinBloodCurNum, GameDataSave.ShotgunBullet, GameDataSave.Gold });
		Assert.True(IsShown("UI_Store"));
		Click("UI_Store/Back");

		GameDataSave.SaveGold(1000);
		Click("Box");
		Tap(Item("Wooden Chest").buttonBuy);
		// The wooden chest leaves 800 of the 1000 gold and adds one opened chest to the
		// achievement counter.
		Assert.Equal("300 GOLD", UI_Shop.instance.uiBoxOpen.labelState.text);
		Assert.Equal(new[] { 800, 1 }, new[] { GameDataSave.Gold, AchievementLoader.GetAchievementRealtimeData().open_chest_num });
		// A pending bronze reward makes Open usable; it adds 800 gold, from 800 to 1600, and
		// clears the flag.
		BoxLoader.GetBoxRealtimeData().HasLaterRewardBronze = true;
		Tap(UI_Shop.instance.uiBoxOpen.buttonClose);
		Tap(Item("Bronze Chest").buttonOpen);
		Assert.Equal(1600, GameDataSave.Gold);
		Assert.False(BoxLoader.GetBoxRealtimeData().HasLaterRewardBronze);
		Tap(Item("Silver Chest").buttonBuy);
		Assert.True(IsShown("UI_Store"));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void HudShopTutorialGivesTheFreeShotgunToTheHud()
	{
		Fight();
		Click("UI_PlayingUI/Shop");
		Click("Gun");
		UI_Shop_EquipmentItem shotgun = Item("Coach Shotgun");
		Assert.True(shotgun.labelFree.gameObject.activeSelf);
		// During the tutorial the other guns' Buy buttons are hidden, and dragging to the shotgun
		// shows the tutorial hint.
		Assert.False(Item("Twin Colts").buttonBuy.gameObject.activeSelf);
		UICamera.Drag(shotgun.gameObject, new Vector2(-550, 0));
		EngineHost.RunFrames(3);
		Assert.Equal("Buy this gun for free, then equip it!", UI_Manage.GetInstance().uiCommon.uiWordHints.uiLabel.text);
		Tap(shotgun.buttonBuy);
		Tap(shotgun.buttonEquip);
		Assert.True(GameDataSave.TutorialStoreFinshed);
		// The shotgun costs nothing, so gold is still 1000.
		Assert.Equal(1000, GameDataSave.Gold);
		Click("UI_Shop/Back");
		EngineHost.Wait(1f);
		Assert.Equal("Coach Shotgun", UI_PlayingUI.instance.labelWeapon.text);
		Assert.Equal("10", UI_PlayingUI.instance.labelBullet.text);
		// The Blood add button opens the shop again, this time on the supplies tab.
		Click("Blood/BloodAdd");
		Assert.Equal("SUPPLIES", UI_Shop.instance.uiEquipmentList.lTypeName.text);
		Assert.Empty(EngineHost.Errors);
	}
}
