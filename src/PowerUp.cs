using UnityEngine;

/// <summary>
/// A power-up on the person: on for its duration, which the store's upgrade level sets, then
/// removed. A pick-up object carries a disabled one to say its type.
/// </summary>
public class PowerUp : MonoBehaviour
{
	public enum PowerUpType { None, GoldenStaff, WormHole, WineBooster, TigerClaw }

	public const float BaseDurationTime = 5f;
	public const float DurationTimePerLevel = 2f;
	const string DurationTimePlayerPrefsPostfix = "DurationTime";

	public PowerUpType powerUpType;
	[HideInInspector]
	public float startTime;

	/// <summary>
	/// 0 when it begins, 1 when its time is up.
	/// </summary>
	public float Progress
	{
		get { return Mathf.Clamp01((Time.time - startTime) / GetPowerUpDurationTime(powerUpType)); }
	}

	/// <summary>
	/// Saves the duration for that upgrade level, e.g. level 2 gives 5 + 2 * 2 = 9 seconds.
	/// </summary>
	public static void SetPowerUpDurationTimeForPowerUpType(PowerUpType type, int level)
	{
		PlayerPrefs.SetFloat(type + DurationTimePlayerPrefsPostfix, BaseDurationTime + level * DurationTimePerLevel);
	}

	public static float GetPowerUpDurationTime(PowerUpType type)
	{
		return PlayerPrefs.GetFloat(type + DurationTimePlayerPrefsPostfix, BaseDurationTime);
	}

	void Update()
	{
		if (Progress >= 1f)
			Destroy(this);
	}
}
