using Assets.Scripts.Billing;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Store menu controller.
/// </summary>
public class StoreMenuController : MonoBehaviour
{
	/// <summary>
	/// Button key for the golden staff
	/// </summary>
	public const string GoldenStaffButtonId = "GoldenStaff";

	/// <summary>
	/// Button key for the slow-down time
	/// </summary>
	public const string WormHoleButtonId = "WormHole";

	/// <summary>
	/// Button key for the wine booster
	/// </summary>
	public const string WineBoosterButtonId = "WineBooster";

	/// <summary>
	/// Button key for the tiger claw
	/// </summary>
	public const string TigerClawButtonId = "TigerClaw";

	/// <summary>
	/// Button for the Ape on the Fat Dragon
	/// </summary>
	public const string TheFatDragonButtonId = "TheFatDragon";

	/// <summary>
	/// Button for the Ape on the HoverBoard
	/// </summary>
	public const string HoverBoardButtonId = "HoverBoard";

	/// <summary>
	/// Button for the Ape with the Stolen Cape
	/// </summary>
	public const string StolenCapeButtonId = "StolenCape";

	/// <summary>
	/// Button for the Ape with the UFO from Pluto
	/// </summary>
	public const string UFOFromPlutoButtonId = "UFOFromPluto";

	/// <summary>
	/// Button key for the survival mode
	/// </summary>
	public const string SurvivalModeButtonId = "SurvivalMode";

	/// <summary>
	/// Level key in PlayerPrefs.
	/// </summary>
	public const string LevelPlayerPrefsPostfix = "Level";

	/// <summary>
	/// Bottles count key in PlayerPrefs.
	/// </summary>
	public const string BottlesCountPlayerPrefsPostfix = "BottlesCount";

	/// <summary>
	/// If the item is bought or not
	/// </summary>
	public const string IsBoughtPlayerPrefsPostfix = "IsBought";

	/// <summary>
	/// The player vehicle key.
	/// </summary>
	public const string PlayerVehicleKey = "PlayerVehicle";

	/// <summary>
	/// GUI weed skin for the menus
	/// </summary>
	public GUISkin menuSkin;

	/// <summary>
	/// GUI weed skin for the in-game hud
	/// </summary>
	public GUISkin inGameSkin;

	/// <summary>
	/// GUI weed skin for the options
	/// </summary>
	public GUISkin optionsSkin;

	/// <summary>
	/// Font for the bananas
	/// </summary>
	public Font bottlesFont;

	/// <summary>
	/// Font for the buttons
	/// </summary>
	public Font buttonNameFont;

	/// <summary>
	/// Font for the button description
	/// </summary>
	public Font descriptionFont;

	/// <summary>
	/// Amount of bananas.
	/// </summary>
	public Rect bottlesRect;

	/// <summary>
	/// Banana icon Rect
	/// </summary>
	public Rect bottlesIconRect;

	/// <summary>
	/// Rect for the get bananas button
	/// </summary>
	public Rect getBottlesButtonRect;

	/// <summary>
	/// Back Button Rect
	/// </summary>
	public Rect backButtonRect;

	/// <summary>
	/// The Rect of the banner on the lower area of the screen
	/// </summary>
	public Rect bannerRect;

	/// <summary>
	/// Rect of the section labels containers
	/// </summary>
	public Rect labelsRect;

	/// <summary>
	/// The info of the store buttons
	/// </summary>
	public StoreButtonInfo buttonsInfo;

	/// <summary>
	/// The info of the store buttons that are selected
	/// </summary>
	public StoreButtonInfo buttonsCheckedInfo;

	/// <summary>
	/// Top padding for the section labels
	/// </summary>
	public float labelsTopPadding;

	/// <summary>
	/// Bottom padding for the section labels
	/// </summary>
	public float labelsBottomPadding;

	/// <summary>
	/// Padding for the store buttons
	/// </summary>
	public float buttonsPadding;

	/// <summary>
	/// The buttons background.
	/// </summary>
	public Texture2D buttonBackground;

	/// <summary>
	/// The icons background
	/// </summary>
	public Texture2D iconBackground;

	/// <summary>
	/// The bottle icon.
	/// </summary>
	public Texture2D bottleIcon;

	/// <summary>
	/// The level icon on
	/// </summary>
	public Texture2D levelIconOn;

	/// <summary>
	/// The level icon off
	/// </summary>
	public Texture2D levelIconOff;

	/// <summary>
	/// The custom GUI style.
	/// </summary>
	public GUIStyle customGUIStyle;

