// Stand-in for the Facebook sign-in and posting service: nothing leaves the machine. Login signs in
// and raises LoggedIn; a feed post or the post dialog, once signed in, is kept in Posted and raises
// MessageSent with the post's local address.
using System;
using System.Collections.Generic;
using System.Linq;

public static class Facebook
{
	public static event Action LoggedIn;
	public static event Action<string> MessageSent;

	public static bool IsLoggedIn { get; private set; }

	/// <summary>What was posted, one entry a post: "feed ..." with its parameters and scope, or "post dialog".</summary>
	public static readonly List<string> Posted = new List<string>();

	public static void Login()
	{
		IsLoggedIn = true;
		if (LoggedIn != null)
			LoggedIn();
	}

	public static void PostFeed(Dictionary<string, string> feedParameters, string[] scope)
	{
		Send("feed " + string.Join(" ", feedParameters.Select(p => p.Key + "=" + p.Value)) + " scope=" + string.Join(",", scope));
	}

	public static void ShowPostDialog()
	{
		Send("post dialog");
	}

	private static void Send(string post)
	{
		if (!IsLoggedIn)
			return;
		Posted.Add(post);
		if (MessageSent != null)
			MessageSent("local://facebook/posts/" + Posted.Count);
	}
}
