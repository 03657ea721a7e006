/*
 * Draws the main menu buttons each GUI frame and switches SelectModeSceneController to the
 * location, store, stats or options screen. Vertical buttons stack down from buttonsPos by adding
 * up padding; Options and Restore sit in a row from buttonsPosHorizontal, spaced by
 * buttonsPaddingX. Start saves the background texture so OnGUI can restore it, and on iPhone it
 * authenticates the local user through the Social API and then loads leaderboard scores.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Assets.Scripts;

public class MainMenuController : MonoBehaviour
{	
	public GUISkin menuSkin;


    public Vector2 buttonsSize, buttonsPos, buttonsPosHorizontal;
	public float buttonsPaddingX;
	public float buttonsPaddingY;
	
	public Texture2D presentsTexture;
	public Texture2D loadingBgTexture;
	public float presentsTextureWidth;
	
	Texture2D previousBgTexture;
	
 public void OnGUI()
	{
        GUI.skin = menuSkin;
		
		// The menu is not drawn while a level is loading.
		if (Application.isLoadingLevel == false) 
	
		{		
			// padding starts at -65 and grows by buttonsPaddingY per row, plus 15 after Play. For
			// example, with buttonsPaddingY 60, Upgrades sits at buttonsPos.y + 10 and Stats at
			// buttonsPos.y + 70.
			float padding = - 65;
			
			
				
			// Restores the saved background on every frame that reaches here. The loading texture
			// set by Play therefore lasts only until the next such frame.
			transform.FindChild("Background").GetComponent<GUITexture>().texture = previousBgTexture;			
			
			// Play is drawn larger than the other buttons: 1.3 times the width, 2.75 times the
			// height, and raised 35 units above the first padding.
			if (new Rect(buttonsPos.x, buttonsPos.y + padding - 35, Mathf.RoundToInt(buttonsSize.x * 1.3f), Mathf.RoundToInt(buttonsSize.y * 2.75f)).ScaledRect(true).ButtonSound("Play", GUI.skin.customStyles[0]))
			{	 
				transform.FindChild("Background").GetComponent<GUITexture>().texture = loadingBgTexture;
								
				SelectModeSceneController.Instance.SetUiType(SelectModeSceneController.UIType.LocationMenu);
			}

			padding += buttonsPaddingY + 15;
			 
			
			if (new Rect(buttonsPos.x, buttonsPos.y + padding, Mathf.RoundToInt(buttonsSize.x * 1.25f), Mathf.RoundToInt(buttonsSize.y)).ScaledRect(true).ButtonSound("Upgrades", GUI.skin.customStyles[1]))
			{
				SelectModeSceneController.Instance.SetUiType(SelectModeSceneController.UIType.StoreMenu);
				
			}

			padding += buttonsPaddingY;
			
			if (new Rect(buttonsPos.x, buttonsPos.y + padding, Mathf.RoundToInt(buttonsSize.x * 0.75f), Mathf.RoundToInt(buttonsSize.y)).ScaledRect(true).ButtonSound("Stats", GUI.skin.customStyles[2]))
			{
				SelectModeSceneController.Instance.SetUiType(SelectModeSceneController.UIType.StatsMenu);
				
			}
			
			float offsetX = 0;
			
			// A square button whose side is half of buttonsSize.x.
			if (new Rect(buttonsPosHorizontal.x + offsetX, buttonsPosHorizontal.y, Mathf.RoundToInt(buttonsSize.x * 0.5f), Mathf.RoundToInt(buttonsSize.x * 0.5f)).ScaledRect(true).ButtonSound("Options", GUI.skin.customStyles[3]))
			{

					SelectModeSceneController.Instance.SetUiType(SelectModeSceneController.UIType.OptionsMenu);

			}
			
			padding += buttonsPaddingY;
				if (GUI.Button(new Rect(buttonsPos.x, buttonsPos.y + padding, Mathf.RoundToInt(buttonsSize.x), Mathf.RoundToInt(buttonsSize.y)).
				ScaledRect(true), "More Games"))
				{
					if(Application.platform == RuntimePlatform.IPhonePlayer)
					    	ChartBoostAndroid.showMoreApps();	
									  
				}
			
			offsetX += buttonsPaddingX;
			
			if (GUI.Button(new Rect(buttonsPosHorizontal.x + offsetX, buttonsPosHorizontal.y, Mathf.RoundToInt(buttonsSize.x * 0.5f), Mathf.RoundToInt(buttonsSize.x * 0.5f)).ScaledRect(true), "Restore", GUI.skin.customStyles[6]))
			{
			}
		}
	}
	
	// Use this for initialization
	void Start () 
	{
		// Reads the texture of the child named "Background" once. OnGUI puts it back each frame.
		previousBgTexture = (Texture2D)transform.FindChild("Background").GetComponent<GUITexture>().texture;
		
		if (!StatsController.Instance.IsGameUpgradedToProVersion)
		{
		}
        
		if (!isInitialized)
			isInitialized = true;
		
	    if (Application.platform == RuntimePlatform.IPhonePlayer) {
			authenticationUser();
		}
	
	}
	 
	 
	static bool isInitialized;
	

	
/// <summary>
/// On success it logs the user details and loads the scores. A failure is only logged.
/// </summary>
void authenticationUser(){
if (Application.platform == RuntimePlatform.IPhonePlayer) {
	Social.localUser.Authenticate((bool success) => {
			 if (success){
			 	Debug.Log ("Authentication successful");
			 	string userInfo = "Username: " + Social.localUser.userName + 
			 		"\nUser ID: " + Social.localUser.id + 
					"\nIsUnderage: " + Social.localUser.underage;
			 	Debug.Log (userInfo);
				Loadleaderboard();
			}else{
			 	Debug.Log ("Authentication failed");
			  }
			 });
			 }
}

private static string LeaderboardID = "in.ellavel.gangnamrunhighscore";


/// <summary>
/// The callback passes the loaded scores to ProcessLoadedScores, which only logs.
/// </summary>
static void Loadleaderboard(){
 Social.LoadScores(LeaderboardID, scores => 
		{
			ProcessLoadedScores(scores);
		});
	}

// Called after trying to load scores from leadeboard
static void ProcessLoadedScores(IScore[] scores) {
	Debug.Log ("load scores");

}


void ShowLeaderboard()

{
	Social.ShowLeaderboardUI( ); // Show all leaderboards, with "Ranking"
}

void ShowAchievements()
{
	Social.ShowAchievementsUI( ); // Show all achievements
}



}
