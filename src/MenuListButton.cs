/*
 * Abstract base for one entry in a menu list that also keeps the list of its sibling entries.
 * Subclasses fill the Buttons list, and the bulk uncheck and unselect helpers and the id lookups
 * all work over it. Checked and selected state follow the bought flag, and each subclass does its
 * own drawing in DisplayButton.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public abstract class MenuListButton
{
    /// <summary>
    /// Layout rectangles for one visual state; MenuScreen.DisplayButtonsSeries compares the checked
    /// and normal background heights to space the buttons.
    /// </summary>
    [System.Serializable]
	public class ButtonInfo
	{
	    public Rect backgroundRect;
        public Rect nameRect;
	}
	
	public string Id
	{
	    get;
	    set;
	}
	
	public string Name
	{
	    get;
	    set;
	}

    public bool IsChecked
    {
        get;
        private set;
    }

	public bool IsBought
	{
	    get;
	    set;
	}

    public bool IsSelected
    {
        get;
        set;
    }

    public string Description
    {
        get;
        protected set;
    }

    public Texture2D ButtonBackground
    {
        get;
        set;
    }
    
	public GUISkin MenuSkin
    {
        get;
        set;
    }

	public ButtonInfo Info
    {
        get;
        set;
    }

	public ButtonInfo CheckedInfo
    {
        get;
        set;
    }

    public Font ButtonNameFont
    {
        get;
        set;
    }

    public List<MenuListButton> Buttons
    {
        get;
        protected set;
    }

	public void UncheckAll()
	{
		foreach(MenuListButton button in Buttons)
		{
			button.IsChecked = false;
		}
	}

	public void UnselectAll()
	{
		foreach(MenuListButton button in Buttons)
		{
			button.IsSelected = false;
		}
	}

    /// <summary>
    /// A bought button is forced unchecked; any other button flips its checked state, so two calls
    /// put it back where it was.
    /// </summary>
    public void SetChecked(MenuListButton button)
    {
        bool checkedState = button.IsChecked;
        
        if (button.IsBought)
        {
            button.IsChecked = false;
        }
        else
        {
            button.IsChecked = !checkedState;
        }
    }

    /// <summary>
    /// Selection mirrors ownership: only bought buttons end up selected.
    /// </summary>
    public void SetSelected(MenuListButton button)
    {
        button.IsSelected = button.IsBought;
    }

    /// <summary>
    /// First throws InvalidOperationException when no button has the id; with duplicate ids the
    /// earliest match in Buttons wins.
    /// </summary>
    private MenuListButton GetButtonById(string id)
    {
        return Buttons
            .Where(button => button.Id == id)
            .First();
    }

    public List<MenuListButton> GetButtonsById(List<string> ids)
    {
        return ids
            .Select(id => GetButtonById(id))
            .ToList();
    }

    public List<MenuListButton> GetNonBoughtButtonsById(List<string> ids)
    {
        return GetButtonsById(ids)
            .Where(button => !button.IsBought)
            .ToList();
    }

    public abstract void DisplayButton(float padding, bool handleTap);
}
