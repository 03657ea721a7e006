/*
 * Drives the game's heads-up display and menus. One UIType value picks which menu hierarchy is
 * active and what OnGUI draws. Awake publishes the static Instance, hooks the pause drawing into
 * the paused menu's MenuScreen event and deactivates all three menus. SetUiType then swaps menus
 * by deactivating the current one and activating the new one. Update refreshes the alcohol bar
 * each frame, from the player's PowerUp component or from its alcohol level depending on survival
 * mode. Menu buttons reset or resume the game through GameController, and the share buttons start
 * a social login whose static events, subscribed while enabled, open the post or tweet dialog.
 */
using System.Security.Cryptography;
using UnityEngine;

public class UIController : MonoBehaviour {

	/// <summary>
	/// None has no menu, so GetMenu returns null for it and showing or hiding it does nothing.
	/// CurrentType starts as InGame (value 0), so the first SetUiType call deactivates the in-game
	/// menu.
	/// </summary>
	public enum UIType
	{
		InGame 		= 0,
		Pause 		= 1,
		DeathScreen	= 2,

		None		= 10
	}

	[System.Serializable]
	public class ProgressBar
	{
		public Vector3 position;
		public float width;
		public GUITexture background;
		public GUITexture foreground;

		private float progress;

		public float Progress
		{
			get
			{
				return progress;
			}
			set
			{
				// The value is not clamped. For example, 1.5 makes the foreground 1.5 × width
				// wide, running past the background's right edge.
				progress = value;

				background.transform.localScale = new Vector3(width, background.transform.localScale.y, background.transform.localScale.z);

				foreground.transform.localPosition = new Vector3(position.x, position.y, position.z + 1f);
				// Shifts the foreground's centre so its left edge stays at position.x - width/2.
				// With width 100 and progress 0.25, the offset is 12.5 - 50 = -37.5, and the
				// 25-wide foreground spans -50 to -25 around position.x. The z is one unit above
				// position for layering.
				foreground.transform.localPosition = new Vector3(position.x + (width * progress / 2f - width / 2f), position.y, position.z + 1f);
				foreground.transform.localScale = new Vector3(width * progress, foreground.transform.localScale.y, foreground.transform.localScale.z);
			}
		}

		/// <summary>
		/// Show and Hide only toggle the textures' enabled flags. Progress keeps its value while
		/// the bar is hidden.
		/// </summary>
		public void Show()
		{
			background.enabled = true;
			foreground.enabled = true;
		}

		public void Hide()
		{
			background.enabled = false;
			foreground.enabled = false;
		}
	}

	public GUISkin inGameSkin;
	public GUISkin menuSkin;
	public Texture2D cameraButton;
	public Rect cameraButtonRect;
	public Texture2D pauseButton;
	public Rect pauseButtonRect;
	public Texture2D goldenStaffIcon;
	public Texture2D wormholeIcon;
	public Texture2D wineBoosterIcon;
	public Texture2D tigerClawIcon;
	public Texture2D bottleIcon;
	public Rect powerUpIconRect;
	public Rect bottleIconRect;
	public ProgressBar alcoholBar;
	public Transform inGameMenu;
	public Transform pausedMenu;
	public Transform deathScreenMenu;

	/// <summary>
	/// Assigned in Awake, so the last UIController to wake becomes the shared instance.
	/// </summary>
	public static UIController Instance;
	public UIType CurrentType { get; private set; }

	//pausedMenu
	public Rect pauseMenuRightTextRect;
	public Rect pauseMenuLeftTextRect;
	public float pauseMenuTextPadding;

	//DeathScreenMenu
	public Rect deathScreenTextRect;
	public Font deathScreenTextFont;
	public Font Rightfont;

	public Rect deathScreenScoreLabelRect;
	public Rect deathScreenScoreRect;
	public Font deathScreenScoreFont;

	public Rect deathScreenRightTextRect;
	public Rect deathScreenLeftTextRect;
	public float deathScreenTextPadding;

	public float buttonsPaddingY;

	public Vector2 buttonsSize;
	public Vector2 pauseButtonsPos;

	public Rect deathScreenShareLabelRect;
	public Rect deathScreenTwitterRect;
	public Rect deathScreenFacebookRect;
	public Texture2D deathScreenTwitterButton;
	public Texture2D deathScreenFacebookButton;
	
