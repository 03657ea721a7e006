using UnityEngine;
using Assets.Scripts.Billing;

/// <summary>
/// The saved figures (PlayerPrefs) and the current run's values. Made on first use when no object
/// of the level holds it, so the run values start afresh with each level.
/// </summary>
public class StatsController : MonoBehaviour
{
	static StatsController instance;

	public static StatsController Instance
	{
		get
		{
			if (instance == null)
				instance = new GameObject("StatsController").AddComponent<StatsController>();
			return instance;
		}
	}

	// The run
	public int Score { get; set; }
	public int Distance { get; set; }
	public int BottlesCount { get; set; }
	public int Multiplier { get; set; }

	// Saved
	public int HighestScore { get { return PlayerPrefs.GetInt("HighestScore"); } private set { PlayerPrefs.SetInt("HighestScore", value); } }
	public int LongestFly { get { return PlayerPrefs.GetInt("LongestFly"); } private set { PlayerPrefs.SetInt("LongestFly", value); } }
	public int MaxBottles { get { return PlayerPrefs.GetInt("MaxBottles"); } private set { PlayerPrefs.SetInt("MaxBottles", value); } }
	public int TotalGames { get { return PlayerPrefs.GetInt("TotalGames"); } private set { PlayerPrefs.SetInt("TotalGames", value); } }
	public int TotalDistance { get { return PlayerPrefs.GetInt("TotalDistance"); } private set { PlayerPrefs.SetInt("TotalDistance", value); } }
	/// <summary>
	/// The bananas the store spends.
	/// </summary>
	public int TotalBottles { get { return PlayerPrefs.GetInt("TotalBottles"); } private set { PlayerPrefs.SetInt("TotalBottles", value); } }

	public bool IsGameUpgradedToProVersion
	{
		get { return BillingManager.IsPurchased; }
	}

	void Awake()
	{
		instance = this;
		Multiplier = 1;
	}

	public void BuyBottleOnStore(int count)
	{
		TotalBottles += count;
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Takes count bananas if there are that many, and says whether it did.
	/// </summary>
	public static bool TakeBottleLikeGameCoins(int count)
	{
		if (Instance.TotalBottles < count)
			return false;

		Instance.TotalBottles -= count;
		PlayerPrefs.Save();
		return true;
	}

	/// <summary>
	/// Adds the ended run to the saved figures (its bananas go to the store's).
	/// </summary>
	public void RecordRun()
	{
		HighestScore = Mathf.Max(HighestScore, Score);
		LongestFly = Mathf.Max(LongestFly, Distance);
		MaxBottles = Mathf.Max(MaxBottles, BottlesCount);
		TotalGames++;
		TotalDistance += Distance;
		TotalBottles += BottlesCount;
		PlayerPrefs.Save();
	}
}