	/// <summary>
	/// The store menu button types
	/// </summary>
	public enum StoreMenuButtonType
	{
		/// <summary>
		/// Power up button
		/// </summary>
		PowerUp,

		/// <summary>
		/// Vehicle button
		/// </summary>
		Vehicle,

		/// <summary>
		/// Location button
		/// </summary>
		Location
	};

	/// <summary>
	/// Store menu button
	/// </summary>
	class StoreButton : MenuListButton
	{
		/// <summary>
		/// Static instance of the store menu
		/// </summary>
		public static StoreButton Instance;

		/// <summary>
		/// Gets or sets the type of the button.
		/// </summary>
		/// <value>The type of the button.</value>
		public StoreMenuButtonType ButtonType { get; set; }

		/// <summary>
		/// Gets or sets the type of the player vehicle.
		/// </summary>
		/// <value>The type of the player vehicle.</value>
		public PersonController.PlayerVehicle PlayerVehicle { get; set; }

		/// <summary>
		/// Gets or sets Type of the power up.
		/// </summary>
		/// <value>The type of the power up.</value>
		public PowerUp.PowerUpType PowerUpType { get; set; }

		/// <summary>
		/// Number of bananas to buy the power up
		/// </summary>
		public int BottlesCount { get; set; }

		/// <summary>
		/// Power-up level
		/// </summary>
		public int Level { get; set; }

		/// <summary>
		/// Associated achievement for the buying process
		/// </summary>
		public string AchievementId { get; set; }

		/// <summary>
		/// The options GUI skin
		/// </summary>
		public GUISkin OptionsSkin { get; set; }

		/// <summary>
		/// The in game GUI skin
		/// </summary>
		public GUISkin InGameSkin { get; set; }

		/// <summary>
		/// Font for the button description
		/// </summary>
		public Font DescriptionFont { get; set; }

		/// <summary>
		/// The power-up icon
		/// </summary>
		public Texture2D Icon { get; set; }

		/// <summary>
		/// The bottle icon.
		/// </summary>
		public Texture2D BottleIcon { get; set; }

		/// <summary>
		/// The level icon on
		/// </summary>
		public Texture2D LevelIconOn { get; set; }

		/// <summary>
		/// The level icon off
		/// </summary>
		public Texture2D LevelIconOff { get; set; }

		/// <summary>
		/// Buy button events handler
		/// </summary>
		/// <param name="button">Button.</param>
		public delegate void StoreButtonEventsHandler(StoreButton button);

		/// <summary>
		/// Occurs when on buy button clicked
		/// </summary>
		public event StoreButtonEventsHandler OnBuyButtonClicked;

		/// <summary>
		/// Occurs when on store item selected
		/// </summary>
		public event StoreButtonEventsHandler OnStoreItemSelected;

