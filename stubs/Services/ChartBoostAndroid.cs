// Stand-in for the ad network's plugin (its more-apps page): nothing is shown and nothing leaves the
// machine; it counts how many times the more-apps page was asked for.
public static class ChartBoostAndroid
{
	public static int MoreAppsRequests { get; private set; }

	public static void showMoreApps()
	{
		MoreAppsRequests++;
	}
}
