/*
 * Drives the menu scene: seeding or loading the save, DataManager's stat and cost tables, new game
 * and continue, settings, the shop's tabs and pager, buying and equipping, and saved volumes.
 * Tests open the menu, send button messages by object name and check shown panels, button sprite
 * names and the comma-separated state strings in PlayerPrefs. In those strings, going by these
 * tests, -1 marks an item not owned, 0 one owned and 1 the equipped one, matching the sprites buy,
 * equip and equipped.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
	static string Sprite(string button) => Find(button).GetComponent<Image>().sprite.name;

	[Fact]
	public void M1_AFirstRunSeedsTheSaveAndTheMenuFadesInThenShowsTheCoins()
	{
		Engine.Load("Level1_menu");
		Engine.Run(0.5f);
		Image fade = Find("Fade").GetComponent<Image>();
		// Half a second in, the overlay is still fading and the loading panel is up, while the
		// first-run save is already seeded with item 1 equipped and suit and environment 1.
		Assert.True(fade.enabled && fade.color.a < 0.8f);
		Assert.True(Shown("LoadingPanel"));
		Assert.False(Shown("MainPanel"));
		Assert.Equal("1,-1,-1,-1,-1,-1,-1,-1,-1,-1", PlayerPrefs.GetString("weaponState"));
		Assert.Equal(1, PlayerPrefs.GetInt("currentEnvironment"));
		Assert.Equal(1, PlayerPrefs.GetInt("currentSuit"));
		Assert.Equal(new[] { 1, -1 }, DataManager.instance.suitStates.Take(2));
		// By 2.1 s the main panel replaces the loading panel, and the scrolling backdrop has moved
		// its texture offset.
		Engine.Run(1.6f);
		Assert.True(Shown("MainPanel"));
		Assert.False(Shown("LoadingPanel"));
		Assert.Equal("0", TextOf("TotalCoins"));
		Assert.True(Find("MenuBG").GetComponent<MeshRenderer>().material.mainTextureOffset.y > 0.2f);
	}

	[Fact]
	public void ALaterRunLoadsTheSaveInsteadOfSeedingIt()
	{
		// Suit state "0,1" makes suit 2 the equipped one and suit 1 merely owned, matching the
		// saved currentSuit.
		Saved(42, suits: "0,1,-1,-1,-1,-1,-1,-1,-1,-1");
		PlayerPrefs.SetInt("currentSuit", 2);
		PlayerPrefs.SetInt("currentEnvironment", 2);
		OpenMenu();
		Assert.Equal("42", TextOf("TotalCoins"));
		Assert.Equal(2, DataManager.instance.currentSelectedSuit);
		Assert.Equal(2, DataManager.instance.environment);
		Assert.Equal("equip", Sprite("Suit1"));
		Assert.Equal("equipped", Sprite("Suit2"));
	}

	[Fact]
	public void StatCurvesTruncateTheStatAndRoundTheUnroundedCost()
	{
		OpenMenu();
		DataManager data = DataManager.instance;
		// These values come from DataManager's curves, so any change to their formula, truncation
		// or rounding shows up here.
		Assert.Equal(new[] { 79, 125, 199 }, data.suitHP.Take(3));
		Assert.Equal(5000, data.suitHP[9]);
		Assert.Equal(4, data.suitCost[0]);
		Assert.Equal(7, data.weaponDamage[2]);
		Assert.Equal(8, data.weaponCost[2]);
		Assert.Equal(3, data.parachuteSP[0]);
		Assert.Equal("79", menuScript.instance.txt_hp[0].text);
	}

	[Fact]
	public void M2_NewGameShowsTheLoadingPanelAndLoadsTheGameASecondLater()
	{
		// A saved continue total of 7 is ignored by a new game, which starts at 0 coins; the scene
		// loads between 0.9 and 1.1 seconds.
		PlayerPrefs.SetInt("coinsOnContinue", 7);
		OpenMenu();
		Send("Menu", "newGameBtnClicked");
		Assert.True(Shown("LoadingPanel"));
		Engine.Run(0.9f);
		Assert.Null(Find("GameUI"));
		Engine.Run(0.2f);
		Assert.NotNull(Find("GameUI"));
		Assert.Null(Find("Menu"));
		Assert.Equal(0, mainUIScript.instance.Coins);
	}

	[Fact]
	public void M3_ContinueStartsWithTheCoinsOfTheLastRun()
	{
		PlayerPrefs.SetInt("coinsOnContinue", 7);
		OpenMenu();
		Send("Menu", "continueBtnClicked");
		Assert.True(Shown("LoadingPanel"));
		Engine.Run(1.2f);
		// Continue carries the saved 7 coins into the run.
		Assert.Equal(7, mainUIScript.instance.Coins);
	}

	[Fact]
	public void M4_TheLeaderboardAsksTheService()
	{
		OpenMenu();
		Send("Menu", "leaderBoardBtnClicked");
		Assert.Contains("leaderboard", output.ToString());
	}

	[Fact]
	public void M5_TheChosenBackdropIsSavedAndShownInTheGameAfterARestart()
	{
		OpenMenu();
		Send("Menu", "onSettingsBtnClicked");
		Assert.True(Shown("Settings"));
		// The chosen backdrop's button is scaled to 1.2 and the other to 1.
		Assert.Equal(1.2f, Find("Day").transform.localScale.x);
		Send("Menu", "backgroundNight");
		Assert.Equal(1.2f, Find("Night").transform.localScale.x);
		Assert.Equal(1f, Find("Day").transform.localScale.x);
		Send("Menu", "closeSettings");
		Assert.False(Shown("Settings"));
		// Restart saves and resets the engine, so the night backdrop in the run must come from the
		// saved file.
		Restart();
		OpenMenu();
		StartRun();
		Assert.True(Shown("NightBackdrop"));
		Assert.False(Shown("DayBackdrop"));
	}

	[Fact]
	public void M6_TheShopShowsItsRowsTabsAndPages()
	{
		OpenMenu();
		Send("Menu", "onShopBtnClicked");
		// Each tab shows one item at a time; the owned, equipped suit 1 hides its cost, while suit
		// 2 shows cost 6 and a buy button.
		Assert.True(Shown("Suit1"));
		Assert.False(Shown("Suit2"));
		Assert.False(Shown("SuitLeft"));
		Assert.Equal("Suit 1", menuScript.instance.txt_suitName[0].text);
		Assert.Equal("equipped", Sprite("Suit1"));
		Assert.False(menuScript.instance.txt_suitCost[0].gameObject.activeInHierarchy);
		Send("SuitPager", "nextElement");
		Assert.True(Shown("Suit2"));
		Assert.False(Shown("Suit1"));
		Assert.True(Shown("SuitLeft"));
		Assert.Equal("buy", Sprite("Suit2"));
		Assert.Equal("6", menuScript.instance.txt_suitCost[1].text);
		Assert.True(menuScript.instance.txt_suitCost[1].gameObject.activeInHierarchy);
		Send("SuitPager", "prevElement");
		Assert.True(Shown("Suit1"));
		Assert.False(Shown("SuitLeft"));
		Send("Menu", "onWeaponbtn");
		Assert.True(Shown("Weapon1"));
		Assert.False(Shown("Suit1"));
		Assert.Equal(0.3f, Find("WeaponTab").transform.localScale.x);
		Assert.Equal("3", menuScript.instance.txt_damage[0].text);
		Send("Menu", "onPerachutebtn");
		Assert.True(Shown("Parachute1"));
		Assert.False(Shown("Weapon1"));
		DataManager.instance.totalCoins = 12;
		Send("Menu", "closeShop");
		Assert.False(Shown("Shop"));
		Assert.Equal("12", TextOf("TotalCoins"));
	}

	[Fact]
	public void ThePagerStopsAtItsEndsAndHidesTheArrowThere()
	{
		OpenMenu();
		Send("Menu", "onShopBtnClicked");
		// Nine nexts reach Suit10 and hide the right arrow; a further next stays there, and the
		// same holds at Suit1 going back.
		for (int i = 0; i < 8; i++) Send("SuitPager", "nextElement");
		Assert.True(Shown("SuitRight"));
		Send("SuitPager", "nextElement");
		Assert.True(Shown("Suit10"));
		Assert.False(Shown("SuitRight"));
		Send("SuitPager", "nextElement");
		Assert.True(Shown("Suit10"));
		for (int i = 0; i < 8; i++) Send("SuitPager", "prevElement");
		Assert.True(Shown("SuitLeft"));
		Send("SuitPager", "prevElement");
		Assert.True(Shown("Suit1"));
		Assert.False(Shown("SuitLeft"));
		Send("SuitPager", "prevElement");
		Assert.True(Shown("Suit1"));
	}

	[Fact]
	public void M7_BuyingSpendsTheCoinsMarksTheItemOwnedAndSaves()
	{
		Saved(10);
		OpenMenu();
		Send("Menu", "onShopBtnClicked");
		Send("SuitPager", "nextElement");
		Send("Menu", "SuitItemBtnClicked", 2);
		Assert.True(Shown("BuySuitPanel"));
		Send("Menu", "buySuit");
		Assert.False(Shown("BuySuitPanel"));
		// Ten coins minus suit 2's cost of 6 leave 4, and the suit becomes owned (0) but not
		// equipped.
		Assert.Equal(4, DataManager.instance.totalCoins);
		Assert.Equal("equip", Sprite("Suit2"));
		Assert.False(menuScript.instance.txt_suitCost[1].gameObject.activeInHierarchy);
		Assert.Equal("1,0,-1,-1,-1,-1,-1,-1,-1,-1", PlayerPrefs.GetString("suitState"));
	}

	[Fact]
	public void TooFewCoinsOpenTheNotEnoughPanelAndAStaleConfirmBuysNothing()
	{
		Saved(10);
		OpenMenu();
		Send("Menu", "onShopBtnClicked");
		// Weapon 4 costs more than the 10 coins, so the not-enough panel opens instead of the buy
		// panel.
		Send("Menu", "WeaponItemBtnClicked", 4);
		Assert.True(Shown("NotEnoughCoinsPanel"));
		Assert.False(Shown("BuyWeaponPanel"));
		Send("Menu", "onYesNotEnoughCoins");
		Assert.False(Shown("NotEnoughCoinsPanel"));
		Assert.True(Shown("BuyCoinsPanel"));
		Assert.Equal("0.99", TextOf("SackCost"));
		Assert.Equal("1500", TextOf("ChestAmount"));
		Send("Menu", "onCloseBuyCoins");
		Assert.False(Shown("BuyCoinsPanel"));
		Send("Menu", "WeaponItemBtnClicked", 4);
		Send("Menu", "onNoNotEnoughCoins");
		Assert.False(Shown("NotEnoughCoinsPanel"));
		Send("Menu", "ParachuteItemBtnClicked", 2);
		Assert.True(Shown("BuyParachutePanel"));
		Send("Menu", "closePnlBuy");
		Assert.False(Shown("BuyParachutePanel"));
		// buyParachute after its panel was closed leaves parachute 2 unowned and the coins
		// unspent.
		DataManager.instance.totalCoins = 4;
		Send("Menu", "buyParachute");
		Assert.Equal(-1, DataManager.instance.parachuteStates[1]);
		Assert.Equal(4, DataManager.instance.totalCoins);
	}

	[Fact]
	public void ASpentTotalStaysSpentAfterARestartAndAfterARun()
	{
		Saved(10);
		OpenMenu();
		Send("Menu", "WeaponItemBtnClicked", 2);
		Send("Menu", "buyWeapon");
		Restart();
		OpenMenu();
		// Weapon 2 costs 5, so 5 of 10 coins remain after the restart; the run's 2 coins bring the
		// total to 7 once the bat ends it.
		Assert.Equal("5", TextOf("TotalCoins"));
		Assert.Equal(0, DataManager.instance.weaponsStates[1]);
		StartRun();
		mainUIScript.instance.Coins = 2;
		Place("bat");
		Engine.Run(1.1f);
		Assert.Equal(7, DataManager.instance.totalCoins);
	}

	[Fact]
	public void M8_AnEquippedItemIsTheOnlyOneOfItsKindAndTheRunUsesIt()
	{
		Saved(0, suits: "1,0,-1,-1,-1,-1,-1,-1,-1,-1", parachutes: "1,0,-1,-1,-1,-1,-1,-1,-1,-1", weapons: "1,0,-1,-1,-1,-1,-1,-1,-1,-1");
		OpenMenu();
		Send("Menu", "SuitItemBtnClicked", 2);
		Send("Menu", "ParachuteItemBtnClicked", 2);
		Send("Menu", "WeaponItemBtnClicked", 2);
		// Equipping item 2 sets it to 1 and drops item 1 to 0, and the run then uses suit 2's 125
		// HP and weapon 2's bullet and sound.
		Assert.Equal(new[] { 0, 1, -1 }, DataManager.instance.suitStates.Take(3));
		Assert.Equal("equip", Sprite("Suit1"));
		Assert.Equal("equipped", Sprite("Suit2"));
		Assert.Equal("0,1,-1,-1,-1,-1,-1,-1,-1,-1", PlayerPrefs.GetString("weaponState"));
		Assert.Equal(2, PlayerPrefs.GetInt("currentSuit"));
		Assert.Equal(2, PlayerPrefs.GetInt("currentParachute"));
		StartRun();
		Assert.True(Shown("Suit2"));
		Assert.False(Shown("Suit1"));
		Assert.True(Shown("Pack2"));
		Assert.Equal(125, mainUIScript.instance.health);
		Send("Player", "Shoot");
		Assert.NotNull(Find("Bullet2(Clone)"));
		Assert.True(Shown("ShotSound2"));
	}

	[Fact]
	public void M9_VolumesAreSavedAndReadBack()
	{
		OpenMenu();
		Assert.Equal(0, DataManager.instance.getVolumeMusic());
		Send("DataManager", "setVolumeMusic", 0.5f);
		Send("DataManager", "setVolumeSound", 0.25f);
		// Unlike Restart, nothing calls PlayerPrefs.Save before this reset, yet the volumes still
		// read back.
		Engine.Reset();
		OpenMenu();
		Assert.Equal(0.5f, DataManager.instance.getVolumeMusic());
		Assert.Equal(0.25f, DataManager.instance.getVolumeSound());
	}
}