		/// <summary>
		/// Init the store menu buttons
		/// </summary>
		public static void InitButtons()
		{
			// Rebuilt from PlayerPrefs on every call, replacing the shared list; buttons made
			// earlier keep their own event subscriptions but are no longer reachable through
			// Instance.
			StoreButton.Instance = new StoreButton
			{
				Buttons = new List<MenuListButton>
				{
					new StoreButton
				    {
						// Each key below is Id plus a suffix, e.g. "GoldenStaff" + "Level" gives
						// "GoldenStaffLevel"; renaming an Id orphans saved progress.
						Id = GoldenStaffButtonId,
						Name = "Magnet",
						ButtonType = StoreMenuButtonType.PowerUp,
						PowerUpType = PowerUp.PowerUpType.GoldenStaff,
						PlayerVehicle = PersonController.PlayerVehicle.None,
						BottlesCount = PlayerPrefs.GetInt(GoldenStaffButtonId + BottlesCountPlayerPrefsPostfix, PowerUpUpgradePrices [0]),
						IsBought = System.Convert.ToBoolean(PlayerPrefs.GetInt(GoldenStaffButtonId + IsBoughtPlayerPrefsPostfix)),
						IsSelected = false,
						Description = "Increase the duration of the Magnet",
						Level = PlayerPrefs.GetInt(GoldenStaffButtonId + LevelPlayerPrefsPostfix, 0),
						AchievementId = "in.ellavel.gangnamrun.fullyupgrademagnet",
						Icon = Resources.Load("UpgradeIcons/ApeDash/icon_magnet") as Texture2D
					},
					new StoreButton
				    {
						Id = WormHoleButtonId,
						Name = "Sprint",
						ButtonType = StoreMenuButtonType.PowerUp,
						PowerUpType = PowerUp.PowerUpType.WormHole,
						PlayerVehicle = PersonController.PlayerVehicle.None,
						BottlesCount = PlayerPrefs.GetInt(WormHoleButtonId + BottlesCountPlayerPrefsPostfix, PowerUpUpgradePrices [0]),
						IsBought = System.Convert.ToBoolean(PlayerPrefs.GetInt(WormHoleButtonId + IsBoughtPlayerPrefsPostfix)),
						IsSelected = false,
						Description = "Increase the duration of the Sprint",
						Level = PlayerPrefs.GetInt(WormHoleButtonId + LevelPlayerPrefsPostfix, 0),
						AchievementId = "in.ellavel.gangnamrun.fullyupgradedoodledoo",
						Icon = Resources.Load("UpgradeIcons/ApeDash/icon_sprint") as Texture2D
					},
					new StoreButton
				    {
						Id = WineBoosterButtonId,
						Name = "Big Bite",
						ButtonType = StoreMenuButtonType.PowerUp,
						PowerUpType = PowerUp.PowerUpType.WineBooster,
						PlayerVehicle = PersonController.PlayerVehicle.None,
						BottlesCount = PlayerPrefs.GetInt(WineBoosterButtonId + BottlesCountPlayerPrefsPostfix, PowerUpUpgradePrices [0]),
						IsBought = System.Convert.ToBoolean(PlayerPrefs.GetInt(WineBoosterButtonId + IsBoughtPlayerPrefsPostfix)),
						IsSelected = false,
						Description = "Increase the duration of the Big Bite",
						Level = PlayerPrefs.GetInt(WineBoosterButtonId + LevelPlayerPrefsPostfix, 0),
						AchievementId = "in.ellavel.gangnamrun.fullyupgrade2xbigbite",
						Icon = Resources.Load("UpgradeIcons/ApeDash/icon_multiplier") as Texture2D
					},
					new StoreButton
				    {
						Id = TigerClawButtonId,
						Name = "Shield",
						ButtonType = StoreMenuButtonType.PowerUp,
						PowerUpType = PowerUp.PowerUpType.TigerClaw,
						PlayerVehicle = PersonController.PlayerVehicle.None,
						BottlesCount = PlayerPrefs.GetInt(TigerClawButtonId + BottlesCountPlayerPrefsPostfix, PowerUpUpgradePrices [0]),
						IsBought = System.Convert.ToBoolean(PlayerPrefs.GetInt(TigerClawButtonId + IsBoughtPlayerPrefsPostfix)),
						IsSelected = false,
						Description = "Increase the duration of the Shield",
						Level = PlayerPrefs.GetInt(TigerClawButtonId + LevelPlayerPrefsPostfix, 0),
						AchievementId = "in.ellavel.gangnamrun.fullyupgradeshield",
						Icon = Resources.Load("UpgradeIcons/ApeDash/icon_shield") as Texture2D
					},
					new StoreButton
				    {
						Id = TheFatDragonButtonId,
						Name = "Normal",
						ButtonType = StoreMenuButtonType.Vehicle,
						PowerUpType = PowerUp.PowerUpType.None,
						PlayerVehicle = PersonController.PlayerVehicle.TheFatDragon,
						BottlesCount = 0,
						IsBought = true, //This one is always bought
						IsSelected = PlayerPrefs.GetInt(PlayerVehicleKey, 0) == (int)PersonController.PlayerVehicle.TheFatDragon,
						Description = "Die once and start again.",
						Level = -1,
						AchievementId = null,
						Icon = null
					},
					new StoreButton
				    {
						Id = HoverBoardButtonId,
						Name = "Hawaiian",
						ButtonType = StoreMenuButtonType.Vehicle,
						PowerUpType = PowerUp.PowerUpType.None,
						PlayerVehicle = PersonController.PlayerVehicle.HoverBoard,
						BottlesCount = 25000,
						IsBought = System.Convert.ToBoolean(PlayerPrefs.GetInt(HoverBoardButtonId + IsBoughtPlayerPrefsPostfix)),
						IsSelected = PlayerPrefs.GetInt(PlayerVehicleKey, 0) == (int)PersonController.PlayerVehicle.HoverBoard,
						Description = "2 Lives always when you upgrade to Hawaiian Ape.",
						Level = -1,
						AchievementId = "in.ellavel.gangnamrun.unlockhoverboard",
						Icon = null
					},
					new StoreButton
				    {
						Id = StolenCapeButtonId,
						Name = "Football",
						ButtonType = StoreMenuButtonType.Vehicle,
						PowerUpType = PowerUp.PowerUpType.None,
						PlayerVehicle = PersonController.PlayerVehicle.StolenCape,
						BottlesCount = 30000,
						IsBought = System.Convert.ToBoolean(PlayerPrefs.GetInt(StolenCapeButtonId + IsBoughtPlayerPrefsPostfix)),
						IsSelected = PlayerPrefs.GetInt(PlayerVehicleKey, 0) == (int)PersonController.PlayerVehicle.StolenCape,
						Description = "3 Lives always when you upgrade to the Football Ape",
						Level = -1,
						AchievementId = "in.ellavel.gangnamrun.unlockstolencape",
						Icon = null
					},
					new StoreButton
				    {
						Id = UFOFromPlutoButtonId,
						Name = "Samurai",
						ButtonType = StoreMenuButtonType.Vehicle,
						PowerUpType = PowerUp.PowerUpType.None,
						PlayerVehicle = PersonController.PlayerVehicle.UFOFromPluto,
						BottlesCount = 45000,
						IsBought = System.Convert.ToBoolean(PlayerPrefs.GetInt(UFOFromPlutoButtonId + IsBoughtPlayerPrefsPostfix)),
						IsSelected = PlayerPrefs.GetInt(PlayerVehicleKey, 0) == (int)PersonController.PlayerVehicle.UFOFromPluto,
						Description = "5 Lives always when you upgrade to Samurai Ape.",
						Level = -1,
						AchievementId = "in.ellavel.gangnamrun.unlockufofrompluto",
						Icon = null
					},
					new StoreButton
				    {
						Id = SurvivalModeButtonId,
						Name = "Survival",
						ButtonType = StoreMenuButtonType.Location,
						PowerUpType = PowerUp.PowerUpType.None,
						PlayerVehicle = PersonController.PlayerVehicle.None,
						BottlesCount = 50000,
						IsBought = System.Convert.ToBoolean(PlayerPrefs.GetInt(SurvivalModeButtonId + IsBoughtPlayerPrefsPostfix)),
						IsSelected = false,
						Description = "No Bananas, No Run. Think you can beat this?",
						Level = -1,
						AchievementId = null,
						Icon = null
					}
				}
			};
		}