	//Globals
	private static bool isInitialized = false;

	/// <summary>
	/// Maps each menu type to its root transform. None, or any unlisted value, yields null.
	/// </summary>
	private Transform GetMenu(UIType type)
	{
		switch(type)
		{
			case UIType.InGame:
			{
				return inGameMenu;
			}

			case UIType.Pause:
			{
				return pausedMenu;
			}

			case UIType.DeathScreen:
			{
				return deathScreenMenu;
			}

			default:
			{
				return null;
			}
		}
	}

	/// <summary>
	/// Does nothing when the type has no menu or the transform is unassigned. Otherwise it
	/// activates or deactivates the whole menu hierarchy.
	/// </summary>
	private void SetMenuVisibility(UIType type, bool v)
	{
		Transform menu = GetMenu(type);
		GameObject initMenu = (menu != null) ? menu.gameObject : null;

		if(initMenu != null)
		{
			initMenu.SetActiveRecursively(v);
		}
	}

	private void HideMenu(UIType type)
	{
		SetMenuVisibility(type, false);
	}
	
	private void ShowMenu(UIType type)
	{
		SetMenuVisibility(type, true);
	}
	
	/// <summary>
	/// Hides the old menu before showing the new one. Passing the type that is already current
	/// therefore leaves that menu shown, not hidden.
	/// </summary>
	public void SetUiType(UIType type)
	{
		HideMenu(CurrentType);

		ShowMenu(type);

		CurrentType = type;
	}

	// Awake is called when the script instance is being loaded.
	void Awake () 
	{	
		// The paused menu must carry a MenuScreen component. Without it, GetComponent returns null
		// and the event subscription throws.
		Instance = this;

		//subscribe to PausedMenuUpdated
		pausedMenu.GetComponent<MenuScreen>().OnNonScrollViewGUI += DrawPauseMenu;


		// Starts with every menu inactive, while CurrentType keeps its default of InGame.
		HideMenu(UIType.InGame);
		HideMenu(UIType.Pause);
		HideMenu(UIType.DeathScreen);
	}

	// Use this for initialization
	void Start () 
	{
		// Sizes the foreground to zero width before the first frame.
		alcoholBar.Progress = 0f;
	}

	// OnEnable is called when the object becomes enabled or active.
	void OnEnable () 
	{
		// Subscribes to static social events while enabled. OnDisable removes the same handlers,
		// so a disabled or destroyed controller stays out of the events' lists.
		Facebook.LoggedIn += OnFacebookLogin;
		Facebook.MessageSent += OnFacebookMessageSent;
		Twitter.LoggedIn += OnTwitterLogin;
		Twitter.MessageSent += OnTwitterMessageSent;
	}

	// OnDisable is called when the behaviour becomes disabled or inactive.
	void OnDisable () 
	{
		Facebook.LoggedIn -= OnFacebookLogin;
		Facebook.MessageSent -= OnFacebookMessageSent;
		Twitter.LoggedIn -= OnTwitterLogin;
		Twitter.MessageSent -= OnTwitterMessageSent;
	}

	// Update is called once per frame
	void Update () 
	{
		UpdateAlcoholBar();
	}

	/// <summary>
	/// Runs every frame whatever menu is showing. In normal mode the bar shows the power-up's
	/// remaining share, so a PowerUp progress of 0.3 draws 0.7, and the bar hides when the player
	/// has no PowerUp. In survival mode it shows Alcohol / MaxAlcohol (30 of 100 gives 0.3) and
	/// keeps whatever visibility it last had.
	/// </summary>
	private void UpdateAlcoholBar()
	{
		if( GameController.IsSurvival == false)
		{
			PowerUp powerUpComponent = PersonController.Instance.GetComponent<PowerUp>();
			
			if( powerUpComponent != null )
			{
				alcoholBar.Show();
				alcoholBar.Progress = 1f - powerUpComponent.Progress;
			}
			else
			{
				alcoholBar.Hide();
			}
		}
		else
		{
			alcoholBar.Progress = PersonController.Instance.Alcohol / PersonController.MaxAlcohol;
		}
	}

	/// <summary>
	/// The Pause case draws nothing here because DrawPauseMenu runs through the paused menu's
	/// OnNonScrollViewGUI event. None also draws nothing.
	/// </summary>
	void OnGUI()
	{
		//UI Type
		switch(CurrentType)
		{
			case UIType.InGame:
			{
				DrawInGameMenu();
			}break;

			case UIType.Pause:
			{

			}break;

			case UIType.DeathScreen:
			{
				DrawDeathScreenMenu();
			}break;

			default:break;
		}
	}

