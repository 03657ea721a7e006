/*
 * Drives one menu screen, which places a full-screen background and drifting clouds as
 * GUITextures. On each OnGUI pass, subscribers draw fixed content and, inside a touch-driven
 * scroll view, scrolling content. Touch drags are averaged over a short window to move the scroll
 * position, and a release after a long drag stops it counting as a tap. The public ShowDialog
 * opens one modal dialog at a time, and while it is up scrolling stops and subscribers are told
 * not to handle taps. Static helpers draw label/value pairs, and the store screen shows a bobbing
 * hint arrow until the user scrolls.
 */
using System;
using System.Linq;
using UnityEngine;
using System.Collections.Generic;

public class MenuScreen : MonoBehaviour
{
    /// <summary>
    /// Positions are in viewport units (0 to 1 across the screen); pos advances every Update, and
    /// startingPos supplies the height used after wrapping.
    /// </summary>
    [System.Serializable]
	public class MenuCloud
	{
		public Texture2D image;
		public float speed;
		public Vector2 startingPos;
		[HideInInspector] public GUITexture guiTexture;
		[HideInInspector] public Vector2 pos;
	}

	[System.Serializable]
	public class MenuText
	{
		public Font font;
		public Vector2 position;
		public string text;
	}

    /// <summary>
    /// Spacing for DisplayButtonsSeries: buttonsPadding.height is the step between buttons, and the
    /// two label paddings open and close the returned height.
    /// </summary>
    [System.Serializable]
    public class ButtonsSeriesInfo
    {
        public Rect labelRect;
        public float labelBottomPadding;
        public float labelTopPadding;
        public Rect buttonsPadding;
    }

    [System.Serializable]
    public class DialogParams
    {
        public GUISkin MenuSkin;
        public GUISkin InGameMenu;
        public Font MessageFont;
        public Rect LabelRect;
        public Rect MessageRect;
        public Rect ButtonsRect;
        public Rect FrameRect;
        public Texture2D Background;
        public Texture2D Frame;
    }

    /// <summary>
    /// Holds the content of the dialog being shown and fans button clicks out to its events;
    /// ShowDialog subscribes both the caller's handler and one that closes the dialog.
    /// </summary>
    [System.Serializable]
    public class DialogInfo
    {
        public enum DialogButtonsType
        {
            YesNo,
            Ok
        }

        public delegate void DialogEventHandler();

        public event DialogEventHandler OnYes;
        public event DialogEventHandler OnNo;
        public event DialogEventHandler OnOk;

        public string Label;
        public string Message;
        public DialogButtonsType ButtonsType;
        public DialogParams Params;

        public void YesClicked()
        {
            if (OnYes != null)
            {
                OnYes();
            }
        }

        public void NoClicked()
        {
            if (OnNo != null)
            {
                OnNo();
            }
        }

        public void OkClicked()
        {
            if (OnOk != null)
            {
                OnOk();
            }
        }
    }

    /// <summary>
    /// The flag tells subscribers whether to act on taps this pass: false while a dialog is open
    /// and, for scrolling content, also when a touch has just ended as a drag.
    /// </summary>
    public delegate void MenuScreenEventHandler(bool handleTap);
    public event MenuScreenEventHandler OnScrollViewGUI;
    public event MenuScreenEventHandler OnNonScrollViewGUI;

    /// <summary>
    /// Minimum scaled distance between touch start and release for the release to count as a drag
    /// rather than a tap.
    /// </summary>
    private const float MoveDelta = 100f;
    public GUISkin menuSkin;
    public Texture2D background;
    public List<MenuCloud> clouds;
    public float cloudsSize;
    public MenuText header;
    public Rect scrollViewRect;
    public float scrollHeight;
    public Texture storeArrow;
    /// <summary>
    /// Hint arrow position: arrowDelta bobs in steps of arrowUpDown, and one eighth of it is added
    /// to arrowY when drawing.
    /// </summary>
    private float arrowY = 65f;
    /// <summary>
    /// DrawClouds measures elapsed time from this, so ResetCloudsDeltaTime must run when the menu
    /// reappears or the clouds jump by the whole hidden interval.
    /// </summary>
    private System.DateTime lastCloudsDrawn;
    // ====================================================
    // Scroll
    // ====================================================
    private Vector2 scrollPosition;
    /// <summary>
    /// Sliding window of the last scrollSmoothness touch deltas; after ResetDeltas its length stays
    /// fixed because UpdateDelta adds one and drops the oldest.
    /// </summary>
    private List<Vector2> deltas;
    public int scrollSmoothness;
    private int scrollTouchId;
    private Vector2 scrollTouchStartPos;
    private float arrowDelta = 1f;