		/// <summary>
		/// Display the button.
		/// </summary>
		/// <param name="padding">Top padding for this button</param>
		/// <param name="handleTap">Allow taps</param>
		public override void DisplayButton(float padding, bool handleTap)
		{
			GUI.skin = this.MenuSkin;

			// Checked buttons use the expanded layout; both must be StoreButtonInfo or the cast
			// throws.
			StoreButtonInfo info = this.IsChecked ? (StoreButtonInfo)CheckedInfo : (StoreButtonInfo) this.Info;
			
			#region Buy button
			// Copying the skin style keeps the shared skin's padding untouched when padding.top is
			// changed below.
			GUIStyle buyButtonStyle = new GUIStyle(OptionsSkin.customStyles[3]) {font = ButtonNameFont};
			buyButtonStyle.padding.top = 2;
			
			// Drawn first with no text so it receives taps before the background button; the
			// visible "Buy" caption is drawn later only for unbought items, yet this invisible hit
			// area exists for bought ones too.
			if (AudioController.ButtonSound(Tools.ScaledRect(info.buyButtonRect.x, info.buyButtonRect.y + padding, info.buyButtonRect.width, info.buyButtonRect.height, false, false), string.Empty, buyButtonStyle))
			{
				Debug.Log("Buy button '" + this.Name + "' clicked");
				if (OnBuyButtonClicked != null)
					OnBuyButtonClicked(this);
			}
			#endregion
			
			#region Background button
			GUIStyle backgroundButtonStyle = new GUIStyle();
			backgroundButtonStyle.normal.background = this.ButtonBackground;
			
			// The button is always drawn so layout stays stable; handleTap only decides whether a
			// tap counts, e.g. while the scroll view is dragging.
			if (AudioController.ButtonSound(Tools.ScaledRect(info.backgroundRect.x, info.backgroundRect.y + padding, info.backgroundRect.width, info.backgroundRect.height, true, false), string.Empty, backgroundButtonStyle) && handleTap)
			{
				// Only one entry may be checked at a time, so all are cleared before this one is
				// checked.
				StoreButton.Instance.UncheckAll();
				SetChecked(this);
				// Selection events fire only for owned items, so an unbought vehicle can be
				// checked for viewing but never chosen.
				if (IsBought && OnStoreItemSelected != null)
					OnStoreItemSelected(this);
			}
			#endregion

			#region Icon button
			if (this.Icon != null)
			{
				GUIStyle iconButtonStyle = new GUIStyle();
				iconButtonStyle.normal.background = this.Icon;
				
				// Drawn as a button purely to paint the texture; the result is ignored. The extra
				// 5 points shift the icon down inside its frame.
				AudioController.ButtonSound(Tools.ScaledRect(info.iconRect.x, info.iconRect.y + padding + 5f, info.iconRect.width, info.iconRect.height, false, false), string.Empty, iconButtonStyle);
			}
			#endregion
			
			if (!this.IsBought)
				AudioController.ButtonSound(Tools.ScaledRect(info.buyButtonRect.x, info.buyButtonRect.y + padding, info.buyButtonRect.width, info.buyButtonRect.height, false, false), "Buy", buyButtonStyle);
			
			GUIStyle nameStyle = new GUIStyle {font = ButtonNameFont, fontSize = (int)Tools.ScaleScalar(18f), alignment = TextAnchor.MiddleLeft, normal = { textColor = new Color(.3f, .1f, 0f) } };
			GUI.Label(Tools.ScaledRect(info.nameRect.x, info.nameRect.y + padding, info.nameRect.width, info.nameRect.height, false, false), this.Name.ToUpper(), nameStyle);
			
			GUIStyle bottlesStyle = new GUIStyle {font = this.InGameSkin.font, fontSize = (int)Tools.ScaleScalar(15f), alignment = TextAnchor.MiddleRight, normal = { textColor = this.IsBought ? Color.green : Color.white }};

			string bottlesText = null;
			
			// Price for unowned items, then "ACTIVE" for the selected owned one, otherwise
			// "BOUGHT"; green marks owned items.
			if(!this.IsBought)
				bottlesText = string.Format("{0:N0}", this.BottlesCount);
			else if(this.IsSelected)
				bottlesText = "Active".ToUpper();
			else
				bottlesText = "Bought".ToUpper();

			GUI.Label(Tools.ScaledRect(info.bottlesRect.x, info.bottlesRect.y + padding, info.bottlesRect.width, info.bottlesRect.height, false, false), bottlesText, bottlesStyle);
			
			if(!this.IsBought)
			{
				GUIStyle bottlesIconStyle = new GUIStyle { normal = { background = BottleIcon } };
				
				AudioController.ButtonSound(Tools.ScaledRect(info.bottleIconRect.x, info.bottleIconRect.y + padding, info.bottleIconRect.width, info.bottleIconRect.height, false, false), string.Empty, bottlesIconStyle);
			}
			
			// Level -1 marks items without upgrade levels (vehicles, modes); upgradable items show
			// five pips.
			if (this.Level > -1)
			{
				for (int i=0; i != 5; i++)
				{
					// Pip i is lit when i < Level, so Level 3 lights pips 0..2 and leaves 3..4
					// dark.
					GUIStyle levelIconStyle = new GUIStyle {normal = {background = i <= this.Level-1 ? this.LevelIconOn : this.LevelIconOff}};
					
					AudioController.ButtonSound(Tools.ScaledRect(info.levelIconRect.x + (i * info.levelIconPaddingX), info.levelIconRect.y + padding, info.levelIconRect.width, info.levelIconRect.height, false, false), string.Empty, levelIconStyle);
				}
			}
			
			// Level-less items always show their description; upgradable ones only while expanded.
			if (this.Level == -1 || this.IsChecked)
			{
				GUIStyle descriptionStyle = new GUIStyle { font = DescriptionFont, fontSize = (int)Tools.ScaleScalar(10f), wordWrap = true, alignment = TextAnchor.MiddleLeft, normal = { textColor = Color.white }};
				
				// Level-less items keep the unchecked layout for the description even when
				// checked.
				StoreButtonInfo currentInfo = this.Level == -1 ? (StoreButtonInfo)Info : info;
				
				// The rect is shifted left 35 and narrowed to three quarters of its configured
				// width before scaling.
				GUI.Label(Tools.ScaledRect(currentInfo.descriptionRect.x-35f, currentInfo.descriptionRect.y + padding, currentInfo.descriptionRect.width*.75f, currentInfo.descriptionRect.height, false, false), this.Description, descriptionStyle);
			}
		}
	}

