/*
 * Builds the menu scene from code. Make gives inactive objects, Page puts a MenuScreen with the
 * shared look on one, and Build adds each page's controller, fills its fields, then wires all six
 * pages into one SelectModeSceneController. Nothing is switched on until Build's last lines, so no
 * component's Awake runs before its fields and cross references are set.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Level 0, the menu scene: the six pages with their controllers and inspector values, in the
/// 320x480 design units the scripts scale from. Art that no resource holds is a blank texture.
/// </summary>
public static class Level0
{
	/// <summary>
	/// The object starts inactive because AddComponent on an active object runs the component's
	/// Awake at once, before the caller could fill its fields.
	/// </summary>
	static GameObject Make(string name)
	{
		var go = new GameObject(name);
		go.SetActive(false);
		return go;
	}

	/// <summary>
	/// Each call makes a fresh texture, 64 by 64 unless a size is given, carrying the given name;
	/// Level1 uses it for its placeholders too.
	/// </summary>
	public static Texture2D Blank(string name, int width = 64, int height = 64)
	{
		return new Texture2D(width, height) { name = name };
	}

	/// <summary>
	/// Every page shares this look: a 320x480 background, two clouds with their own textures, a
	/// header showing the page's own name, and a 300x330 scroll view at y 60 with a scroll height
	/// of 720.
	/// </summary>
	static MenuScreen Page(string name, GUISkin skin)
	{
		MenuScreen screen = Make(name).AddComponent<MenuScreen>();
		screen.menuSkin = skin;
		screen.background = Blank(name + "Background", 320, 480);
		screen.clouds = new List<MenuScreen.MenuCloud>
		{
			new MenuScreen.MenuCloud { image = Blank("Cloud", 64, 32), speed = 0.05f, startingPos = new Vector2(0.1f, 0.85f) },
			new MenuScreen.MenuCloud { image = Blank("Cloud", 64, 32), speed = 0.03f, startingPos = new Vector2(0.6f, 0.7f) }
		};
		screen.cloudsSize = 0.004f;
		screen.header = new MenuScreen.MenuText { position = new Vector2(0.5f, 0.93f), text = name };
		screen.scrollViewRect = new Rect(0, 60, 300, 330);
		screen.scrollHeight = 720;
		screen.scrollSmoothness = 5;
		// Resources.Load gives null when nothing is found, and the as cast also gives null for
		// anything that is not a Texture, so storeArrow can be null.
		screen.storeArrow = Resources.Load("menuStoreArrow") as Texture;
		return screen;
	}

	public static void Build()
	{
		// Each skin is loaded once and the same instance goes to every page and controller below;
		// inGameSkin also serves as the options skin and the no-borders skin.
		GUISkin menuSkin = Resources.Load("AD_GUI_Menu_Skin") as GUISkin;
		GUISkin inGameSkin = Resources.Load("AD_GUI_In-Game_Menu_Skin") as GUISkin;
		// One texture instance is shared by the store's bottle icon and the bananas page's row
		// icon.
		Texture2D banana = Blank("Banana", 32, 32);

		MenuScreen main = Page("MainMenu", menuSkin);
		MainMenuController mainController = main.gameObject.AddComponent<MainMenuController>();
		mainController.menuSkin = menuSkin;
		mainController.buttonsSize = new Vector2(160, 40);
		mainController.buttonsPos = new Vector2(0, 200);
		mainController.buttonsPosHorizontal = new Vector2(-40, 360);
		mainController.buttonsPaddingX = 80;
		mainController.buttonsPaddingY = 50;
		mainController.presentsTexture = Blank("Presents", 200, 40);
		mainController.loadingBgTexture = Blank("Loading", 320, 480);
		mainController.presentsTextureWidth = 200;

		MenuScreen options = Page("OptionsMenu", menuSkin);
		OptionsController optionsController = options.gameObject.AddComponent<OptionsController>();
		optionsController.menuSkin = menuSkin;
		optionsController.optionsMenuSkin = inGameSkin;
		optionsController.optionsPos = new Vector2(0, 150);
		optionsController.optionsPadding = new Vector2(70, 50);
		optionsController.sliderThumbSize = 20;
		optionsController.backButtonRect = new Rect(10, 430, 80, 40);

		MenuScreen stats = Page("StatsMenu", menuSkin);
		StatsMenuController statsController = stats.gameObject.AddComponent<StatsMenuController>();
		statsController.menuSkin = menuSkin;
		statsController.inGameSkin = inGameSkin;
		statsController.singleHeaderRect = new Rect(0, 70, 240, 40);
		statsController.singleTextRect = new Rect(0, 115, 240, 30);
		statsController.singleTextPadding = new Vector2(0, 70);
		statsController.totalHeaderRect = new Rect(0, 325, 240, 40);
		statsController.totalTextRect = new Rect(0, 370, 240, 22);
		statsController.totalTextPadding = new Vector2(20, 22);
		statsController.buttonBackRect = new Rect(0, 442, 100, 35);

		MenuScreen store = Page("StoreMenu", menuSkin);
		StoreMenuController storeController = store.gameObject.AddComponent<StoreMenuController>();
		storeController.menuSkin = menuSkin;
		storeController.inGameSkin = inGameSkin;
		storeController.optionsSkin = inGameSkin;
		storeController.bottlesRect = new Rect(55, 12, 100, 30);
		storeController.bottlesIconRect = new Rect(20, 12, 30, 30);
		storeController.getBottlesButtonRect = new Rect(80, 12, 120, 30);
		storeController.backButtonRect = new Rect(10, 440, 80, 35);
		storeController.bannerRect = new Rect(0, 396, 300, 38);
		storeController.labelsRect = new Rect(0, 0, 200, 30);
		storeController.labelsTopPadding = 75;
		storeController.labelsBottomPadding = 35;
		storeController.buttonsPadding = 65;
		// Checked rows are 80 high instead of 60, and their description moves down from y 30 to y
		// 50.
		storeController.buttonsInfo = StoreItem(60, 30);
		storeController.buttonsCheckedInfo = StoreItem(80, 50);
		storeController.buttonBackground = Blank("StoreItem", 290, 60);
		storeController.iconBackground = Blank("IconBackground");
		storeController.bottleIcon = banana;
		storeController.levelIconOn = Blank("LevelOn", 14, 14);
		storeController.levelIconOff = Blank("LevelOff", 14, 14);
		storeController.customGUIStyle = new GUIStyle { name = "Banner" };

		MenuScreen bottles = Page("BottlesMenu", menuSkin);
		BottlesMenuController bottlesController = bottles.gameObject.AddComponent<BottlesMenuController>();
		bottlesController.menuSkin = menuSkin;
		bottlesController.optionsSkin = inGameSkin;
		bottlesController.inGameSkin = inGameSkin;
		bottlesController.buttonBackground = Blank("BananaItem", 290, 60);
		bottlesController.buttonsInfo = new BottlesMenuController.BottlesButtonInfo
		{
			backgroundRect = new Rect(0, 0, 290, 60),
			nameRect = new Rect(20, 5, 120, 25),
			iconRect = new Rect(20, 5, 45, 45),
			iconPadding = new Rect(0, 0, 10, 0),
			buyButtonRect = new Rect(235, 5, 55, 25),
			descriptionRect = new Rect(80, 30, 200, 25),
			bottlesIconRect = new Rect(150, 5, 20, 20),
			bottlesRect = new Rect(172, 5, 60, 20),
			priceRect = new Rect(200, 30, 80, 25),
			bottlesIcon = banana
		};
		// The same spacing as the store page's 75, 35 and 65 paddings, held here in a
		// ButtonsSeriesInfo with the 65 in the rect's height.
		bottlesController.seriesInfo = new MenuScreen.ButtonsSeriesInfo
		{
			labelRect = new Rect(0, 0, 200, 30),
			labelBottomPadding = 35,
			labelTopPadding = 75,
			buttonsPadding = new Rect(0, 0, 0, 65)
		};
		bottlesController.backButtonRect = new Rect(0, 440, 80, 35);
		bottlesController.bannerRect = new Rect(0, 396, 300, 38);
		bottlesController.customGUIStyle = new GUIStyle { name = "Banner" };

		MenuScreen locations = Page("LocationMenu", menuSkin);
		LocationMenuController locationsController = locations.gameObject.AddComponent<LocationMenuController>();
		// Time trial is listed first and survival second, the order of GameMode's values 0 and 1.
		locationsController.locationsTextures = new List<Texture2D> { Blank("TimeTrial", 200, 130), Blank("Survival", 200, 130) };
		locationsController.locationsSize = new Vector2(200, 130);
		locationsController.startPosition = new Vector2(0, 90);
		locationsController.lockTexture = Blank("Lock", 60, 60);
		locationsController.lockedRect = new Rect(0, 35, 60, 60);
		locationsController.menuSkin = menuSkin;
		locationsController.buttonBackRect = new Rect(0, 440, 80, 35);
		locationsController.noBordersSkin = inGameSkin;
		locationsController.buttonBackground = Blank("LocationBackground");

		GameObject selectMode = Make("SelectMode");
		SelectModeSceneController controller = selectMode.AddComponent<SelectModeSceneController>();
		controller.mainMenu = main;
		controller.optionsMenu = options;
		controller.statsMenu = stats;
		controller.storeMenu = store;
		controller.bottlesMenu = bottles;
		controller.locationMenu = locations;
		FontsController fonts = selectMode.AddComponent<FontsController>();
		fonts.menuSkin = menuSkin;
		fonts.inGameMenuSkin = inGameSkin;
		fonts.optionsMenuSkin = inGameSkin;
		// Once SelectMode is switched on, this component's Awake claims the static instance, so
		// InputController.Instance does not make a separate object for this scene.
		selectMode.AddComponent<InputController>();

		// As a scene loads: every page is active until SelectModeSceneController's Awake hides them.
		foreach (MenuScreen page in new[] { main, options, stats, store, bottles, locations })
			page.gameObject.SetActive(true);
		// SelectMode comes on after every page, so its components Awake last, once all the pages'
		// components have run theirs.
		selectMode.SetActive(true);
	}

	/// <summary>
	/// Only the row height and the description's y differ between the plain and checked store
	/// layouts.
	/// </summary>
	static StoreMenuController.StoreButtonInfo StoreItem(float height, float descriptionY)
	{
		return new StoreMenuController.StoreButtonInfo
		{
			backgroundRect = new Rect(0, 0, 290, height),
			nameRect = new Rect(80, 5, 120, 25),
			iconRect = new Rect(22, 5, 45, 45),
			iconBackgroundRect = new Rect(20, 5, 50, 50),
			iconPadding = new Rect(0, 0, 10, 0),
			bottlesRect = new Rect(160, 30, 80, 25),
			bottleIconRect = new Rect(245, 32, 22, 22),
			levelIconRect = new Rect(80, 35, 14, 14),
			levelIconPaddingX = 16,
			buyButtonRect = new Rect(230, 5, 60, 25),
			descriptionRect = new Rect(115, descriptionY, 160, 25)
		};
	}
}
