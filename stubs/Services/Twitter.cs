// Stand-in for the Twitter sign-in and tweet sheet: nothing leaves the machine. Login signs in and
// raises LoggedIn; the tweet sheet, once signed in, is sent at once, kept in Posted and raises
// MessageSent.
using System;
using System.Collections.Generic;

public static class Twitter
{
	public static event Action LoggedIn;
	public static event Action MessageSent;

	public static bool IsLoggedIn { get; private set; }

	/// <summary>What was posted, one entry a tweet.</summary>
	public static readonly List<string> Posted = new List<string>();

	public static void Login()
	{
		IsLoggedIn = true;
		if (LoggedIn != null)
			LoggedIn();
	}

	public static void ShowTweetSheet()
	{
		if (!IsLoggedIn)
			return;
		Posted.Add("tweet sheet");
		if (MessageSent != null)
			MessageSent();
	}
}