	/// <summary>
	/// Store button info
	/// </summary>
	[System.Serializable]
	public class StoreButtonInfo : MenuListButton.ButtonInfo
	{
		/// <summary>
		/// Icon Rect
		/// </summary>
		public Rect iconRect;

		/// <summary>
		/// Player icon padding
		/// </summary>
		public Rect iconPadding;

		/// <summary>
		/// Player icon background Rect
		/// </summary>
		public Rect iconBackgroundRect;

		/// <summary>
		/// Amount of bananas.
		/// </summary>
		public Rect bottlesRect;

		/// <summary>
		/// Rect of the power-up description
		/// </summary>
		public Rect descriptionRect;

		/// <summary>
		/// Banana icon
		/// </summary>
		public Rect bottleIconRect;

		/// <summary>
		/// Level icons first Rect
		/// </summary>
		public Rect levelIconRect;

		/// <summary>
		/// Padding for the level icons
		/// </summary>
		public float levelIconPaddingX;

		/// <summary>
		/// Rect for the buy button
		/// </summary>
		public Rect buyButtonRect;
	}

	/// <summary>
	/// The power up upgrade prices.
	/// </summary>
	static readonly int[] PowerUpUpgradePrices=
	{
		1000,
		3000,
		8000,
		10000,
		15000
	};

