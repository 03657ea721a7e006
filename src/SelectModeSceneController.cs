/*
 * Switches the select-mode scene between its menu screens, one visible at a time, and exposes
 * itself through the static Instance set in Awake. Awake hides every menu and Start shows the main
 * one. SetUiType then hides the current menu, shows the requested one and passes the cloud
 * positions across, so the clouds keep drifting without a jump.
 */
using UnityEngine;

public class SelectModeSceneController : MonoBehaviour
{
    public enum UIType
    {
        MainMenu,
        OptionsMenu,
        StatsMenu,
        StoreMenu,
        BottlesMenu,
		LocationMenu,
        /// <summary>
        /// None has no menu; GetMenu returns null for it.
        /// </summary>
        None = 10
    }

    public MenuScreen mainMenu;
    public MenuScreen optionsMenu;
    public MenuScreen statsMenu;
    public MenuScreen storeMenu;
    public MenuScreen bottlesMenu;
	public MenuScreen locationMenu;

    public static SelectModeSceneController Instance;

    /// <summary>
    /// Starts as MainMenu, the enum's zero value, which matches the menu Start shows.
    /// </summary>
    public UIType CurrentType
    {
        get; 
        private set;
    }

    private MenuScreen GetMenu( UIType type )
	{
        switch (type)
        {
            case UIType.MainMenu:
                return mainMenu;
            case UIType.OptionsMenu:
                return optionsMenu;
            case UIType.StatsMenu:
                return statsMenu;
            case UIType.StoreMenu:
                return storeMenu;
           case UIType.BottlesMenu:
                return bottlesMenu;
            case UIType.LocationMenu:
                return locationMenu;
        }

        return null;
    }

	private void SetMenuVisibility( UIType type, bool v )
	{
		GameObject go = GetMenu(type).gameObject;

		if (go != null)
		{
			go.SetActiveRecursively(v);
		}
	}

	private void HideMenu( UIType type )
	{
		SetMenuVisibility(type, false);
	}

	/// <summary>
	/// Showing also restarts the cloud clock, so time spent hidden is not applied to the clouds.
	/// </summary>
	private void ShowMenu( UIType type )
	{
		SetMenuVisibility(type, true);
        GetMenu(type).ResetCloudsDeltaTime();
	}

    public void SetUiType( UIType type )
    {
        MenuScreen cur= GetMenu(CurrentType);
        MenuScreen show = GetMenu(type);

        if(cur != null && show != null)
        {
            // Indexes cur.clouds with the new menu's cloud count, so the current menu needs at
            // least as many clouds as the new one.
            for (int i = 0; i != show.clouds.Count; i++)
            {
                show.clouds[i].startingPos = cur.clouds[i].pos;
                show.clouds[i].pos = cur.clouds[i].pos;
            }
        }

        HideMenu(CurrentType);
        ShowMenu(type);
		CurrentType = type;
    }

    private void Awake()
    {
        Instance = this;
		
		// Hide all menus
        HideMenu(UIType.MainMenu);
        HideMenu(UIType.OptionsMenu);
        HideMenu(UIType.StatsMenu);
        HideMenu(UIType.StoreMenu);
        HideMenu(UIType.BottlesMenu);
		HideMenu(UIType.LocationMenu);
    }

    private void Start()
    {
        ShowMenu(UIType.MainMenu);
    }

    private void Update()
    {
    }
}