    private bool IsDialogShown
    {
        get;
        set;
    }

    private float arrowX;

    private float arrowUpDown = 1f;

    [HideInInspector]
	public DialogParams dialogParams;
    private DialogInfo dialogInfo;

    /// <summary>
    /// Creates a child GameObject with a GUITexture at a viewport-space local position; a null
    /// pixelInset becomes an empty rect, so the size comes from the transform's scale, as the
    /// clouds use.
    /// </summary>
    public static GUITexture CreateGuiTexture(string name, Transform guiParent, Vector3 pos, Texture2D texture, Rect? pixelInset = null)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = guiParent;
        go.transform.localPosition = pos;
        GUITexture gt = go.AddComponent<GUITexture>();
        gt.texture = texture;
        gt.pixelInset = pixelInset != null ? pixelInset.Value : new Rect(0, 0, 0, 0);
		
		return gt;
    }

    private static GUIText CreateGuiText(string name, Transform guiParent, Vector3 pos, Font font, string content)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = guiParent;
        go.transform.localPosition = pos;
        GUIText gt = go.AddComponent<GUIText>();
        gt.font = font;
        gt.fontSize = (int)Tools.ScaleScalar(35);
        gt.material.color = new Color(0, 0, 0);
        gt.text = content;
        gt.anchor = TextAnchor.MiddleCenter;

        return gt;
    }

    public void ResetCloudsDeltaTime()
    {
        lastCloudsDrawn = System.DateTime.Now;
    }

    private void Start()
    {
        // Dialog layout is fixed here, so any value already in dialogParams is replaced at
        // start-up; MessageFont is left unset.
        dialogParams = new DialogParams
        {
            MenuSkin = Resources.Load("AD_GUI_Menu_Skin") as GUISkin,
            InGameMenu = Resources.Load("AD_GUI_In-Game_Menu_Skin") as GUISkin,
            LabelRect = new Rect(0, 100, 260, 50),
            MessageRect = new Rect(0, 145, 180, 100),
            ButtonsRect = new Rect(45, 260, 60, 45),
            FrameRect = new Rect(0, 70, 240, 300),
            Background = Resources.Load("dialog-background") as Texture2D,
            Frame = Resources.Load("popupBG_apedash") as Texture2D
        };

        CreateGuiTexture("Background", transform, new Vector3(0.5f, 0.5f, 0f), background);

        foreach (MenuCloud cloud in clouds)
        {
			cloud.pos = cloud.startingPos;
            cloud.guiTexture = CreateGuiTexture("Cloud", transform, Vector3.zero, cloud.image);
			// Dividing y by height/width keeps the image's proportions in viewport units: a
			// 200x100 image with cloudsSize 0.001 on a 1920x1080 screen gets scale (0.2, 0.1 /
			// 0.5625 ≈ 0.178), i.e. 384 by 192 pixels.
			cloud.guiTexture.transform.localScale = new Vector3(cloud.image.width * cloudsSize, cloud.image.height * cloudsSize / ((float) Screen.height / Screen.width), 1f);
        }

        ResetCloudsDeltaTime();   

        // ====================================================
        // Scroll
        // ====================================================
        scrollPosition = Vector2.zero;
        // The window must be filled before the first OnGUI, which averages it even when no scroll
        // content is subscribed.
        ResetDeltas();
    }

    private void Update()
    {
        DrawClouds();
    }

    private void DrawClouds()
    {
        // Elapsed seconds since the previous call; with speed 0.1 and 0.5 s elapsed, a cloud moves
        // 0.05 of the screen width to the right.
        float deltaTime = (float)((System.DateTime.Now - lastCloudsDrawn).TotalMilliseconds / 1000d);

		foreach (MenuCloud cloud in clouds)
		{
			cloud.pos += new Vector2(cloud.speed * deltaTime, 0);

			// Past 1.2 the cloud re-enters from -0.2, just off the left edge, at its starting
			// height.
			if (cloud.pos.x >= 1.2f)
			{
				cloud.pos = new Vector2(-0.2f, cloud.startingPos.y);
			}

			cloud.guiTexture.transform.localPosition = new Vector3(cloud.pos.x, cloud.pos.y, 1);
            cloud.guiTexture.transform.gameObject.SetActive(!Application.isLoadingLevel);
		}

        lastCloudsDrawn = System.DateTime.Now;
    }

    /// <summary>
    /// Draws one row per entry, in dictionary enumeration order. Each key is in the small yellow
    /// style, right-aligned in a half-width rect, and each value is in the larger white style,
    /// left-aligned, with the two rects padding.x apart. Rows step down by padding.y.
    /// </summary>
    public static void DisplayListPair(Dictionary<string, string> lists, GUISkin skin, Font fontRight, Font fontLeft, Rect rect, Vector2 padding)
    {
        GUI.skin = skin;

        GUIStyle styleLeft = new GUIStyle()
        {
            font = fontLeft,
            fontSize = (int)Tools.ScaleScalar(16),
            alignment = TextAnchor.MiddleRight,
            normal = { textColor = Color.yellow }
        };

        GUIStyle styleRight = new GUIStyle()
        {
            font = fontRight,
            fontSize = (int)Tools.ScaleScalar(34),
            alignment = TextAnchor.MiddleLeft,
            normal = { textColor = Color.white }
        };

        float offsetY = 0;

        foreach (KeyValuePair<string, string> list in lists)
        {
            GUI.Label(Tools.ScaledRect(rect.x - padding.x / 2, rect.y + offsetY, rect.width / 2, rect.height), list.Key, styleLeft);
            GUI.Label(Tools.ScaledRect(rect.x + padding.x / 2, rect.y + offsetY, rect.width / 2, rect.height), list.Value, styleRight);

            offsetY += padding.y;
        }
    }

    /// <summary>
    /// Variant that puts each value one rect.height below its key, both centred at x 0; padding.y
    /// is the row step.
    /// </summary>
    public static void DisplayListPairTopBottom(Dictionary<string, string> lists, GUISkin skin, Font fontRight, Font fontLeft, Rect rect, Vector2 padding)
    {
        GUI.skin = skin;

        GUIStyle styleLeft = new GUIStyle()
        {
            font = fontLeft,
            fontSize = (int)Tools.ScaleScalar(16),
            alignment = TextAnchor.MiddleCenter,
            normal = { textColor = Color.yellow }
        };

        GUIStyle styleRight = new GUIStyle()
        {
            font = fontRight,
            fontSize = (int)Tools.ScaleScalar(36),
            alignment = TextAnchor.MiddleCenter,
            normal = { textColor = Color.white }
        };

        float offsetY = 0;

        foreach (KeyValuePair<string, string> list in lists)
        {
            GUI.Label(Tools.ScaledRect(0, rect.y + offsetY, rect.width / 2, rect.height), list.Key, styleLeft);
            GUI.Label(Tools.ScaledRect(0, rect.y + offsetY + rect.height, rect.width / 2, rect.height), list.Value, styleRight);

            offsetY += padding.y;
        }
    }

    private void ResetDeltas()
    {
        deltas = new List<Vector2>();

        for (var i = 0; i != scrollSmoothness; i++)
        {
            deltas.Add(Vector2.zero);
        }
    }

    private void UpdateDelta(Vector2 delta)
    {
        deltas.Add(delta);
        deltas.RemoveAt(0);
    }

    /// <summary>
    /// Mean of the window: with scrollSmoothness 4 and deltas (0,0),(0,0),(0,10),(0,20) it is
    /// (0,7.5), and once only zeros arrive it drops to 5 and then 0, so a flick eases out over a
    /// few passes.
    /// </summary>
    private Vector2 SmoothDelta
    {
        get
        {
            return deltas.Aggregate(Vector2.zero, (current, delta) => current + delta) / deltas.Count;
        }
    }

    /// <summary>
    /// OnGUI runs for several events per frame, so the smoothing window and the arrow animation
    /// advance per event, not per frame.
    /// </summary>
    private void OnGUI()
    {
        if (IsDialogShown)
        {
            ShowDialog();
        }

        if (OnNonScrollViewGUI != null)
        {
            // Fixed content may react to taps only while no dialog is open.
            OnNonScrollViewGUI(!IsDialogShown);
        }

        if (OnScrollViewGUI != null)
        {
            // ====================================================
            // Apply menu skin to buttons
            // ====================================================
            GUI.skin = menuSkin;

            // ====================================================
            // Scroll
            // ====================================================

            Rect rect = Tools.ScaledRect(scrollViewRect.x, scrollViewRect.y, scrollViewRect.width, scrollViewRect.height);

            // The view is widened by the vertical scrollbar width and moved left by half of it, so
            // the extra room is split between both sides.
            rect.width += GUI.skin.verticalScrollbar.fixedWidth + 1;
            rect.x -= GUI.skin.verticalScrollbar.fixedWidth / 2;

            if (!IsDialogShown)
            {
                if (Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Began)
                {
                    scrollTouchStartPos = Input.touches[0].position;
                }

                // Only a moving touch inside the view feeds the window; every other pass pushes a
                // zero, which lets the averaged motion die away.
                if (Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Moved &&
                    Tools.IsInsideRect(Input.touches[0].position, rect))
                {
                    UpdateDelta(Input.touches[0].deltaPosition);
                }
                else
                {
                    UpdateDelta(Vector2.zero);
                }

                scrollPosition += SmoothDelta / Tools.ScreenHeightCoefficient;
            }

            // Content height comes from scrollHeight, empty styles are given for both scrollbars,
            // and the returned position is kept for the next pass.
            scrollPosition = GUI.BeginScrollView(rect, scrollPosition,
                                                 Tools.ScaledRect(0, 0, scrollViewRect.width, scrollHeight),
                                                 new GUIStyle(), new GUIStyle());

            // A release counts as a tap unless the finger moved more than MoveDelta from where it
            // began. For example, start (100,100) and end (100,300) are 200 apart before scaling.
            // If that scales above 100, the release is treated as a drag and the scroll content is
            // told to ignore it.
            bool handleTap = !(Input.touchCount > 0
                && (Input.touches[0].phase == TouchPhase.Ended || Input.touches[0].phase == TouchPhase.Canceled)
                && Tools.ScaleScalar((Input.touches[0].position - scrollTouchStartPos).magnitude) > MoveDelta)
                && !IsDialogShown;

            OnScrollViewGUI(handleTap);

            GUI.EndScrollView();
            // ====================================================
        }

        if (IsDialogShown)
        {
            ShowDialog();
        }

        // Keyboard shortcuts: H marks the store arrow as done, S brings it back.
        if(Input.GetKeyDown(KeyCode.H))
        {
            PlayerPrefs.SetInt("StoreArrow", 1);
        }
        if(Input.GetKeyDown(KeyCode.S))
        {
            PlayerPrefs.SetInt("StoreArrow", 0);   
        }
        
        // The hint arrow appears only on the store screen and only until StoreArrow is 1. The
        // first pass with a vertical scroll delta above 0.01 sets it, so the arrow is still drawn
        // that pass and then never again.
        if(SelectModeSceneController.Instance != null && SelectModeSceneController.Instance.CurrentType == SelectModeSceneController.UIType.StoreMenu)
        {
            if(PlayerPrefs.GetInt("StoreArrow", 0) != 1)
            {
                if(Mathf.Abs(SmoothDelta.y) > 0.01f)
                {
                    PlayerPrefs.SetInt("StoreArrow", 1);
                }
                    
                int depth = GUI.depth;
                GUI.depth = 1;
    
                // arrowDelta climbs by 1 from its start of 1 to 100, where the step flips. It then
                // falls to -1 and flips again, so the drawn offset, arrowDelta / 8, moves between
                // about 0 and 12.5.
                if (arrowDelta >= 100 || arrowDelta < 0)
                {
                    arrowUpDown *= -1;
                }
                arrowDelta += arrowUpDown;
                
                GUI.DrawTexture(Tools.ScaleRect(new Rect(arrowX, arrowY + arrowDelta / 8, 100, 100), true, true), Resources.Load("menuStoreArrow") as Texture);
                
                GUI.depth = depth;
            }
        }
    }

    /// <summary>
    /// Draws the label and then each button at a growing offset, and returns the height used. For
    /// example, labelBottomPadding 40, three buttons with step 80, and one checked button whose
    /// checked background is 200 high against a normal 80 give an offset of 40+240+120 = 400. The
    /// result is then 400 - 80 + labelTopPadding.
    /// </summary>
    public float DisplayButtonsSeries(string label, List<MenuListButton> buttons, ButtonsSeriesInfo info, bool handleTap)
    {
        GUIStyle styleLabel = new GUIStyle()
        {
            font = header.font,
            fontSize = (int)Tools.ScaleScalar(24),
            alignment = TextAnchor.MiddleCenter,
            normal = { textColor = new Color(1f, 0.85f, 0f) }
        };

        GUI.Label(Tools.ScaleRect(info.labelRect), label, styleLabel);

        float offset = info.labelBottomPadding;

        foreach (MenuListButton button in buttons)
        {
            button.DisplayButton(offset, handleTap);
            offset += info.buttonsPadding.height;

            if (button.IsChecked)
            {
                // Later buttons are pushed down by the extra height of a checked button's
                // background.
                offset += button.CheckedInfo.backgroundRect.height - button.Info.backgroundRect.height;
            }
        }

        // The last step is taken back off; with an empty list the result is labelBottomPadding -
        // buttonsPadding.height + labelTopPadding.
        return (offset - info.buttonsPadding.height) + info.labelTopPadding;
    }

    public void ShowDialog(string label, string message, DialogInfo.DialogButtonsType buttonsType, DialogInfo.DialogEventHandler onYes = null, DialogInfo.DialogEventHandler onNo = null, DialogInfo.DialogEventHandler onOk = null)
    {
        // Only one dialog at a time: a request made while one is open is dropped, including its
        // handlers.
        if (IsDialogShown)
        {
            return;
        }

        IsDialogShown = true;

        dialogInfo = new DialogInfo
        {
            Label = label,
            Message = message,
            Params = dialogParams,
            ButtonsType = buttonsType
        };

        // The caller's handler runs before the closing one because it is subscribed first; a null
        // handler adds nothing.
        dialogInfo.OnNo += onNo;
        dialogInfo.OnNo += delegate
        {
            IsDialogShown = false;
        };

        dialogInfo.OnYes += onYes;
        dialogInfo.OnYes += delegate
        {
            IsDialogShown = false;
        };

        dialogInfo.OnOk += onOk;
        dialogInfo.OnOk += delegate
        {
            IsDialogShown = false;
        };
    }

    /// <summary>
    /// Runs from OnGUI while IsDialogShown, using the dialogInfo set by the public overload and
    /// MenuSkin custom styles 13, 14, 15 and 17.
    /// </summary>
    private void ShowDialog()
    {
        GUI.skin = dialogInfo.Params.MenuSkin;

        GUI.color = new Color(1f, 1f, 1f, 0.6f);
        // The backdrop is twice the screen in each direction and starts half a screen up and left,
        // so at 60% alpha it dims everything behind the dialog.
        GUI.DrawTexture(new Rect(-0.5f * Screen.width, -0.5f * Screen.height, 2 * Screen.width, 2 * Screen.height),
                                 dialogInfo.Params.Background);

        GUI.color = new Color(1f, 1f, 1f);

        Rect rect = new Rect(0, 110, 240, 220);

        GUI.DrawTexture(Tools.ScaleRect(rect), dialogInfo.Params.Frame);

        GUIStyle styleMessage = new GUIStyle()
        {
    		font = dialogInfo.Params.MenuSkin.customStyles[15].font,
            fontSize = (int)Tools.ScaleScalar(18),
            alignment = TextAnchor.MiddleCenter,
            normal = { textColor = Color.white },
            wordWrap = true
        };
        
        GUI.Label(Tools.ScaleRect(dialogInfo.Params.LabelRect), dialogInfo.Label, styleMessage);
        GUI.Label(Tools.ScaleRect(dialogInfo.Params.MessageRect), dialogInfo.Message, styleMessage);

        switch (dialogInfo.ButtonsType)
        {
            case DialogInfo.DialogButtonsType.YesNo:
                // Yes sits at -ButtonsRect.x and No at +ButtonsRect.x, mirrored about one point;
                // an Ok dialog puts its single button at 0, between them.
                if (AudioController.ButtonSound(
                                            Tools.ScaledRect(
                                                -dialogInfo.Params.ButtonsRect.x,
                                                dialogInfo.Params.ButtonsRect.y,
                                                dialogInfo.Params.ButtonsRect.width,
                                                dialogInfo.Params.ButtonsRect.height),
                                            string.Empty,
											dialogInfo.Params.MenuSkin.customStyles[13]))
                {
                    dialogInfo.YesClicked();
                }

                
                if (AudioController.ButtonSound(
                                            Tools.ScaledRect(
                                                dialogInfo.Params.ButtonsRect.x,
                                                dialogInfo.Params.ButtonsRect.y,
                                                dialogInfo.Params.ButtonsRect.width,
                                                dialogInfo.Params.ButtonsRect.height),
                                            string.Empty,
											dialogInfo.Params.MenuSkin.customStyles[14]))
                {
                    dialogInfo.NoClicked();
                }
                break;
            case DialogInfo.DialogButtonsType.Ok:
                if (AudioController.ButtonSound(
                                            Tools.ScaledRect(
                                                0,
                                                dialogInfo.Params.ButtonsRect.y,
                                                dialogInfo.Params.ButtonsRect.width,
                                                dialogInfo.Params.ButtonsRect.height),
                                            string.Empty,
                                            dialogInfo.Params.MenuSkin.customStyles[17]))
                {
                    dialogInfo.OkClicked();
                }
                break;
         }
    }
}