	/// <summary>
	/// The maximum amount of power up level
	/// </summary>
	public const int MaxPowerUpLevel = 5;

	/// <summary>
	/// Determines whether the vehicle of the specified type is bought.
	/// </summary>
	/// <returns><c>true</c> if this instance is bought; otherwise, <c>false</c>.</returns>
	/// <param name="vehicle">Vehicle.</param>
	public static bool IsVehicleBought(PersonController.PlayerVehicle vehicle)
	{
		// Vehicles without a case here, including the default, count as always owned.
		string vehicleId = null;

		switch (vehicle)
		{
		case PersonController.PlayerVehicle.HoverBoard:
			vehicleId = HoverBoardButtonId;
			break;
		case PersonController.PlayerVehicle.StolenCape:
			vehicleId = StolenCapeButtonId;
			break;
		case PersonController.PlayerVehicle.UFOFromPluto:
			vehicleId = UFOFromPlutoButtonId;
			break;
		}

		if (vehicleId == null)
			return true;

		// Missing key reads as 0, so unbought is the default.
		return PlayerPrefs.GetInt(vehicleId + IsBoughtPlayerPrefsPostfix) != 0;
	}

	/// <summary>
	/// Use this for initialization
	/// </summary>
	public void Start()
	{
		// Runs once per Start; handlers added here and below are never removed, so a second Start
		// would double every callback.
		GetComponent<MenuScreen>().OnScrollViewGUI += DisplayContent;
		
		// Buttons must exist before the loop injects shared assets and event handlers into them.
		StoreButton.InitButtons();
		
		foreach (StoreButton button in StoreButton.Instance.Buttons)
		{
			button.ButtonBackground = buttonBackground;
			button.MenuSkin = menuSkin;
			button.Info = buttonsInfo;
			button.CheckedInfo = buttonsCheckedInfo;
			button.OptionsSkin = optionsSkin;
			button.InGameSkin = inGameSkin;
			button.ButtonNameFont = buttonNameFont;
			button.DescriptionFont = descriptionFont;
			button.BottleIcon = bottleIcon;
			button.LevelIconOn = levelIconOn;
			button.LevelIconOff = levelIconOff;
			button.OnBuyButtonClicked += OnBuyButtonClicked;
			button.OnStoreItemSelected += OnStoreItemSelected;
		}
	}

	/// <summary>
	/// Show the banner on the lower area of the screen
	/// </summary>
	void ShowBanner()
	{
		// Show the banner only if nothing has been purchased yet.
		if (!BillingManager.IsPurchased)
		{
			// Whole banner rect is one invisible button opening the purchase flow.
			if(AudioController.ButtonSound(Tools.ScaledRect(bannerRect.x, bannerRect.y, bannerRect.width, bannerRect.height, true, false), string.Empty, this.customGUIStyle))
				BillingManager.BuyBottles(this);
		}
	}