	/// <summary>
	/// Draws the end-of-run screen: two buttons, a title, the score, three stat rows and the share
	/// label, then the social buttons.
	/// </summary>
	private void DrawDeathScreenMenu()
	{
		GUI.skin = menuSkin;

		// Spreads the two buttons horizontally around pauseButtonsPos.x. With x = 200 and
		// buttonsPaddingY = 50, "Play again" sits at 170 and "Main Menu" at 200 + 30 + 50 = 280,
		// both 20 units below pauseButtonsPos.y.
		float buttonOffsetY = 30;

		GUI.backgroundColor = Color.white;
		
		//Buttons
		if(AudioController.ButtonSound( Tools.ScaledRect(	pauseButtonsPos.x - buttonOffsetY, pauseButtonsPos.y + 20, 
		                                               		buttonsSize.x, buttonsSize.y,true, false), "Play again", GUI.skin.customStyles[9]))
		{
			GameController.Instance.Reset(1);
		}

		buttonOffsetY += buttonsPaddingY;
		GUI.backgroundColor = Color.white;

		if(AudioController.ButtonSound( Tools.ScaledRect(	pauseButtonsPos.x + buttonOffsetY, pauseButtonsPos.y + 20, 
		                                               		buttonsSize.x, buttonsSize.y,true, false), "Main Menu", GUI.skin.customStyles[8]))
		{
			GameController.Instance.Reset(0);
		}

		//Labels
		GUIStyle titleStyle = new GUIStyle();
		titleStyle.font = deathScreenTextFont;
		titleStyle.alignment = TextAnchor.MiddleCenter;
		titleStyle.normal.textColor = Color.white;
		titleStyle.fontSize = (int)Tools.ScaleScalar(20);

		GUI.Label( Tools.ScaleRect(deathScreenTextRect, true, false), "You can do much better!".ToUpper(), titleStyle);

		//Score
		titleStyle.fontSize = (int)Tools.ScaleScalar(18);
		GUI.Label( Tools.ScaleRect(deathScreenScoreLabelRect, true, false), "Score".ToUpper(), titleStyle);

		GUIStyle scoreStyle = new GUIStyle();
		scoreStyle.font = deathScreenScoreFont;
		scoreStyle.alignment = TextAnchor.MiddleCenter;
		scoreStyle.normal.textColor = Color.yellow;
		scoreStyle.fontSize = (int)Tools.ScaleScalar(46);

		// N0 formats with group separators and no decimals under the current culture, for example
		// 12345 becomes "12,345".
		GUI.Label( Tools.ScaleRect(deathScreenScoreRect, true, false), string.Format("{0:N0}", StatsController.Instance.Score), scoreStyle);

		//Other Texts
		GUIStyle textLeftStyle = new GUIStyle();
		textLeftStyle.font = menuSkin.font;
		textLeftStyle.alignment = TextAnchor.MiddleRight;
		textLeftStyle.normal.textColor = Color.yellow;
		textLeftStyle.fontSize = (int)Tools.ScaleScalar(20);

		GUIStyle textRightStyle = new GUIStyle();
		textRightStyle.font = Rightfont;
		textRightStyle.alignment = TextAnchor.MiddleLeft;
		textRightStyle.normal.textColor = Color.white;
		textRightStyle.fontSize = (int)Tools.ScaleScalar(28);

		// DISTANCE
		buttonOffsetY = 0;
		GUI.Label( Tools.ScaledRect(deathScreenLeftTextRect.x, deathScreenLeftTextRect.y + buttonOffsetY, 
		                            deathScreenLeftTextRect.width, deathScreenLeftTextRect.height,true, false), 
		          string.Format("{0}", "Distance:".ToUpper()), textLeftStyle);
		
		GUI.Label( Tools.ScaledRect(deathScreenRightTextRect.x, deathScreenRightTextRect.y + buttonOffsetY, 
		                            deathScreenRightTextRect.width, deathScreenRightTextRect.height,true, false), 
		          string.Format("{0} m", StatsController.Instance.Distance), textRightStyle);
		
		// BANANAS
		buttonOffsetY += deathScreenTextPadding;
		GUI.Label( Tools.ScaledRect(deathScreenLeftTextRect.x, deathScreenLeftTextRect.y + buttonOffsetY, 
		                            deathScreenLeftTextRect.width, deathScreenLeftTextRect.height,true, false), 
		          string.Format("{0}", "Bananas:".ToUpper()), textLeftStyle);
		
		GUI.Label( Tools.ScaledRect(deathScreenRightTextRect.x, deathScreenRightTextRect.y + buttonOffsetY, 
		                            deathScreenRightTextRect.width, deathScreenRightTextRect.height,true, false), 
		          string.Format("{0}", StatsController.Instance.BottlesCount), textRightStyle);

		// MULTIPLIER
		buttonOffsetY += deathScreenTextPadding;
		GUI.Label( Tools.ScaledRect(deathScreenLeftTextRect.x, deathScreenLeftTextRect.y + buttonOffsetY, 
		                            deathScreenLeftTextRect.width, deathScreenLeftTextRect.height,true, false), 
		          string.Format("{0}", "Multiplier:".ToUpper()), textLeftStyle);
		
		GUI.Label( Tools.ScaledRect(deathScreenRightTextRect.x, deathScreenRightTextRect.y + buttonOffsetY, 
		                            deathScreenRightTextRect.width, deathScreenRightTextRect.height,true, false), 
		          string.Format("{0} x", StatsController.Instance.Multiplier), textRightStyle);
		
		//Share text
		textRightStyle.normal.textColor = Color.white;
		textRightStyle.fontSize = (int)Tools.ScaleScalar(18);

		GUI.Label( Tools.ScaledRect(deathScreenShareLabelRect.x, deathScreenShareLabelRect.y + buttonOffsetY, 
		                            deathScreenShareLabelRect.width, deathScreenShareLabelRect.height,true, false), 
		          "Share".ToUpper(), textRightStyle);

		// The skin switches back before the social buttons, so their texture buttons use the
		// in-game skin's styling.
		GUI.skin = inGameSkin;

		//Buttons
		DrawSocialButtons();
	}

