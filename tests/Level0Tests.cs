/*
 * Drives the level 0 menu through the example host and checks what each tap changes: the current
 * page, saved PlayerPrefs, the StatsController banana total and the controls drawn. Each test
 * first gives PlayerPrefs a new temp file, seeds it and starts the host at a screen size. It then
 * taps controls by their text or rectangle. InRow finds a control inside one store row by the y of
 * that row's name label. Tests share static state (PlayerPrefs, Social, Input and the host), so
 * parallel runs are turned off for the assembly.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Level 0, the menu, driven with taps through the example host.
/// </summary>
public class Level0Tests
{
	/// <summary>
	/// Path.GetTempFileName creates a new empty file, and PlayerPrefs reloads when its path
	/// changes, so no saved value carries over from an earlier test. "TotalBottles" is the banana
	/// count that the store spends.
	/// </summary>
	static void StartMenu(int totalBananas = 0, int width = 640, int height = 960)
	{
		PlayerPrefs.FilePath = Path.GetTempFileName();
		PlayerPrefs.SetInt("TotalBottles", totalBananas);
		Host.Start(width, height);
	}

	static SelectModeSceneController.UIType Page
	{
		get { return SelectModeSceneController.Instance.CurrentType; }
	}

	static bool Drawn(string text)
	{
		return Host.Find(text) != null;
	}

	/// <summary>The control with that text in the list entry whose name label is drawn dy pixels below it.</summary>
	static EngineHost.DrawnControl InRow(string name, string text, float dy = 0)
	{
		EngineHost.DrawnControl label = Host.Find(name);
		// Matches within 1 pixel of the label's y plus dy: 0 finds a buy button, 50 finds the
		// price or status line under the name and -10 finds the row's StoreItem. First throws when
		// nothing matches.
		return EngineHost.Drawn.First(control => control.Text == text && Math.Abs(control.Rect.y - (label.Rect.y + dy)) < 1);
	}

	static void Tap(EngineHost.DrawnControl control)
	{
		// Taps the centre of the control's rectangle, e.g. a rect at (100, 200) sized 80 by 40 is
		// tapped at (140, 220).
		Host.Tap(control.Rect.x + control.Rect.width / 2, control.Rect.y + control.Rect.height / 2);
	}

	static void ScrollStore(int drags)
	{
		// Each drag starts at (320, 760) and moves -700 pixels in y. The store list follows the
		// drag, so two or three drags bring the lower rows (vehicles, SURVIVAL) into view.
		for (int i = 0; i < drags; i++)
			Host.Drag(320, 760, 0, -700);
	}

	[Fact]
	public void MainMenuOpensEachPageAndBackReturns()
	{
		StartMenu();
		Assert.Equal(SelectModeSceneController.UIType.MainMenu, Page);

		// "More Games" is drawn only on the main page, so it serves as a marker that the main menu
		// is really showing.
		foreach (var (button, page) in new[] { ("Play", SelectModeSceneController.UIType.LocationMenu), ("Upgrades", SelectModeSceneController.UIType.StoreMenu),
			("Stats", SelectModeSceneController.UIType.StatsMenu), ("Options", SelectModeSceneController.UIType.OptionsMenu) })
		{
			Assert.True(Host.Tap(button));
			Assert.Equal(page, Page);
			Assert.False(Drawn("More Games"));
			Assert.True(Host.Tap("Back"));
			Assert.Equal(SelectModeSceneController.UIType.MainMenu, Page);
			Assert.True(Drawn("More Games"));
		}
	}

	[Fact]
	public void TimeTrialSavesTheModeAndLoadsTheRun()
	{
		StartMenu();
		Host.Tap("Play");
		Host.Tap("TimeTrial");

		// The default of -1 is there so the check fails if no mode was saved at all.
		Assert.Equal((int)GameMode.TimeTrial, PlayerPrefs.GetInt("GameMode", -1));
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void SurvivalIsLockedUntilBoughtInTheStoreThenStartsSurvival()
	{
		// 60000 bananas, and 10000 are left after the purchase, so Survival costs 50000. While it
		// is locked, a tap neither loads level 1 nor saves GameMode.
		StartMenu(60000);
		Host.Tap("Play");
		Assert.True(Drawn("Lock"));
		Host.Tap("Survival");
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal(-1, PlayerPrefs.GetInt("GameMode", -1));

		Host.Tap("Back");
		Host.Tap("Upgrades");
		ScrollStore(3);
		Tap(InRow("SURVIVAL", "BuyButton"));
		Assert.Equal(10000, StatsController.Instance.TotalBottles);
		Assert.Equal(1, PlayerPrefs.GetInt("SurvivalModeIsBought"));
		Assert.Equal("BOUGHT", InRow("SURVIVAL", "BOUGHT", 50).Text);

		Host.Tap("Back");
		Host.Tap("Play");
		Assert.False(Drawn("Lock"));
		Host.Tap("Survival");
		Assert.Equal((int)GameMode.Survival, PlayerPrefs.GetInt("GameMode"));
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void OptionsAreSavedOnlyOnBackAndShownAgain()
	{
		StartMenu();
		Host.Tap("Options");
		// The second slider drawn is the sound volume, and tapping its middle sets it to 0.5.
		// Toggles show their other choice once tapped.
		EngineHost.DrawnControl sound = EngineHost.Drawn.Where(control => control.Kind == "Slider").ElementAt(1);
		Host.Tap(sound.Rect.x + sound.Rect.width / 2, sound.Rect.y + sound.Rect.height / 2);
		Host.Tap("CameraThird");
		Host.Tap("TutorialOn");
		Assert.True(Drawn("CameraFirst") && Drawn("TutorialOff"));
		// Before Back, nothing is saved: Camera is still unset and the live volume is still 1.
		Assert.Equal(-1, PlayerPrefs.GetInt("Camera", -1));
		Assert.Equal(1f, AudioController.SoundVolume);

		Host.Tap("Back");
		Assert.Equal(1, PlayerPrefs.GetInt("Camera"));
		Assert.Equal(0, PlayerPrefs.GetInt("Tutorial"));
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("SoundVolume", 0f), 2);
		Assert.Equal(0.5f, AudioController.SoundVolume, 2);

		Host.Tap("Options");
		// Reopening Options plays a sound, and its recorded volume is the saved 0.5.
		Assert.Equal(0.5f, EngineHost.PlayedSounds.Last().Value, 2);
		Assert.True(Drawn("CameraFirst") && Drawn("TutorialOff"));
	}

	[Fact]
	public void StatsPageShowsTheSavedFigures()
	{
		PlayerPrefs.FilePath = Path.GetTempFileName();
		// Seeds the prefs directly, before Host.Start, so the stats page reads them on load.
		// Counts are drawn with thousands separators and the longest flight with " m".
		foreach (var (key, value) in new[] { ("HighestScore", 12345), ("LongestFly", 678), ("MaxBottles", 91), ("TotalGames", 4), ("TotalDistance", 23456), ("TotalBottles", 7890) })
			PlayerPrefs.SetInt(key, value);
		Host.Start();
		Host.Tap("Stats");

		foreach (string figure in new[] { "12,345", "678 m", "91", "4", "23,456", "7,890" })
			Assert.True(Drawn(figure), figure);
	}

	[Fact]
	public void PowerUpUpgradesTakeEachPriceUpToTheLastLevel()
	{
		StartMenu(40000);
		Host.Tap("Upgrades");
		// The five prices add up to 37000, so 40000 leaves 3000 after level 5, which the final
		// assertions check.
		int[] prices = { 1000, 3000, 8000, 10000, 15000 };
		int left = 40000;
		float duration = 0;
		for (int level = 1; level <= 5; level++)
		{
			Assert.Equal(prices[level - 1].ToString("N0"), InRow("MAGNET", prices[level - 1].ToString("N0"), 50).Text);
			Tap(InRow("MAGNET", "BuyButton"));
			left -= prices[level - 1];
			Assert.Equal(left, StatsController.Instance.TotalBottles);
			Assert.Equal(level, PlayerPrefs.GetInt("GoldenStaffLevel"));
			Assert.Equal(level, EngineHost.Drawn.Count(control => control.Text == "LevelOn"));
			// Each level must save a strictly longer magnet duration than the level before it.
			Assert.True(PlayerPrefs.GetFloat("GoldenStaffDurationTime", 0f) > duration);
			duration = PlayerPrefs.GetFloat("GoldenStaffDurationTime", 0f);
			// GoldenStaffBottlesCount holds the price of the next level, so there is nothing to
			// check after the last one.
			if (level < 5)
				Assert.Equal(prices[level], PlayerPrefs.GetInt("GoldenStaffBottlesCount"));
		}
		Assert.Equal(1, PlayerPrefs.GetInt("GoldenStaffIsBought"));
		Assert.Equal(100.0, Social.ReportedProgress["in.ellavel.gangnamrun.fullyupgrademagnet"]);
		Assert.Equal("BOUGHT", InRow("MAGNET", "BOUGHT", 50).Text);

		// A buy tap past level 5 spends nothing and does not raise the level.
		Tap(InRow("MAGNET", "BuyButton"));
		Assert.Equal(3000, StatsController.Instance.TotalBottles);
		Assert.Equal(5, PlayerPrefs.GetInt("GoldenStaffLevel"));
	}

	[Fact]
	public void TooFewBananasShowsTheGetBananasDialogAndOkClosesIt()
	{
		// 999 is one short of the first magnet price of 1000, so the purchase is refused and the
		// dialog shows instead.
		StartMenu(999);
		Host.Tap("Upgrades");
		Tap(InRow("MAGNET", "BuyButton"));

		Assert.True(Drawn("Sorry, you have too few bananas to purchase the item."));
		Assert.Equal(999, StatsController.Instance.TotalBottles);
		Assert.Equal(0, PlayerPrefs.GetInt("GoldenStaffLevel"));
		Host.Tap("Ok");
		Assert.False(Drawn("Sorry, you have too few bananas to purchase the item."));
		Assert.Equal(SelectModeSceneController.UIType.StoreMenu, Page);
	}

	[Fact]
	public void VehiclesAreBoughtSelectedAndOnlyBoughtOnesCanBeSelected()
	{
		StartMenu(30000);
		Host.Tap("Upgrades");
		ScrollStore(2);
		Assert.Equal("ACTIVE", InRow("NORMAL", "ACTIVE", 50).Text);

		// The hover board costs 25000, since 30000 drops to 5000. Buying it also makes it the
		// active vehicle, and NORMAL falls back to BOUGHT.
		Tap(InRow("HAWAIIAN", "BuyButton"));
		Assert.Equal(5000, StatsController.Instance.TotalBottles);
		Assert.Equal((int)PersonController.PlayerVehicle.HoverBoard, PlayerPrefs.GetInt("PlayerVehicle"));
		Assert.Equal(1, PlayerPrefs.GetInt("HoverBoardIsBought"));
		Assert.Equal("ACTIVE", InRow("HAWAIIAN", "ACTIVE", 50).Text);
		Assert.Equal("BOUGHT", InRow("NORMAL", "BOUGHT", 50).Text);

		// Tapping the row of a vehicle already bought selects it again without charging.
		Tap(InRow("NORMAL", "StoreItem", -10));
		Assert.Equal((int)PersonController.PlayerVehicle.TheFatDragon, PlayerPrefs.GetInt("PlayerVehicle"));
		Assert.Equal("ACTIVE", InRow("NORMAL", "ACTIVE", 50).Text);

		// FOOTBALL costs 30000, more than the 5000 left. Tapping it changes neither the selection
		// nor the total, and its price is still shown.
		Tap(InRow("FOOTBALL", "StoreItem", -10));
		Assert.Equal((int)PersonController.PlayerVehicle.TheFatDragon, PlayerPrefs.GetInt("PlayerVehicle"));
		Assert.Equal("30,000", InRow("FOOTBALL", "30,000", 50).Text);
		Assert.Equal(5000, StatsController.Instance.TotalBottles);
	}

	[Fact]
	public void GetBananasRewardsLikeFollowAndSubscribeOnce()
	{
		StartMenu();
		Host.Tap("Upgrades");
		Host.Tap("GET BANANAS");
		Assert.Equal(SelectModeSceneController.UIType.BottlesMenu, Page);

		int total = 0;
		foreach (var (name, key) in new[] { ("LIKE", "LikeOnFacebook"), ("FOLLOW", "FollowOnTwitter"), ("SUBSCRIBE", "SubscribeOnYoutube") })
		{
			// Each social item pays 1000 once, and its row is no longer drawn afterwards, so it
			// cannot be claimed twice.
			Tap(InRow(name, "BananaItem"));
			total += 1000;
			Assert.Equal(total, StatsController.Instance.TotalBottles);
			Assert.Equal(1, PlayerPrefs.GetInt(key + "IsBought"));
			Assert.False(Drawn(name));
		}

		Host.Tap("Back");
		Assert.Equal(SelectModeSceneController.UIType.StoreMenu, Page);
		Assert.True(Drawn("3,000"));
	}

	[Theory]
	[InlineData(320, 480, "iPhone_3gs")]
	[InlineData(640, 960, "iPhone_4")]
	[InlineData(1536, 2048, "iPad")]
	public void FontsFollowTheScreenHeight(int width, int height, string folder)
	{
		StartMenu(0, width, height);

		Assert.Equal(folder, FontsController.ResourcesFolder);
		Assert.Equal("CooperBlackStd", SelectModeSceneController.Instance.storeMenu.header.font.name);
		Assert.Equal("HelveticaNeueLTCom-Bd_1", SelectModeSceneController.Instance.storeMenu.GetComponent<StoreMenuController>().descriptionFont.name);
		// The Upgrades button's y scales with screen height from 200 at 480 pixels, e.g. 400 at
		// 960 and about 853.3 at 2048.
		Assert.Equal(200f * height / 480, Host.Find("Upgrades").Rect.y, 1);
	}

	[Fact]
	public void CloudsDriftAndWrapAroundTheScreen()
	{
		StartMenu();
		MenuScreen.MenuCloud cloud = SelectModeSceneController.Instance.mainMenu.clouds[0];
		float x = cloud.guiTexture.transform.localPosition.x;
		Thread.Sleep(100);
		Host.Wait(0.1f);
		Assert.True(cloud.guiTexture.transform.localPosition.x > x);

		// An x of 1.2 puts the cloud past the right edge. After 0.1 s it must wrap to between -0.2
		// and -0.1 and get its starting y back.
		cloud.pos = new Vector2(1.2f, 0.3f);
		Host.Wait(0.1f);
		Assert.InRange(cloud.guiTexture.transform.localPosition.x, -0.2f, -0.1f);
		Assert.Equal(cloud.startingPos.y, cloud.guiTexture.transform.localPosition.y);
	}

	[Fact]
	public void DragScrollsTheStoreIsNoTapAndHidesTheArrowForGood()
	{
		StartMenu();
		Host.Tap("Upgrades");
		Assert.True(Drawn("menuStoreArrow"));
		// The H key hides the store arrow and S shows it again.
		Host.Key("H");
		Assert.False(Drawn("menuStoreArrow"));
		Host.Key("S");
		Assert.True(Drawn("menuStoreArrow"));

		float y = Host.Find("SPRINT").Rect.y;
		EngineHost.DrawnControl item = InRow("SPRINT", "StoreItem", -10);
		Host.Drag(320, y + 100, 0, -200);
		// A drag of -200 pixels moves the row by 200 / Tools.ScreenHeightCoefficient in drawn
		// coordinates, and the unchanged item height shows that the drag was not taken as a tap.
		Assert.Equal(y - 200 / Tools.ScreenHeightCoefficient, Host.Find("SPRINT").Rect.y, 0);
		Assert.Equal(item.Rect.height, InRow("SPRINT", "StoreItem", -10).Rect.height);
		Assert.False(Drawn("menuStoreArrow"));
		Assert.Equal(1, PlayerPrefs.GetInt("StoreArrow"));

		// A real tap expands the item to show its description.
		Tap(InRow("SPRINT", "StoreItem", -10));
		Assert.True(InRow("SPRINT", "StoreItem", -10).Rect.height > item.Rect.height);
		Assert.True(Drawn("Increase the duration of the Sprint"));
	}
}