	/// <summary>
	/// Raises the GUI event
	/// </summary>
	public void OnGUI()
	{
		// Drawn before the skin is set, so it uses its own customGUIStyle and is painted under the
		// rest of the screen.
		ShowBanner();

		GUI.skin = this.menuSkin;

		// Top bar and the counter plate share customStyles[16], using its normal and hover
		// backgrounds as two separate textures.
		GUI.DrawTexture(Tools.ScaledRect(0, 0, 400, 55, true, false), GUI.skin.customStyles[16].normal.background);

		GUI.DrawTexture(Tools.ScaledRect(15, 10, 180, 40, true, false), GUI.skin.customStyles[16].hover.background);

		GUIStyle bottlesStyle = new GUIStyle
		{
			font = bottlesFont, 
			fontSize = (int)Tools.ScaleScalar(28),
			alignment = TextAnchor.MiddleLeft,
			normal = { textColor = Color.white }
		};

		GUI.Label(Tools.ScaleRect(bottlesRect, false, false), string.Format("{0:N0}", StatsController.Instance.TotalBottles), bottlesStyle);

		GUIStyle iconStyle = new GUIStyle { normal = { background = this.bottleIcon } };
		
		AudioController.ButtonSound(Tools.ScaleRect(bottlesIconRect, false, false), string.Empty, iconStyle);

		GUIStyle getBottlesStyle = new GUIStyle
		{
			font = bottlesFont,
			fontSize = (int)Tools.ScaleScalar(20f),
			alignment = TextAnchor.MiddleCenter,
			normal = GUI.skin.button.normal,
			active = GUI.skin.button.active
		};

		if (AudioController.ButtonSound(Tools.ScaleRect(getBottlesButtonRect), "Get Bananas".ToUpper(), getBottlesStyle))
		{
			SelectModeSceneController.Instance.SetUiType(SelectModeSceneController.UIType.BottlesMenu);
		}

		if (AudioController.ButtonSound(Tools.ScaledRect(backButtonRect.x, backButtonRect.y, backButtonRect.width, backButtonRect.height, false, false), "Back", menuSkin.customStyles[7]))
		{
			// Clears the expanded entry so the store reopens collapsed.
			StoreButton.Instance.UncheckAll();

			SelectModeSceneController.Instance.SetUiType(SelectModeSceneController.UIType.MainMenu);
		}
	}

	/// <summary>
	/// Display the menu contents inside the scroll view
	/// </summary>
	/// <param name="handleTap">Allow taps</param>
	private void DisplayContent(bool handleTap)
	{
		// Each section's height is added to topPadding so the next group starts below it.
		float topPadding = 0f;
		
		// Groups make each series draw at its own origin; BeginGroup/EndGroup must stay paired.
		GUI.BeginGroup(new Rect(0f, Tools.ScaleScalar(topPadding), Screen.width, Screen.height));

		MenuScreen.ButtonsSeriesInfo info = new MenuScreen.ButtonsSeriesInfo
		{
			buttonsPadding = new Rect(0f, 0f, 0f, this.buttonsPadding),
			labelBottomPadding = this.labelsBottomPadding,
			labelTopPadding = this.labelsTopPadding,
			labelRect = this.labelsRect
		};
		
		// Ids listed here decide both membership and order of each section.
		topPadding += GetComponent<MenuScreen>().DisplayButtonsSeries("Powerups".ToUpper(), StoreButton.Instance.GetButtonsById(new List<string>
		{
			GoldenStaffButtonId, WormHoleButtonId, WineBoosterButtonId, TigerClawButtonId
		}), info, handleTap);
		
		GUI.EndGroup();
		
		GUI.BeginGroup(new Rect(0f, Tools.ScaleScalar(topPadding), Screen.width, Screen.height));
		
		topPadding += GetComponent<MenuScreen>().DisplayButtonsSeries("Vehicles & Lives".ToUpper(), StoreButton.Instance.GetButtonsById(new List<string>
		{
			TheFatDragonButtonId, HoverBoardButtonId, StolenCapeButtonId, UFOFromPlutoButtonId
		}), info, handleTap);
		
		GUI.EndGroup();
		
		GUI.BeginGroup(new Rect(0f, Tools.ScaleScalar(topPadding), Screen.width, Screen.height));
		
		topPadding += GetComponent<MenuScreen>().DisplayButtonsSeries("Unlock Levels".ToUpper(), StoreButton.Instance.GetButtonsById(new List<string>
		{
			SurvivalModeButtonId
		}), info, handleTap);
		
		GUI.EndGroup();
	}
	
	/// <summary>
	/// Process the Buy button clicked event
	/// </summary>
	/// <param name="button">Button.</param>
	private void OnBuyButtonClicked(StoreButton button)
	{
		switch (button.ButtonType)
		{
		case StoreMenuButtonType.PowerUp:
			this.OnUpgradePowerUpButtonClicked(button);
			break;
		case StoreMenuButtonType.Vehicle:
			this.OnBuyVehicleButtonClicked(button);
			break;
		case StoreMenuButtonType.Location:
			this.OnBuyLocationButtonClicked(button);
			break;
		}
	}
	