	/// <summary>
	/// A click only starts the login. The post dialog or tweet sheet opens later from the LoggedIn
	/// handlers.
	/// </summary>
	private void DrawSocialButtons()
	{
		if(AudioController.ButtonSound(Tools.ScaledRect(	deathScreenTwitterRect.x, deathScreenTwitterRect.y, 
		                                             		deathScreenTwitterRect.width, deathScreenTwitterRect.height,true, true), 
		                               deathScreenTwitterButton))
		{
			TwitterShareOnClicked();
		}

		if(AudioController.ButtonSound(Tools.ScaledRect(	deathScreenFacebookRect.x, deathScreenFacebookRect.y, 
		                                              		deathScreenFacebookRect.width, deathScreenFacebookRect.height,true, true), 
		                               deathScreenFacebookButton))
		{
			FacebookShareOnClicked();
		}
	}

	/// <summary>
	/// Called by MenuScreen during GUI drawing. The buttons are drawn on every call, but their
	/// actions run only when handleTap is true.
	/// </summary>
	private void DrawPauseMenu(bool handleTap)
	{
		GUI.skin = menuSkin;

		GUIStyle buttonsCC 			= new GUIStyle(GUI.skin.button);
		buttonsCC.active.textColor 	= (!handleTap)?Color.white:(new Color(0.2f, 0f, 0f));

		float buttonOffsetX 	= 0;

		// Buttons are laid out left to right. With x = 300, buttonsSize.x = 100 and padding 120,
		// "New Game" is at 200, "Main Menu" at 420 and "Resume" at 300 + 240 + 100 = 640.
		if(AudioController.ButtonSound( Tools.ScaledRect(	pauseButtonsPos.x - buttonsSize.x, pauseButtonsPos.y, 
		                                               buttonsSize.x, buttonsSize.y,true, false), "New Game", GUI.skin.customStyles[9]))
		{
			if(handleTap)
			{
				// The reset runs only if the player confirms in the yes/no dialog. Both remaining
				// callbacks are null.
				pausedMenu.GetComponent<MenuScreen>().ShowDialog(	"Wise Decision?", 
																	"Are you sure you want to start a new game?\nYour progress would be lost.",
																	MenuScreen.DialogInfo.DialogButtonsType.YesNo,
																	delegate { GameController.Instance.Reset(1); },
																	null,
																	null);
			}	
		}

		buttonOffsetX += buttonsPaddingY;

		if(AudioController.ButtonSound( Tools.ScaledRect(	pauseButtonsPos.x + buttonOffsetX, pauseButtonsPos.y, 
		                                               		buttonsSize.x, buttonsSize.y,true, false),"Main Menu", GUI.skin.customStyles[8]))
		{
			if(handleTap)
			{
				pausedMenu.GetComponent<MenuScreen>().ShowDialog(	"Wise Decision?", 
				                                                 	"Are you sure you want to return to menu?\nYour progress would be lost.",
				                                                 	MenuScreen.DialogInfo.DialogButtonsType.YesNo,
				                                                 	delegate { GameController.Instance.Reset(0); },
				                                                 	null,
				                                                 	null);
			}
		}

		buttonOffsetX += buttonsPaddingY;

		if(AudioController.ButtonSound( Tools.ScaledRect(	pauseButtonsPos.x + buttonOffsetX + buttonsSize.x, pauseButtonsPos.y, 
		                                               		buttonsSize.x, buttonsSize.y,true, false), "Resume", GUI.skin.customStyles[10]))
		{
			if(handleTap)
			{
				// Resume acts at once, with no confirmation.
				GameController.Resume();
			}
		}

		//Score
		GUIStyle pausedMenuTitleLeftStyle = new GUIStyle
		{
			font 			= menuSkin.font,
			alignment 		= TextAnchor.MiddleRight,
			normal 			= { textColor = Color.yellow }
		};

		// The right-column font is loaded by resource path on each call to this method.
		GUIStyle pausedMenuTitleRightStyle = new GUIStyle
		{
			font 			= Resources.Load("Mido-score") as Font,
			alignment 		= TextAnchor.MiddleLeft,
			normal 			= { textColor = Color.white }
		};

		pausedMenuTitleLeftStyle.fontSize 	= (int)Tools.ScaleScalar(22);
		pausedMenuTitleRightStyle.fontSize = (int)Tools.ScaleScalar(36);

		//Score
		buttonOffsetX = 0;
		GUI.Label( Tools.ScaledRect(pauseMenuLeftTextRect.x, pauseMenuLeftTextRect.y + buttonOffsetX, 
		                            pauseMenuLeftTextRect.width, pauseMenuLeftTextRect.height,true, false), 
		          string.Format("{0}", "Score:".ToUpper()), pausedMenuTitleLeftStyle);
		
		GUI.Label( Tools.ScaledRect(pauseMenuRightTextRect.x, pauseMenuRightTextRect.y + buttonOffsetX, 
		                            pauseMenuRightTextRect.width, pauseMenuRightTextRect.height,true, false), 
		          string.Format("{0:N0}", StatsController.Instance.Score), pausedMenuTitleRightStyle);

		//Distance
		buttonOffsetX += pauseMenuTextPadding;
		GUI.Label( Tools.ScaledRect(pauseMenuLeftTextRect.x, pauseMenuLeftTextRect.y + buttonOffsetX, 
		                            pauseMenuLeftTextRect.width, pauseMenuLeftTextRect.height,true, false), 
		          string.Format("{0}", "Distance:".ToUpper()), pausedMenuTitleLeftStyle);
		
		GUI.Label( Tools.ScaledRect(pauseMenuRightTextRect.x, pauseMenuRightTextRect.y + buttonOffsetX, 
		                            pauseMenuRightTextRect.width, pauseMenuRightTextRect.height,true, false), 
		          string.Format("{0} m", StatsController.Instance.Distance), pausedMenuTitleRightStyle);

		//Bananas
		buttonOffsetX += pauseMenuTextPadding;
		GUI.Label( Tools.ScaledRect(pauseMenuLeftTextRect.x, pauseMenuLeftTextRect.y + buttonOffsetX, 
		                            pauseMenuLeftTextRect.width, pauseMenuLeftTextRect.height,true, false), 
		          string.Format("{0}", "Bananas:".ToUpper()), pausedMenuTitleLeftStyle);
		
		GUI.Label( Tools.ScaledRect(pauseMenuRightTextRect.x, pauseMenuRightTextRect.y + buttonOffsetX, 
		                            pauseMenuRightTextRect.width, pauseMenuRightTextRect.height,true, false), 
		          string.Format("{0}", StatsController.Instance.BottlesCount), pausedMenuTitleRightStyle);

		//Multiplier
		buttonOffsetX += pauseMenuTextPadding;
		GUI.Label( Tools.ScaledRect(pauseMenuLeftTextRect.x, pauseMenuLeftTextRect.y + buttonOffsetX, 
		                            pauseMenuLeftTextRect.width, pauseMenuLeftTextRect.height,true, false), 
		          string.Format("{0}", "Multiplier:".ToUpper()), pausedMenuTitleLeftStyle);
		
		GUI.Label( Tools.ScaledRect(pauseMenuRightTextRect.x, pauseMenuRightTextRect.y + buttonOffsetX, 
		                            pauseMenuRightTextRect.width, pauseMenuRightTextRect.height,true, false), 
		          string.Format("{0}x", StatsController.Instance.Multiplier), pausedMenuTitleRightStyle);
	}

