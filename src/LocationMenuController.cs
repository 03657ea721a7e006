/*
 * Shows the game-mode choices as a vertical column of textures on the MenuScreen non-scrolling
 * layer, with a lock drawn over locked entries. Tapping an unlocked entry stores the chosen mode
 * in PlayerPrefs under "GameMode", switches the UI to the main menu and loads level 1
 * asynchronously. Index 1 stays locked until the "SurvivalModeIsBought" preference is nonzero. A
 * Back button returns to the main menu.
 */
using UnityEngine;
using System.Collections.Generic;

public class LocationMenuController : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	 
		currentLocation = 0;
		moving = false;
		stPos = startPosition;
	    GetComponent<MenuScreen>().OnNonScrollViewGUI += DisplayLocations;
		
	}
	
	// Update is called once per frame
	void Update () 
	
	{

	}	

 
	
	/// <summary>
	/// Index 0, and any index above 1, is never locked. A missing key reads as 0, so survival
	/// starts locked.
	/// </summary>
	static bool GetLocked(int index)
	{
		switch (index)
		{
		   case 0:
			return false;
		   case 1:
			return PlayerPrefs.GetInt("SurvivalModeIsBought", 0) == 0;
		   default:
			return false;
		}
	}
	
	/// <summary>
	/// Only indices 0 and 1 map to modes. Any other index returns before touching the UI or loading
	/// a level.
	/// </summary>
	static void RunLocation(int index)
	{
		switch (index)
		{
		   case 0:
			PlayerPrefs.SetInt("GameMode", (int)GameMode.TimeTrial);			
			break;
	   		case 1:
    		PlayerPrefs.SetInt("GameMode", (int)GameMode.Survival); 

			break;
		   default:		
      		return;
 		}
		 
			SelectModeSceneController.Instance.SetUiType(SelectModeSceneController.UIType.MainMenu);
		    Application.LoadLevelAsync(1);
			
	}
	
	private const float LocationsListMovingTime = 0.2f;
	
	public List<Texture2D> locationsTextures;
	public Vector2 locationsSize;
	public Vector2 startPosition;
	public Texture2D lockTexture;
	public Rect lockedRect;

	public GUISkin menuSkin;
	public Rect buttonBackRect;
	public Font buttonNameFont;

	public GUISkin noBordersSkin;
	
	
	public Texture2D buttonBackground;
	
	
	int currentLocation;
	
	Vector2 stPos;
	
	bool moving;
	MotionsCollection movingMotion;
	
	
 void DisplayLocations(bool handleTap)
	{
		
		GUI.skin = noBordersSkin;
		
		for (int i = 0; i != locationsTextures.Count; i++)
		{
			// Each entry sits one locationsSize.y below the one before, e.g. index 2 starts at
			// startPosition.y + 2 * locationsSize.y.
			var rect = new Rect(startPosition.x, startPosition.y + i * locationsSize.y, locationsSize.x, locationsSize.y).ScaledRect(true);
			GUI.BeginGroup(rect);
			var textureRect = new Rect(0, 0, rect.width, rect.height);
			GUI.DrawTexture(textureRect, locationsTextures[i]);
			// The tap must be allowed by the caller and not already handled by InputController. A
			// tap on a locked entry still records the index and plays the sound, but only unlocked
			// entries run.
			if (GUI.Button(textureRect, string.Empty) && handleTap && !InputController.Instance.IsTouchHandled)
			{
				currentLocation = i;
				AudioController.PlayButtonSound();
				
				if (GetLocked (i) == false) {
	            RunLocation(i);
		}
			
  			}	
			// Drawn inside the entry's group, so lockedRect is relative to the entry's top-left
			// corner.
			if (GetLocked(i))
				GUI.DrawTexture(lockedRect.ScaleRect(), lockTexture);
			GUI.EndGroup();
		}
		
	}
 
	

	void OnGUI()
	{
		
		GUI.skin = menuSkin;
		
		if (buttonBackRect.ScaledRect().ButtonSound("Back", menuSkin.customStyles[7]))
		{
            SelectModeSceneController.Instance.SetUiType(SelectModeSceneController.UIType.MainMenu); 
		}

	}
 
	/// <summary>
	/// Animates startPosition horizontally toward stPos.x minus the entry width times the target
	/// index, e.g. stPos.x 0, width 200, current 1, next gives -400. The moving flag blocks
	/// overlapping animations, and the index and position only update when the motion ends.
	/// </summary>
	void Move(bool next)
	{
		
		if (moving)
			return;
		var destX = stPos.x + locationsSize.x * (currentLocation + (next ? 1 : -1)) * -1;
		 
	    movingMotion = new MotionsCollection();
		movingMotion.AddMotion(Motion.AddMotion(gameObject, Motion.MotionType.Abstract,
			Motion.BehaviourType.FromTo, Motion.FunctionType.SquareRoot, LocationsListMovingTime, 0, new Vector3(startPosition.x, 0, 0), new Vector3(destX, 0, 0), false, true)
		);
		moving = true;
		movingMotion.OnMotionsEnd += () => { moving = false; currentLocation += next ? 1 : -1; startPosition = new Vector2(destX, startPosition.y); };
	}
	
	void Next()
	{
		if (currentLocation == locationsTextures.Count - 1)
			return;
		
		Move(true);
	}
	
	void Previous()
	{
		if (currentLocation == 0)
			return;
	
		Move(false);
	}
	
}
