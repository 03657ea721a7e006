using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Stats menu controller.
/// </summary>
public class StatsMenuController : MonoBehaviour
{
	/// <summary>
	/// GUI weed skin for the menus
	/// </summary>
	public GUISkin menuSkin;

	/// <summary>
	/// GUI weed skin for the in-game
	/// </summary>
	public GUISkin inGameSkin;

	/// <summary>
	/// Single game header rect.
	/// </summary>
	public Rect singleHeaderRect;

	/// <summary>
	/// Single game text Rect.
	/// </summary>
	public Rect singleTextRect;

	/// <summary>
	/// Single game text rect padding.
	/// </summary>
	public Vector2 singleTextPadding;

	/// <summary>
	/// Total game stats header rect.
	/// </summary>
	public Rect totalHeaderRect;

	/// <summary>
	/// Total game stats Rect.
	/// </summary>
	public Rect totalTextRect;

	/// <summary>
	/// Total game stats rect padding.
	/// </summary>
	public Vector2 totalTextPadding;

	/// <summary>
	/// Back Button Rect
	/// </summary>
	public Rect buttonBackRect;

	/// <summary>
	/// Use this for initialization
	/// </summary>
	void Start ()
	{
	}
	
	/// <summary>
	/// Update is called once per frame
	/// </summary>
	void Update ()
	{
	}

	/// <summary>
	/// Raises the GUI event
	/// </summary>
	void OnGUI()
	{
		GUI.skin = menuSkin;

		// Style is rebuilt on every OnGUI call, which can run several times per frame; it must
		// follow the skin assignment because it reads menuSkin.font.
		GUIStyle textStyle = new GUIStyle { font = menuSkin.font, alignment = TextAnchor.MiddleCenter, normal = { textColor = new Color(0f, 1f, 1f) } };

		// Header backgrounds come from fixed indices in the menu skin's customStyles, so
		// reordering that array in the skin asset changes which texture appears here.
		GUI.DrawTexture(Tools.ScaleRect(singleHeaderRect, true, false), GUI.skin.customStyles[11].normal.background);

		// Dictionary enumeration order is what DisplayListPairTopBottom draws; entries are
		// expected to show in insertion order, so keep them in the desired top-to-bottom order.
		Dictionary<string, string> singleScores = new Dictionary<string, string>
		{
			{"Highest Score:", string.Format("{0:N0}", StatsController.Instance.HighestScore)},
			{"Longest Fly:", string.Format("{0} m", StatsController.Instance.LongestFly)},
			{"Max Bananas:", string.Format("{0}", StatsController.Instance.MaxBottles)}
		};

		// Labels use the menu font and values the in-game font; the single-run block is laid out
		// top/bottom while the lifetime block below uses DisplayListPair.
		MenuScreen.DisplayListPairTopBottom(singleScores, menuSkin, inGameSkin.font, menuSkin.font, singleTextRect, singleTextPadding);

		GUI.DrawTexture(Tools.ScaleRect(totalHeaderRect, true, false), GUI.skin.customStyles[12].normal.background);

		Dictionary<string, string> totalScores = new Dictionary<string, string>
		{
			{"Total Games:", string.Format("{0}", StatsController.Instance.TotalGames)},
			{"Total Distance:", string.Format("{0:N0}", StatsController.Instance.TotalDistance)},
			{"Total Bananas:", string.Format("{0:N0}", StatsController.Instance.TotalBottles)}
		};
		
		MenuScreen.DisplayListPair(totalScores, menuSkin, inGameSkin.font, menuSkin.font, totalTextRect, totalTextPadding);

		// Returns true only on the frame the tap is released, so the UI switch happens once per
		// press.
		if (AudioController.ButtonSound(Tools.ScaleRect(buttonBackRect, true, false), "Back", GUI.skin.customStyles[8]))
		{
			SelectModeSceneController.Instance.SetUiType(SelectModeSceneController.UIType.MainMenu);
		}
	}
}
