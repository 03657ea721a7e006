using UnityEngine;

public static class AchievementsController
{
	/// <summary>
	/// Reports the achievement as done: Game Center counts progress in percent.
	/// </summary>
	public static void ReportAchievement(string id)
	{
		Social.ReportProgress(id, 100.0, success => Debug.Log("Achievement " + id + (success ? " reported" : " not reported")));
	}
}
