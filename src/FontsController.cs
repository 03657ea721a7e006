/*
 * Picks a size category from the screen height in Start and turns it into a Resources subfolder
 * name. It then loads fonts from that folder into the in-game UI and into the select-mode menus,
 * depending on which of those singletons exist in the scene. The folder name is kept in a static
 * property so other code can load from the same set. Each font comes from a path made of folder,
 * slash and file name. Resources.Load returns null for a missing asset and the as cast keeps that
 * null, so a missing file leaves a null font instead of raising an error.
 */
using System;
using UnityEngine;

public class FontsController : MonoBehaviour
{
    #region Fields
    public enum FontsSize { iPad, iPhone3gs, iPhone4 }

    private FontsSize size;

    public GUISkin menuSkin;
    public GUISkin inGameMenuSkin;
    public GUISkin optionsMenuSkin;

    public Font rightFont;

    /// <summary>
    /// Static, so it holds whatever the last FontsController to run Start chose, and it is null
    /// before any has run.
    /// </summary>
    public static String ResourcesFolder { get; private set; }
    #endregion

    /// <summary>
    /// Sets font corresponding to screen size.
    /// </summary>
    void Start()
    {
        // Both limits include the boundary: height 520 picks the smallest category, 960 the middle
        // one, and 1201 or more the largest.
        if (Screen.height <= 520)
        {
            size = FontsSize.iPhone3gs;
        }
        else if (Screen.height <= 1200)
        {
            size = FontsSize.iPhone4;
        }
        else
        {
            size = FontsSize.iPad;
        }
        // Each block below runs only when its singleton exists, since Unity objects test false
        // when null or destroyed; a scene with neither still gets the folder set.
        ResourcesFolder = GetFontsFolderName(size);

        // IN-GAME 
        if (UIController.Instance)
        {
            // The score and the text are given the same font file, and each Load call asks
            // Resources for it again.
            UIController.Instance.deathScreenScoreFont = Resources.Load(string.Format("{0}/{1}", ResourcesFolder, "BERNHC")) as Font;
            UIController.Instance.deathScreenTextFont = Resources.Load(string.Format("{0}/{1}", ResourcesFolder, "BERNHC")) as Font;
            // The death screen and the pause screen headers are reached by child name under the UI
            // controller, and each needs a MenuScreen component.
            UIController.Instance.transform.FindChild("DeathScreen").GetComponent<MenuScreen>().header.font = Resources.Load(string.Format("{0}/{1}", ResourcesFolder, "Cartoonic_Massive_Regular")) as Font;
            UIController.Instance.transform.FindChild("Pause").GetComponent<MenuScreen>().header.font = Resources.Load(string.Format("{0}/{1}", ResourcesFolder, "Cartoonic_Massive_Regular")) as Font;
            Tools.SetFont(UIController.Instance.transform.FindChild("InGame").FindChild("ScoreText").GetComponent<GUIText>(), Resources.Load(string.Format("{0}/{1}", ResourcesFolder, "CooperBlackStd")) as Font);
            Tools.SetFont(UIController.Instance.transform.FindChild("InGame").FindChild("MultiplierText").GetComponent<GUIText>(), Resources.Load(string.Format("{0}/{1}", ResourcesFolder, "CooperBlackStd")) as Font);
        }

        // SELECT MODE SCENE
        if (SelectModeSceneController.Instance)
        {
            SelectModeSceneController.Instance.mainMenu.header.font = Resources.Load(string.Format("{0}/{1}", ResourcesFolder, "CooperBlackStd")) as Font;
            SelectModeSceneController.Instance.locationMenu.header.font = Resources.Load(string.Format("{0}/{1}", ResourcesFolder, "CooperBlackStd")) as Font;
            SelectModeSceneController.Instance.optionsMenu.header.font = Resources.Load(string.Format("{0}/{1}", ResourcesFolder, "CooperBlackStd")) as Font;
            SelectModeSceneController.Instance.statsMenu.header.font = Resources.Load(string.Format("{0}/{1}", ResourcesFolder, "CooperBlackStd")) as Font;
            SelectModeSceneController.Instance.storeMenu.header.font = Resources.Load(string.Format("{0}/{1}", ResourcesFolder, "CooperBlackStd")) as Font;
            SelectModeSceneController.Instance.bottlesMenu.header.font = Resources.Load(string.Format("{0}/{1}", ResourcesFolder, "CooperBlackStd")) as Font;

            // The store and bottle menus also hold separate fonts on their controller components
            // for names, prices and descriptions, so the header alone does not cover them.
            SelectModeSceneController.Instance.storeMenu.GetComponent<StoreMenuController>().bottlesFont = Resources.Load(string.Format("{0}/{1}", ResourcesFolder, "CooperBlackStd")) as Font;
            SelectModeSceneController.Instance.storeMenu.GetComponent<StoreMenuController>().buttonNameFont = Resources.Load(string.Format("{0}/{1}", ResourcesFolder, "CooperBlackStd")) as Font;
            SelectModeSceneController.Instance.storeMenu.GetComponent<StoreMenuController>().descriptionFont = Resources.Load(string.Format("{0}/{1}", ResourcesFolder, "HelveticaNeueLTCom-Bd_1")) as Font;

            SelectModeSceneController.Instance.bottlesMenu.GetComponent<BottlesMenuController>().buttonNameFont = Resources.Load(string.Format("{0}/{1}", ResourcesFolder, "CooperBlackStd")) as Font;
            SelectModeSceneController.Instance.bottlesMenu.GetComponent<BottlesMenuController>().buttonsInfo.priceFont = Resources.Load(string.Format("{0}/{1}", ResourcesFolder, "CooperBlackStd")) as Font;
            SelectModeSceneController.Instance.bottlesMenu.GetComponent<BottlesMenuController>().descriptionFont = Resources.Load(string.Format("{0}/{1}", ResourcesFolder, "HelveticaNeueLTCom-Bd_1")) as Font;
        }
    }


    /// <summary>
    /// Any value outside the three named sizes returns null; string.Format treats null as empty, so
    /// every path would then begin with a slash.
    /// </summary>
    private String GetFontsFolderName(FontsSize size)
    {
        switch (size)
        {
            case FontsSize.iPad:
                return @"iPad";
            case FontsSize.iPhone3gs:
                return @"iPhone_3gs";
            case FontsSize.iPhone4:
                return @"iPhone_4";
            default:
                return null;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
