/*
 * Builds a menu screen that lists ways to earn bottles: one in-app purchase and several
 * social-promotion rewards. Start creates the shared button list through
 * BottlesButton.InitButtons, copies the inspector skins, fonts and layout into each button, and
 * registers DisplayContent as the MenuScreen scroll-view callback. Each frame, DisplayContent
 * shows the paid series only while BillingManager reports no purchase, then shows the free rewards
 * not yet claimed. Clicks go through OnBottlesButtonClicked: the purchase goes to BillingManager,
 * like, follow and subscribe grant bottles at once, and shares only grant bottles when the
 * Facebook or Twitter message-sent event fires. Claimed rewards are saved in PlayerPrefs under the
 * button id plus "IsBought".
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.Billing;

public class BottlesMenuController : MonoBehaviour
{
	/// <summary>
	/// Button ids serve both as switch labels in OnBottlesButtonClicked and as PlayerPrefs key
	/// prefixes. Renaming one leaves any flag already saved under the old key unread.
	/// </summary>
	private const string UpgradeEverythingButtonId = "UpgradeEverything";
	private const string ShareOnFacebookButtonId = "ShareOnFacebook";
	private const string ShareOnTwitterButtonId = "ShareOnTwitter";
	private const string LikeOnFacebookButtonId = "LikeOnFacebook";
	private const string FollowOnTwitterButtonId = "FollowOnTwitter";
	private const string SubscribeOnYoutubeButtonId = "SubscribeOnYoutube";
	private const string ReviewInAppStoreButtonId = "ReviewInAppStore";


	/// <summary>
	/// Bottles granted per action. The same constant is shown on the row and passed to
	/// StatsController when granted, so the shown and granted amounts match.
	/// </summary>
	private const int ShareOnFacebookBottlesQuantity = 500;
	private const int ShareOnTwitterBottlesQuantity = 500;
	private const int LikeOnFacebookBottlesQuantity = 1000;
	private const int FollowOnTwitterBottlesQuantity = 1000;
	private const int SubscribeOnYoutubeBottlesQuantity = 1000;
	private const int ReviewInAppStoreBottlesQuantity = 500;

	/// <summary>
	/// Appended to a button id to form its saved flag key, e.g. "LikeOnFacebook" + "IsBought" gives
	/// "LikeOnFacebookIsBought". The value 1 marks the reward as claimed.
	/// </summary>
	private const string IsBoughtPlayerPrefsPostfix = "IsBought";
	public GUISkin menuSkin;
	public GUISkin optionsSkin;
	public GUISkin inGameSkin;

    public Texture2D buttonBackground;
	public BottlesButtonInfo buttonsInfo;
	public Font buttonNameFont;
    public Font descriptionFont;
    public MenuScreen.ButtonsSeriesInfo seriesInfo;
    public Rect backButtonRect;
    public Rect bannerRect;
	public GUIStyle customGUIStyle;

    /// <summary>
    /// A list row that also serves as the list container: the static Instance holds every row in
    /// its Buttons, and each row draws itself and raises BottlesButtonClicked when tapped.
    /// </summary>
    private class BottlesButton : MenuListButton
    {
        public delegate void BottlesButtonEventsHandler(BottlesButton button);

        /// <summary>
        /// Set by InitButtons. It must exist before DisplayContent, OnGUI or MarkButtonAsBought
        /// read it.
        /// </summary>
        public static BottlesButton Instance;

        public event BottlesButtonEventsHandler BottlesButtonClicked;

        public bool IsFree { get; set; }
        public int BottlesCount { get; set; }
        public float Price { get; set; }
        public Texture2D Icon { get; set; }
        public BottlesButtonType ButtonType { get; set; }
        public Font DescriptionFont { get; set; }
        public GUISkin InGameSkin { get; set; }
        public GUISkin OptionsSkin { get; set; }

        /// <summary>
        /// Replaces Instance with a fresh list on every call and reads each social row's claimed
        /// flag from PlayerPrefs. A missing key reads as 0, so a reward never seen starts
        /// unclaimed. The upgrade row always starts not bought; whether it shows is decided by
        /// BillingManager.IsPurchased in DisplayContent. Skins, fonts and handlers are not set
        /// here; Start fills them in afterwards.
        /// </summary>
        public static void InitButtons() {
			Instance = new BottlesButton
			{
				Buttons = new List<MenuListButton>
                {
                    new BottlesButton { Id = UpgradeEverythingButtonId, Name = "Upgrade All".ToUpper(), BottlesCount = BillingManager.UpgradeEverythingBottlesQuantity, IsBought = false, Price = 0.99f, Icon = null, 
                        ButtonType = BottlesButtonType.InAppPurchase, Description ="Buy and get" },
					new BottlesButton { Id = ShareOnFacebookButtonId, Name = "FB Share".ToUpper(), BottlesCount = ShareOnFacebookBottlesQuantity, IsBought = Convert.ToBoolean(PlayerPrefs.GetInt(ShareOnFacebookButtonId + IsBoughtPlayerPrefsPostfix)), 
                        Icon = Resources.Load("UpgradeIcons/ApeDash/btn_fb") as Texture2D, ButtonType = BottlesButtonType.SocialPromotion, Description = "Share this to get " }, 
		            new BottlesButton { Id = ShareOnTwitterButtonId, Name = "Tweet".ToUpper(), BottlesCount = ShareOnTwitterBottlesQuantity, IsBought = Convert.ToBoolean(PlayerPrefs.GetInt(ShareOnTwitterButtonId + IsBoughtPlayerPrefsPostfix)), 
                        Icon = Resources.Load("UpgradeIcons/ApeDash/btn_twitter") as Texture2D, ButtonType = BottlesButtonType.SocialPromotion, Description = "Tweet this to get " },
                    new BottlesButton { Id = LikeOnFacebookButtonId, Name = "Like".ToUpper(), IsBought = Convert.ToBoolean(PlayerPrefs.GetInt(LikeOnFacebookButtonId + IsBoughtPlayerPrefsPostfix)), BottlesCount = LikeOnFacebookBottlesQuantity,
                        Icon = Resources.Load("UpgradeIcons/ApeDash/icon_likeFB") as Texture2D, ButtonType = BottlesButtonType.SocialPromotion, Description = "Like us to get " }, 
		            new BottlesButton { Id = FollowOnTwitterButtonId, Name = "Follow".ToUpper(), IsBought = Convert.ToBoolean(PlayerPrefs.GetInt(FollowOnTwitterButtonId + IsBoughtPlayerPrefsPostfix)), BottlesCount = FollowOnTwitterBottlesQuantity, 
                        Icon = Resources.Load("UpgradeIcons/ApeDash/btn_twitter") as Texture2D, ButtonType = BottlesButtonType.SocialPromotion, Description = "Follow us to get " },
                     new BottlesButton { Id = SubscribeOnYoutubeButtonId, Name = "Subscribe".ToUpper(), IsBought = Convert.ToBoolean(PlayerPrefs.GetInt(SubscribeOnYoutubeButtonId + IsBoughtPlayerPrefsPostfix)), BottlesCount = SubscribeOnYoutubeBottlesQuantity, 
                        Icon = Resources.Load("UpgradeIcons/ApeDash/icon_youtube_ape") as Texture2D, ButtonType = BottlesButtonType.SocialPromotion, Description = "Subscribe to our channel to get " },

                }	  
            };
        }
		/// <summary>
		/// Draws one row in immediate-mode GUI, so it runs on every GUI event. padding shifts each
		/// rect vertically so rows stack, and handleTap decides whether a background tap counts.
		/// </summary>
		public override void DisplayButton (float padding, bool handleTap)
		{
            GUI.skin = MenuSkin;
			
            BottlesButtonInfo info = IsChecked ? (BottlesButtonInfo)Info : (BottlesButtonInfo)Info;
			
            var buttonStyle = new GUIStyle(OptionsSkin.customStyles[3])
            {
                font = ButtonNameFont
            };
            buttonStyle.padding.top = 2;
			// The Buy button only logs. The reward action comes from the background tap below.
			if (GUI.Button(info.buyButtonRect.ScaledRect(0, padding), "Buy", buttonStyle))
				Debug.Log("Buy button '" + this.Name + "' clicked");
			
			var styleBg = new GUIStyle { normal = { background = ButtonBackground } };
			// A counted tap first unchecks every row in the shared list and then checks this one,
			// so at most one row is selected before the controller is notified.
			if (info.backgroundRect.ScaledRect(0, padding, true).ButtonSound(string.Empty, styleBg) && handleTap) 
            {
                Instance.UncheckAll();
                SetChecked(this);
                if (BottlesButtonClicked != null)
                    BottlesButtonClicked(this);
            }
			if(Icon != null)
			{
				var styleIcon = new GUIStyle { normal = { background = Icon } };
				info.iconRect.ScaledRect(0, padding).ButtonSound(string.Empty, styleIcon);
			}
			var nameStyle = new GUIStyle
            {
                font = ButtonNameFont,
                fontSize = (int)16.ScaleScalar(),
                wordWrap = true,
                alignment = TextAnchor.MiddleLeft,
                normal =
                {
                    textColor = Color.yellow
                }
            };
			// The name starts after the icon when there is one: x is shifted by the icon width
			// plus the icon padding width. Rows without an icon put the text where the icon would
			// be.
			GUI.Label((info.nameRect.x + (Icon != null ? info.iconPadding.width + info.iconRect.width : 0)).ScaledRect(0, padding, info.nameRect.width, info.nameRect.height), Name, nameStyle);

            var descriptionStyle = new GUIStyle
            {
                font = DescriptionFont,
                fontSize = (int)11.ScaleScalar(),
                wordWrap = true,
                alignment = TextAnchor.UpperLeft,
                normal =
                {
                    textColor = Color.white
                }
            };
			// The description is limited to half of the configured rect width.
			GUI.Label(info.descriptionRect.ScaledRect(0, padding, info.descriptionRect.width * 0.5f, info.descriptionRect.height), Description, descriptionStyle);

			// Claimed rewards draw their count in a dark color instead of yellow.
			var BottlesStyle = new GUIStyle
            {
                font = InGameSkin.font,
                fontSize = (int)18.ScaleScalar(),
                alignment = TextAnchor.MiddleLeft,
                normal =
                {
                    textColor = IsBought ? new Color(0.04f, 0.25f, 0.25f) : Color.yellow
                }
            };
            GUI.DrawTexture(info.bottlesIconRect.ScaledRect(0, padding, info.bottlesIconRect.width, info.bottlesIconRect.height), info.bottlesIcon);	
			// "{0:N0}" adds group separators, e.g. 1000 shows as "1,000" in an English culture.
			GUI.Label(info.bottlesRect.ScaledRect(0, padding, info.bottlesRect.width, info.bottlesRect.height), string.Format("{0:N0}", BottlesCount), BottlesStyle);
			
            var priceStyle = new GUIStyle
            {
                font = info.priceFont,
                fontSize = (int)24.ScaleScalar(),
                alignment = TextAnchor.MiddleRight,
                normal =
                {
                    textColor = Color.yellow
                }
            };
			// A nonzero price prints as dollars with two decimals, e.g. 0.99f shows "$0.99". A
			// zero price instead draws a menu-skin texture in the right half of the price rect, at
			// twice its height. Among the rows InitButtons builds, only the upgrade row sets a
			// price.
			if(Price != 0) {
				GUI.Label(info.priceRect.ScaledRect(0, padding, info.priceRect.width, info.priceRect.height),string.Format("${0:0.00}", Price), priceStyle);
			} else {
				GUI.DrawTexture(new Rect(info.priceRect.x + info.priceRect.width * 0.5f, info.priceRect.y + padding, info.priceRect.width * 0.5f, info.priceRect.height * 2).ScaledRect(), MenuSkin.customStyles[18].normal.background);
			}
		}
    }

    /// <summary>
    /// Serializable so Unity shows and saves it through the buttonsInfo inspector field.
    /// </summary>
    [System.Serializable]
    public class BottlesButtonInfo : MenuListButton.ButtonInfo
    {
        public Rect iconRect;
        public Rect bottlesRect;
        public Rect priceRect;
        public Font priceFont;
        public Rect iconPadding;
        public Rect buyButtonRect;
        public Rect descriptionRect;
        public Rect bottlesIconRect;
        public Texture2D bottlesIcon;
    }

    /// <summary>
    /// Chooses the branch taken in OnBottlesButtonClicked.
    /// </summary>
    public enum BottlesButtonType
    {
        InAppPurchase,
        SocialPromotion
    }

    private static bool IsIpad()
    {
        return false;
    }

    /// <summary>
    /// InitButtons must run before the loop, because the loop walks Instance.Buttons. Every row
    /// shares the same BottlesButtonInfo for both its checked and unchecked look.
    /// </summary>
    void Start()
    {
        GetComponent<MenuScreen>().OnScrollViewGUI += DisplayContent;

        BottlesButton.InitButtons();
        foreach (BottlesButton button in BottlesButton.Instance.Buttons)
        {
            button.ButtonBackground = buttonBackground;
            button.MenuSkin = menuSkin;
            button.Info = buttonsInfo;
            button.CheckedInfo = buttonsInfo;
            button.OptionsSkin = optionsSkin;
            button.InGameSkin = inGameSkin;
            button.ButtonNameFont = buttonNameFont;
            button.DescriptionFont = descriptionFont;
            button.BottlesButtonClicked += OnBottlesButtonClicked;
        }
    }
	
    /// <summary>
    /// Social events are subscribed only while the menu is enabled and removed in OnDisable. A
    /// hidden menu therefore grants no share rewards, and handlers do not pile up across enable
    /// cycles.
    /// </summary>
    public void OnEnable()
    {
        Facebook.LoggedIn += OnFacebookLogin;
        Facebook.MessageSent += OnFacebookMessageSent;
        Twitter.LoggedIn += OnTwitterLogin;
        Twitter.MessageSent += OnTwitterMessageSent;
    }

    public void OnDisable()
    {
        Facebook.LoggedIn -= OnFacebookLogin;
        Facebook.MessageSent -= OnFacebookMessageSent;
        Twitter.LoggedIn -= OnTwitterLogin;
        Twitter.MessageSent -= OnTwitterMessageSent;
    }

    /// <summary>
    /// padding adds up the height each series returns from DisplayButtonsSeries, so the free series
    /// starts below the paid one. Each group is offset by the scaled padding.
    /// </summary>
    void DisplayContent(bool handleTap)
    {
        var padding = 0f;

        if (!BillingManager.IsPurchased)
        {
            GUI.BeginGroup(new Rect(0, padding.ScaleScalar(), Screen.width, Screen.height));
            padding += GetComponent<MenuScreen>().DisplayButtonsSeries(
                "Paid Bananas".ToUpper(),
                BottlesButton.Instance.GetNonBoughtButtonsById(new List<string> { UpgradeEverythingButtonId }),
                seriesInfo, 
                handleTap);
            GUI.EndGroup();
        }

        // Only unclaimed free rewards are listed. Once all are claimed, the whole free section,
        // header included, disappears.
        var buttons = BottlesButton.Instance.GetNonBoughtButtonsById(new List<string> { ShareOnFacebookButtonId, ShareOnTwitterButtonId, LikeOnFacebookButtonId, FollowOnTwitterButtonId, SubscribeOnYoutubeButtonId });
        if (buttons.Count != 0)
        {
            GUI.BeginGroup(new Rect(0, padding.ScaleScalar(), Screen.width, Screen.height));
            padding += GetComponent<MenuScreen>().DisplayButtonsSeries(
                "Free Bananas".ToUpper(),
                buttons,
                seriesInfo, 
                handleTap);
            GUI.EndGroup();
        }
    }
    /// <summary>
    /// Draws the header bar and the Back button. Back clears the selection before switching to the
    /// store menu, so no row stays checked when this screen opens again.
    /// </summary>
    void OnGUI()
    {
        GUI.skin = menuSkin;
		GUI.DrawTexture(new Rect(0, 0, 400, 55).ScaledRect(), GUI.skin.customStyles[16].normal.background);
		GUI.DrawTexture(new Rect(15, 10, 180, 40).ScaledRect(), GUI.skin.customStyles[16].hover.background);
		
		if (backButtonRect.ScaledRect().ButtonSound("Back", GUI.skin.customStyles[7]))
        {
            BottlesButton.Instance.UncheckAll();
            SelectModeSceneController.Instance.SetUiType(SelectModeSceneController.UIType.StoreMenu);
        }
    }

    /// <summary>
    /// The purchase is handed to BillingManager along with this controller. Share buttons only
    /// start a login, and their rewards come later from the message-sent handlers. Like, follow and
    /// subscribe grant bottles and mark the row claimed at once.
    /// </summary>
    private void OnBottlesButtonClicked(BottlesButton button)
    {
        switch (button.ButtonType)
        {
            case BottlesButtonType.InAppPurchase:
                BillingManager.BuyBottles(this);
                break;
            case BottlesButtonType.SocialPromotion:
                switch (button.Id)
                {
                    case ShareOnFacebookButtonId:
                        ShareOnFacebook();
                        break;
                    case ShareOnTwitterButtonId:
                        ShareOnTwitter();
                        break;
                    case LikeOnFacebookButtonId:
                        LikeOnFacebook();
                        break;
                    case FollowOnTwitterButtonId:
                        FollowOnTwitter();
                        break;
                    case SubscribeOnYoutubeButtonId:
                        SubscribeOnYoutube();
                        break;
                    case ReviewInAppStoreButtonId:
                        ReviewInAppStore();
                        break;
                }    
                break;			
        }
    }
	
	/// <summary>
	/// Starts the chain login → OnFacebookLogin posts the feed → OnFacebookMessageSent grants the
	/// reward.
	/// </summary>
	private static void ShareOnFacebook()
    {
        Facebook.Login();
	}
	private static void ShareOnTwitter()
    {
        Twitter.Login();
	}

    private static void LikeOnFacebook()
    {  
		AddBottlesToTotalBottlesCount(LikeOnFacebookBottlesQuantity);
        MarkButtonAsBought(LikeOnFacebookButtonId);
    }

    private static void FollowOnTwitter()
    {
        AddBottlesToTotalBottlesCount(FollowOnTwitterBottlesQuantity);
        MarkButtonAsBought(FollowOnTwitterButtonId);
    }

    private static void SubscribeOnYoutube()
    {
        AddBottlesToTotalBottlesCount(SubscribeOnYoutubeBottlesQuantity);
        MarkButtonAsBought(SubscribeOnYoutubeButtonId);
    }

    private static void ReviewInAppStore() 
    {
        AddBottlesToTotalBottlesCount(ReviewInAppStoreBottlesQuantity);
        MarkButtonAsBought(ReviewInAppStoreButtonId);
    }

    /// <summary>
    /// Every bottle grant from this menu goes through StatsController.
    /// </summary>
    private static void AddBottlesToTotalBottlesCount(int addBottleCount)
    {        
        StatsController.Instance.BuyBottleOnStore(addBottleCount);
    }
    
    private static void OnFacebookLogin()
    {
        PostMessageToFacebook();
    }

    /// <summary>
    /// Grants the share reward and saves the claimed flag, so the row leaves the list, then
    /// confirms with an Ok dialog.
    /// </summary>
    private void OnFacebookMessageSent(string url)
    {
        AddBottlesToTotalBottlesCount(ShareOnFacebookBottlesQuantity);
        MarkButtonAsBought(ShareOnFacebookButtonId);
        GetComponent<MenuScreen>().ShowDialog("Sent successfully", "Your message was sent successfully.", MenuScreen.DialogInfo.DialogButtonsType.Ok, null, null, null);
    }

    private static void PostMessageToFacebook()
    {
        // Permissions requested together with the feed post.
        var scope = new[] { "publish_actions", "publish_stream" };
        var feedParameters = new Dictionary<string, string>
        {
            { "link", "http://link.example/game" },
            { "name", "Gangnam Style Fly" },
            { "caption", "This game is too cool! Gangnam Style Fly.. it's a must play guys! http://link.example/game" }
        };
        Facebook.PostFeed(feedParameters, scope);
    }
	
	private static void OnTwitterLogin()
    {
        PostMessageToTwitter();
    }

    /// <summary>
    /// Twitter counterpart of OnFacebookMessageSent: it fires after the tweet sheet sends.
    /// </summary>
    private void OnTwitterMessageSent()
    {
        AddBottlesToTotalBottlesCount(ShareOnTwitterBottlesQuantity);
        MarkButtonAsBought(ShareOnTwitterButtonId);
        GetComponent<MenuScreen>().ShowDialog("Sent successfully", "Your message was sent successfully.", MenuScreen.DialogInfo.DialogButtonsType.Ok, null, null, null);
    }

    private static void PostMessageToTwitter()
    {
        Twitter.ShowTweetSheet();
	}
    
	/// <summary>
	/// Sets both the in-memory flag and the saved flag. The row disappears on the next frame and
	/// stays gone when a later Start rebuilds the list. An id that matches no row changes nothing.
	/// </summary>
	private static void MarkButtonAsBought(string buttonId)
    {
        foreach (BottlesButton button in BottlesButton.Instance.Buttons)
        {
            if (button.Id == buttonId)
            {
                Debug.Log(button.Id);
                button.IsBought = true;
                PlayerPrefs.SetInt(button.Id + IsBoughtPlayerPrefsPostfix, 1);
            }
        }
    }
}
