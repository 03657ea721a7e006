/*
 * Drives the menu scene's purchase, share, More Games and Game Center flows through Host. Each
 * test starts on a fresh temporary prefs file holding 100 bananas (TotalBottles), taps through the
 * pages and checks the banana count, saved keys and the calls the service classes record. Those
 * records are static and StartMenu does not reset them, so tests compare counts taken before and
 * after each action.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The outside services' flows, driven through the example host: the app store (purchases), Facebook
/// and Twitter (shares), the ad network (More Games) and Game Center (sign-in at the menu's start).
/// </summary>
public class ServicesTests
{
	const string FailedMessage = "The purchase failed.";
	const string SentMessage = "Your message was sent successfully.";

	static int Bananas { get { return StatsController.Instance.TotalBottles; } }

	static void StartMenu()
	{
		PlayerPrefs.FilePath = Path.GetTempFileName();
		PlayerPrefs.SetInt("TotalBottles", 100);
		Host.Start();
	}

	static void OpenGetBananas()
	{
		Assert.True(Host.Tap("Upgrades"));
		Assert.True(Host.Tap("GET BANANAS"));
	}

	static bool Drawn(string text)
	{
		return Host.Find(text) != null;
	}

	/// <summary>Taps the background of the list entry whose name label is that.</summary>
	static void TapEntry(string name)
	{
		EngineHost.DrawnControl label = Host.Find(name);
		// Picks the BananaItem background drawn at the label's y and taps its centre. An entry at
		// (0, 200, 300, 80) is tapped at (150, 240).
		EngineHost.DrawnControl entry = EngineHost.Drawn.First(c => c.Text == "BananaItem" && c.Rect.y == label.Rect.y);
		Host.Tap(entry.Rect.x + entry.Rect.width / 2, entry.Rect.y + entry.Rect.height / 2);
	}

	[Fact]
	public void UnpaidBannerAndUpgradeAllEndInTheFailureDialogWithNothingBought()
	{
		StartMenu();
		// The paid count is taken before any taps, since the failed purchases must leave it
		// unchanged.
		int paid = AppStore.Paid.Count;
		Assert.True(Host.Tap("Upgrades"));
		Assert.True(Host.Tap("Banner"));
		Assert.True(Drawn(FailedMessage));
		Assert.True(Host.Tap("Ok"));
		Assert.False(Drawn(FailedMessage));

		Assert.True(Host.Tap("GET BANANAS"));
		TapEntry("UPGRADE ALL");
		Assert.True(Drawn(FailedMessage));
		Assert.True(Host.Tap("Ok"));

		Assert.NotEqual("Yes", PlayerPrefs.GetString("IsPurchasedKey"));
		Assert.Equal(100, Bananas);
		Assert.Equal(paid, AppStore.Paid.Count);
		Assert.True(Drawn("UPGRADE ALL"));
	}

	[Fact]
	public void PaidUpgradeAllSetsIsPurchasedAddsTheBananasAndHidesThePaidSeriesAndBanner()
	{
		StartMenu();
		OpenGetBananas();
		// Makes only the next purchase succeed, so UPGRADE ALL goes through.
		AppStore.PayNextPurchase();
		TapEntry("UPGRADE ALL");

		Assert.Equal("Yes", PlayerPrefs.GetString("IsPurchasedKey"));
		// The purchase adds 300000 bananas to the 100 stored.
		Assert.Equal(100 + 300000, Bananas);
		Assert.Equal("com.example.apedash3d.everything1", AppStore.Paid.Last());
		Assert.False(Drawn(FailedMessage));
		Assert.False(Drawn("PAID BANANAS"));
		Assert.False(Drawn("UPGRADE ALL"));
		Assert.True(Drawn("FB SHARE"));

		Assert.True(Host.Tap("Back"));
		Assert.False(Drawn("Banner"));
	}

	[Fact]
	public void FacebookShareAndTweetEachRewardOnceAndShowTheSentDialog()
	{
		StartMenu();
		OpenGetBananas();
		int facebookPosts = Facebook.Posted.Count, tweets = Twitter.Posted.Count;

		TapEntry("FB SHARE");
		Assert.True(Drawn(SentMessage));
		// The Facebook share adds 500 (100 to 600). The tweet adds another 500 (to 1100).
		Assert.Equal(600, Bananas);
		Assert.Equal(1, PlayerPrefs.GetInt("ShareOnFacebookIsBought"));
		Assert.Equal(facebookPosts + 1, Facebook.Posted.Count);
		Assert.StartsWith("feed link=http://link.example/game name=Gangnam Style Fly", Facebook.Posted.Last());
		Assert.EndsWith("scope=publish_actions,publish_stream", Facebook.Posted.Last());
		Assert.True(Host.Tap("Ok"));
		// A rewarded share marks its key bought and removes its entry from the list.
		Assert.False(Drawn("FB SHARE"));

		TapEntry("TWEET");
		Assert.True(Drawn(SentMessage));
		Assert.True(Host.Tap("Ok"));
		Assert.Equal(1100, Bananas);
		Assert.Equal(1, PlayerPrefs.GetInt("ShareOnTwitterIsBought"));
		Assert.Equal(tweets + 1, Twitter.Posted.Count);
		Assert.Equal(facebookPosts + 1, Facebook.Posted.Count);
		Assert.False(Drawn("TWEET"));

		// Leaving the page unsubscribes it: a later sign-in rewards nothing.
		Assert.True(Host.Tap("Back"));
		Facebook.Login();
		Twitter.Login();
		Assert.Equal(1100, Bananas);
	}

	[Fact]
	public void DeathScreenShareButtonsReachTheirPostsAndRewardNothing()
	{
		PlayerPrefs.FilePath = Path.GetTempFileName();
		PlayerPrefs.SetInt("TotalBottles", 100);
		Host.Start(640, 960, 1);
		// Switches straight to the death screen without playing a run.
		UIController.Instance.SetUiType(UIController.UIType.DeathScreen);
		Host.Wait(0.1f);
		int facebookPosts = Facebook.Posted.Count, tweets = Twitter.Posted.Count;

		Assert.True(Host.Tap("btn_fb"));
		Assert.Equal(facebookPosts + 1, Facebook.Posted.Count);
		Assert.Equal("post dialog", Facebook.Posted.Last());
		Assert.True(Host.Tap("btn_twitter"));
		Assert.Equal(tweets + 1, Twitter.Posted.Count);
		Assert.Equal(facebookPosts + 1, Facebook.Posted.Count);
		// Neither death-screen share changes the banana count.
		Assert.Equal(100, Bananas);
	}

	[Fact]
	public void MoreGamesAsksTheAdNetworkForItsPage()
	{
		StartMenu();
		int requests = ChartBoostAndroid.MoreAppsRequests;
		Assert.True(Host.Tap("More Games"));
		Assert.Equal(requests + 1, ChartBoostAndroid.MoreAppsRequests);
		// More Games only sends the request and stays on the main menu.
		Assert.Equal(SelectModeSceneController.UIType.MainMenu, SelectModeSceneController.Instance.CurrentType);
	}

	[Fact]
	public void MainMenuStartSignsInToGameCenterAndLoadsTheScores()
	{
		// Console.Error is redirected while the menu starts so the sign-in log can be searched.
		// The finally block restores it even if Start throws.
		TextWriter error = Console.Error;
		var log = new StringWriter();
		Console.SetError(log);
		try
		{
			StartMenu();
		}
		finally
		{
			Console.SetError(error);
		}
		Assert.True(Social.localUser.authenticated);
		Assert.Contains("Authentication successful", log.ToString());
		Assert.Contains("load scores", log.ToString());
	}
}