	/// <summary>
	/// Process the upgrade power-up button clicked event
	/// </summary>
	/// <param name="button">Button.</param>
	private void OnUpgradePowerUpButtonClicked(StoreButton button)
	{
		// See if the player reached the maximum level already
		if (button.Level >= MaxPowerUpLevel)
			return;

		// Level is never above four here because of the early return, so the price lookup after
		// the increment stays within the five prices.
		Debug.Log("Distract coins:" + button.BottlesCount);
		
		// Make sure the player has bananas to buy power up
		if (StatsController.TakeBottleLikeGameCoins(button.BottlesCount))
		{
			// Increase power up level by one
			button.Level++;
			
			// Save the power up level
			PlayerPrefs.SetInt(button.Id + LevelPlayerPrefsPostfix, button.Level);
			
			// Save power up duration
			PowerUp.SetPowerUpDurationTimeForPowerUpType(button.PowerUpType, button.Level);
			
			// Check if this is the final level
			if (button.Level >= MaxPowerUpLevel)
			{
				// Reaching level 5 marks the item bought, which hides its price and buy caption.
				MarkItemAsBought(button);
				
				// Report achievement
				ReportButtonAchievement(button);
			}
			else // Calculate next level price and save it
			{
				// Price of the next step: after reaching Level 2 the stored price becomes 8000.
				button.BottlesCount = PowerUpUpgradePrices[button.Level];	
				PlayerPrefs.SetInt(button.Id + BottlesCountPlayerPrefsPostfix, button.BottlesCount);
			}
		}
		else
		{
			// Show there is not enough bananas dialog
			GetComponent<MenuScreen>().ShowDialog("Get Bananas", "Sorry, you have too few bananas to purchase the item.", MenuScreen.DialogInfo.DialogButtonsType.Ok);
		}
	}
	
	/// <summary>
	/// Reports the achievement associated with the button
	/// </summary>
	/// <param name="button">Button.</param>
	static void ReportButtonAchievement(StoreButton button)
	{
		// Report achievement
		if (button.AchievementId != null)
			AchievementsController.ReportAchievement(button.AchievementId);
	}
	
	/// <summary>
	/// Process the Buy vehicle button clicked event
	/// </summary>
	/// <param name="button">Button.</param>
	private void OnBuyVehicleButtonClicked(StoreButton button)
	{
		// Buy the vehicle if there's enough bananas
		if (StatsController.TakeBottleLikeGameCoins(button.BottlesCount))
		{
			// Mark the vehicle as bought
			MarkItemAsBought(button);

			// Select the vehicle
			SelectPlayerVehicle(button);

			// Report achievement
			ReportButtonAchievement(button);
		}
		else
		{
			// Show the "Not enough bananas" dialog
			GetComponent<MenuScreen>().ShowDialog("Get Bananas", "Sorry, you have too few bananas to purchase the item.", MenuScreen.DialogInfo.DialogButtonsType.Ok);
		}
	}
	
	/// <summary>
	/// Process the Buy location button clicked event
	/// </summary>
	/// <param name="button">Button.</param>
	private void OnBuyLocationButtonClicked(StoreButton button)
	{
		// Buy the location if there's enough bananas
		if (StatsController.TakeBottleLikeGameCoins(button.BottlesCount))
		{
			// Mark the location as bought
			MarkItemAsBought(button);
		}
		else
		{
			// Show the "Not enough bananas" dialog
			GetComponent<MenuScreen>().ShowDialog("Get Bananas", "Sorry, you have too few bananas to purchase the item.", MenuScreen.DialogInfo.DialogButtonsType.Ok);
		}
	}
	
	/// <summary>
	/// Handle the store item selection
	/// </summary>
	/// <param name="button">Button.</param>
	static void OnStoreItemSelected(StoreButton button)
	{
		// Handle other vehicles
		if (button.ButtonType == StoreMenuButtonType.Vehicle)
			SelectPlayerVehicle(button);
	}
	
	/// <summary>
	/// Marks the item as bought.
	/// </summary>
	/// <param name="button">Button.</param>
	static void MarkItemAsBought(StoreButton button)
	{
		// The flag is saved to PlayerPrefs so ownership survives restarts and IsVehicleBought can
		// read it.
		button.IsBought = true;
		PlayerPrefs.SetInt(button.Id + IsBoughtPlayerPrefsPostfix, 1);
		
		// Collapses the list after a purchase so the layout redraws in its bought state.
		StoreButton.Instance.UncheckAll();
	}
	
	/// <summary>
	/// Selects the player vehicle.
	/// </summary>
	/// <param name="button">Button.</param>
	static void SelectPlayerVehicle(StoreButton button)
	{
		// Saved index must match the IsSelected checks in InitButtons (0 to 3), which compare the
		// enum's integer value.
		PlayerPrefs.SetInt(PlayerVehicleKey, (int)button.PlayerVehicle);
		// Clearing every selection first keeps exactly one active entry; this also clears
		// non-vehicle entries.
		StoreButton.Instance.UnselectAll();
		button.IsSelected = true;
	}
}
