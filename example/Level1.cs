/*
 * Builds the run scene from code through one Make helper: each parentless object is made inactive
 * and recorded in roots, everything else hangs under a root, and Build's last step switches the
 * roots on in the order they were made. Text, Bar, Menu and PickUp wrap Make for the HUD texts,
 * the alcohol bar, the pause and death-screen pages, and trigger pick-ups. Build wires the
 * components to one another before anything is active.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Level 1, the run, as its scene file would hold it: the UI, the game controller, the person with
/// its cameras, a straight road of parts, a dragon on it, a power-up and a banana in the person's
/// way, and a billboard. Objects are made inactive and set up, then switched on, so that Awake sees
/// the inspector values as in Unity. Art is blank placeholders.
/// </summary>
public static class Level1
{
	/// <summary>
	/// Ten parts of 40 make a road 400 long along z, which the person at speed 10 covers in 40
	/// seconds.
	/// </summary>
	public const int RoadPartsCount = 10;
	public const float RoadPartLength = 40f;

	/// <summary>
	/// Holds the parentless objects of the current build, switched on together at its end.
	/// </summary>
	static readonly List<GameObject> roots = new List<GameObject>();

	public static void Build()
	{
		// roots is static, so it is emptied first; otherwise a second Build would also switch on
		// the objects of the one before.
		roots.Clear();
		GUISkin menuSkin = Resources.Load("AD_GUI_Menu_Skin") as GUISkin;
		GUISkin inGameSkin = Resources.Load("AD_GUI_In-Game_Menu_Skin") as GUISkin;

		// UI
		GameObject ui = Make("UI", null, Vector3.zero);
		Transform inGame = Make("InGame", ui.transform, Vector3.zero).transform;
		// GUIText positions are viewport fractions, so both texts sit near the top right corner;
		// "0" and "1x" are what GameController writes for a score of 0 and a multiplier of 1.
		GUIText scoreText = Text("ScoreText", inGame, new Vector3(0.95f, 0.95f, 0f), "0");
		GUIText multiplierText = Text("MultiplierText", inGame, new Vector3(0.95f, 0.9f, 0f), "1x");
		// The width of 0.5 matches the x scale Bar gives both textures; the foreground's z of 1
		// against the background's 0 puts it in front, as GUI elements are layered by z.
		var alcoholBar = new UIController.ProgressBar
		{
			position = new Vector3(0.5f, 0.85f, 0f),
			width = 0.5f,
			background = Bar("AlcoholBarBackground", inGame, new Vector3(0.5f, 0.85f, 0f)),
			foreground = Bar("AlcoholBarForeground", inGame, new Vector3(0.5f, 0.85f, 1f))
		};

		UIController uiController = ui.AddComponent<UIController>();
		uiController.inGameSkin = inGameSkin;
		uiController.menuSkin = menuSkin;
		uiController.cameraButton = Level0.Blank("CameraButton");
		uiController.cameraButtonRect = new Rect(-130, 10, 40, 40);
		uiController.pauseButton = Level0.Blank("PauseButton");
		uiController.pauseButtonRect = new Rect(270, -220, 40, 40);
		uiController.goldenStaffIcon = Resources.Load("UpgradeIcons/ApeDash/icon_magnet") as Texture2D;
		uiController.wormholeIcon = Resources.Load("UpgradeIcons/ApeDash/icon_sprint") as Texture2D;
		uiController.wineBoosterIcon = Resources.Load("UpgradeIcons/ApeDash/icon_multiplier") as Texture2D;
		uiController.tigerClawIcon = Resources.Load("UpgradeIcons/ApeDash/icon_shield") as Texture2D;
		uiController.bottleIcon = Level0.Blank("BananaIcon");
		uiController.powerUpIconRect = new Rect(-130, 60, 30, 30);
		uiController.alcoholBar = alcoholBar;
		uiController.inGameMenu = inGame;
		// The pause and death-screen pages are children of UI, so they come on with it.
		uiController.pausedMenu = Menu("Pause", ui.transform, menuSkin).transform;
		uiController.deathScreenMenu = Menu("DeathScreen", ui.transform, menuSkin).transform;
		uiController.pauseMenuLeftTextRect = new Rect(-60, 150, 120, 30);
		uiController.pauseMenuRightTextRect = new Rect(60, 150, 120, 30);
		uiController.pauseMenuTextPadding = 40;
		uiController.deathScreenTextRect = new Rect(0, 90, 300, 30);
		uiController.Rightfont = Resources.Load("iPhone_4/BERNHC") as Font;
		uiController.deathScreenScoreLabelRect = new Rect(0, 130, 200, 30);
		uiController.deathScreenScoreRect = new Rect(0, 160, 300, 50);
		uiController.deathScreenLeftTextRect = new Rect(-60, 230, 120, 30);
		uiController.deathScreenRightTextRect = new Rect(60, 230, 120, 30);
		uiController.deathScreenTextPadding = 30;
		// Pause: New Game, Main Menu and Resume centred at -100, 0 and 100; death screen: Play again
		// at -50 and Main Menu at 30.
		uiController.buttonsPaddingY = 20;
		uiController.buttonsSize = new Vector2(80, 40);
		uiController.pauseButtonsPos = new Vector2(-20, 380);
		uiController.deathScreenShareLabelRect = new Rect(0, 270, 100, 30);
		uiController.deathScreenTwitterRect = new Rect(-30, 130, 40, 40);
		uiController.deathScreenFacebookRect = new Rect(30, 130, 40, 40);
		uiController.deathScreenTwitterButton = Resources.Load("UpgradeIcons/ApeDash/btn_twitter") as Texture2D;
		uiController.deathScreenFacebookButton = Resources.Load("UpgradeIcons/ApeDash/btn_fb") as Texture2D;

		FontsController fonts = ui.AddComponent<FontsController>();
		fonts.menuSkin = menuSkin;
		fonts.inGameMenuSkin = inGameSkin;

		// Person, with its two cameras
		GameObject person = Make("Person", null, new Vector3(0, 1, 0));
		// The person starts one unit up at the road's start and moves along its forward, +z here
		// as it has no rotation.
		PersonController personController = person.AddComponent<PersonController>();
		personController.speed = 10;
		personController.stripeWidth = 4;
		// With 100 alcohol draining 5 a second, a survival run ends after 20 seconds unless
		// bananas add 20 each, capped at 100.
		personController.alcoholDrain = 5;
		personController.bottleAlcohol = 20;
		// This collider is solid; the pick-ups and the dragon carry triggers, so touching them
		// raises the person's OnTriggerEnter.
		person.AddComponent<BoxCollider>().size = new Vector3(1, 2, 1);
		Transform model = Make("dragon_characters_animation", Make("ModelHolder", person.transform, Vector3.zero).transform, Vector3.zero).transform;
		model.gameObject.AddComponent<MeshRenderer>();
		Make("Object22", model, Vector3.zero).AddComponent<MeshRenderer>();
		person.AddComponent<Character>();
		person.AddComponent<BlinkingRenderer>().period = 0.3f;
		// The first-person camera sits near head height, the third-person one 4 up and 8 behind;
		// each frame GameController enables only the one matching PersonView.
		Camera firstPersonCamera = Make("FirstPersonCamera", person.transform, new Vector3(0, 0.8f, 0.3f)).AddComponent<Camera>();
		GameObject thirdPerson = Make("ThirdPersonCamera", person.transform, new Vector3(0, 4, -8));
		Camera thirdPersonCamera = thirdPerson.AddComponent<Camera>();
		thirdPerson.AddComponent<CameraController>();

		GameController gameController = Make("GameController", null, Vector3.zero).AddComponent<GameController>();
		gameController.firstPersonCamera = firstPersonCamera;
		gameController.thirdPersonCamera = thirdPersonCamera;
		gameController.scoreText = scoreText;
		gameController.multiplierText = multiplierText;

		// Road, three stripes wide
		var road = new Transform[RoadPartsCount];
		// Part i stands at z = i × 40, so Road2 starts at 80; a width of 12 is three stripes of
		// stripeWidth 4, and each grass child sits at its part's middle, 20 along.
		for (int i = 0; i < RoadPartsCount; i++)
		{
			GameObject part = Make("Road" + i, null, new Vector3(0, 0, i * RoadPartLength));
			TerrainPart terrainPart = part.AddComponent<TerrainPart>();
			terrainPart.IndexNumber = i;
			terrainPart.length = RoadPartLength;
			terrainPart.width = 12;
			part.AddComponent<Floor>();
			GameObject grass = Make("Grass", part.transform, new Vector3(0, 0, RoadPartLength / 2));
			grass.AddComponent<MeshRenderer>();
			GrassTerrainController grassController = part.AddComponent<GrassTerrainController>();
			grassController.grass = grass.transform;
			grassController.offsetCoefficient = 0.1f;
			road[i] = part.transform;
		}

		// A dragon in the person's stripe, set off it so that it snaps on; it starts towards the
		// person once within 40.
		GameObject dragon = Make("Dragon", road[2], new Vector3(2.5f, 0, 20));
		// Under Road2 at z 80, the dragon stands at world (2.5, 0, 100).
		Obstacle obstacle = dragon.AddComponent<Obstacle>();
		obstacle.Type = Obstacle.ObstacleType.Dragon;
		BoxCollider dragonCollider = dragon.AddComponent<BoxCollider>();
		dragonCollider.isTrigger = true;
		// The box spans local x −1.5 to 1.5, y 0 to 4 and z −1 to 9: it reaches 1 towards the
		// person and 9 away from it.
		dragonCollider.center = new Vector3(0, 2, 4);
		dragonCollider.size = new Vector3(3, 4, 10);
		Transform modelHolder = Make("ModelHolder", dragon.transform, Vector3.zero).transform;
		Transform bone = Make("model", modelHolder, Vector3.zero).transform;
		// Six nested bones: Bone01 five up under the model, then each next one 2 along z from its
		// parent.
		for (int i = 1; i <= 6; i++)
			bone = Make("Bone0" + i, bone, i == 1 ? new Vector3(0, 5, 0) : new Vector3(0, 0, 2)).transform;
		Make("BurntPlane", modelHolder, new Vector3(0, 0.01f, 0)).AddComponent<MeshRenderer>();
		DragonController dragonController = dragon.AddComponent<DragonController>();
		dragonController.bonesCount = 4;
		dragonController.acrossStartMovingFarness = 40;
		dragonController.amplitude = 0.5f;
		dragonController.frequency = 3;
		dragonController.conciseness = 0.2f;
		ConstantMotion motion = dragon.AddComponent<ConstantMotion>();
		motion.velocity = new Vector3(0, 0, -10);
		// ConstantMotion moves only while enabled, so the dragon starts still.
		motion.enabled = false;
		dragon.AddComponent<DragonsFireController>();

		// Pick-ups in the person's way, and a billboard beside the road
		GameObject powerUp = PickUp("PowerUpPickUp", road[0], new Vector3(0, 1, 20));
		// At world z 20, the power-up is reached about two seconds into the run.
		PowerUp powerUpType = powerUp.AddComponent<PowerUp>();
		powerUpType.powerUpType = PowerUp.PowerUpType.WineBooster;
		// GetComponent also finds disabled components, so the person's OnTriggerEnter still reads
		// this pick-up's type.
		powerUpType.enabled = false;
		// At world z 40; the person knows it by this tag, counts it and destroys it.
		PickUp("Banana", road[1], new Vector3(0, 1, 0)).tag = PersonController.BottleTag;

		Make("Billboard", road[1], new Vector3(8, 3, 20)).AddComponent<LookAtCamera>().gameObject.AddComponent<MeshRenderer>();

		ItemsProperties items = Make("ItemsProperties", null, Vector3.zero).AddComponent<ItemsProperties>();
		items.obstacles = new List<Obstacle> { obstacle };

		// Switching on a root switches on its children too, so this brings up the whole scene,
		// each object's Awake running as its root comes on.
		foreach (GameObject root in roots)
			root.SetActive(true);
	}

	/// <summary>
	/// The parent is set before the local position so the position is taken relative to it; only
	/// roots are deactivated, since a child of an inactive root is inactive too.
	/// </summary>
	static GameObject Make(string name, Transform parent, Vector3 localPosition)
	{
		var go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = localPosition;
		if (parent == null)
		{
			go.SetActive(false);
			roots.Add(go);
		}
		return go;
	}

	static GUIText Text(string name, Transform parent, Vector3 position, string text)
	{
		GUIText guiText = Make(name, parent, position).AddComponent<GUIText>();
		guiText.anchor = TextAnchor.UpperRight;
		guiText.text = text;
		return guiText;
	}

	static GUITexture Bar(string name, Transform parent, Vector3 position)
	{
		GUITexture bar = Make(name, parent, position).AddComponent<GUITexture>();
		bar.texture = Level0.Blank(name);
		// With GUITexture sized by scale, the bar is half the screen wide and 2% of it high.
		bar.transform.localScale = new Vector3(0.5f, 0.02f, 1f);
		return bar;
	}

	static MenuScreen Menu(string name, Transform parent, GUISkin skin)
	{
		MenuScreen menu = Make(name, parent, Vector3.zero).AddComponent<MenuScreen>();
		menu.menuSkin = skin;
		menu.background = Level0.Blank(name + "Background");
		// An empty cloud list and a default header leave these pages without the null fields a
		// full page fills.
		menu.clouds = new List<MenuScreen.MenuCloud>();
		menu.header = new MenuScreen.MenuText();
		menu.scrollSmoothness = 5;
		return menu;
	}

	static GameObject PickUp(string name, Transform roadPart, Vector3 localPosition)
	{
		GameObject pickUp = Make(name, roadPart, localPosition);
		// A trigger, so the person passes through it and its OnTriggerEnter sees it.
		pickUp.AddComponent<BoxCollider>().isTrigger = true;
		pickUp.AddComponent<MeshRenderer>();
		return pickUp;
	}
}