	/// <summary>
	/// Draws the camera and pause buttons, plus an icon for the active power-up or, in survival
	/// mode, the bottle icon, all in the same rectangle.
	/// </summary>
	private void DrawInGameMenu()
	{
		GUI.skin = inGameSkin;

		//Camera
		if(AudioController.ButtonSound(Tools.ScaleRect(cameraButtonRect, true), cameraButton))
		{
			// Toggles between first and third person. Any view other than First switches to First.
			PersonController.PersonView = (PersonController.PersonView == PersonController.ViewType.First)?PersonController.ViewType.Third:PersonController.ViewType.First;
		}

		//Pause
		if(AudioController.ButtonSound(Tools.ScaleRect(pauseButtonRect, new Tools.BoolVector2 { y = true }), pauseButton))
		{
			GameController.Pause();
		}

		// BOTTLE
		if (!GameController.IsSurvival)
		{
			PowerUp powerUpComponent = PersonController.Instance.GetComponent<PowerUp>();
			if (powerUpComponent != null)
			{
				// The icon is drawn as a button whose click result is discarded. A power-up type
				// without a case draws no icon.
				switch (powerUpComponent.powerUpType) {
					case PowerUp.PowerUpType.GoldenStaff:
							AudioController.ButtonSound(Tools.ScaledRect(powerUpIconRect.x, powerUpIconRect.y, powerUpIconRect.width, powerUpIconRect.height), goldenStaffIcon);
							break;
					case PowerUp.PowerUpType.WormHole:
							AudioController.ButtonSound (Tools.ScaledRect (powerUpIconRect.x, powerUpIconRect.y, powerUpIconRect.width, powerUpIconRect.height), wormholeIcon);
							break;
					case PowerUp.PowerUpType.WineBooster:
							AudioController.ButtonSound(Tools.ScaledRect(powerUpIconRect.x, powerUpIconRect.y, powerUpIconRect.width, powerUpIconRect.height), wineBoosterIcon);
							break;
					case PowerUp.PowerUpType.TigerClaw:
							AudioController.ButtonSound(Tools.ScaledRect(powerUpIconRect.x, powerUpIconRect.y, powerUpIconRect.width, powerUpIconRect.height), tigerClawIcon);
							break;
					default:
							break;
				}
			}
		}
		else
		{
				AudioController.ButtonSound (Tools.ScaledRect (powerUpIconRect.x, powerUpIconRect.y, powerUpIconRect.width, powerUpIconRect.height), bottleIcon);
		}
	}

	private void FacebookShareOnClicked()
	{
		Facebook.Login();
	}

	private void TwitterShareOnClicked()
	{
		Twitter.Login();
	}

	/// <summary>
	/// Fires once a Facebook login completes and opens the post dialog.
	/// </summary>
	private static void OnFacebookLogin() 
	{
		FacebookShowPostMessageDialog();
	}

	public static void FacebookShowPostMessageDialog() {
		Facebook.ShowPostDialog();
	}

	private void OnFacebookMessageSent(string url)
	{
	}

	/// <summary>
	/// Fires once a Twitter login completes and opens the tweet composer.
	/// </summary>
	private static void OnTwitterLogin() {
		TwitterComposeTweet();
	}

	public static void TwitterComposeTweet()
	{
		Twitter.ShowTweetSheet();
	}

	public void OnTwitterMessageSent()
	{
	}
}
