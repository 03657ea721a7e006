using UnityEngine;

/// <summary>
/// The runner: moves forward along the road counting distance and score, picks up bananas (tag
/// "Bottle") and power-ups (an object carrying a PowerUp of that type), and is smashed by an
/// obstacle, or in survival when its alcohol runs out.
/// </summary>
public class PersonController : MonoBehaviour
{
	/// <summary>
	/// The saved selection ("PlayerVehicle") compares these values.
	/// </summary>
	public enum PlayerVehicle
	{
		TheFatDragon	= 0,
		HoverBoard		= 1,
		StolenCape		= 2,
		UFOFromPluto	= 3,

		None			= 10
	}

	public enum ViewType { First, Third }

	public const string BottleTag = "Bottle";
	public const float MaxAlcohol = 100f;

	public static PersonController Instance { get; private set; }
	public static ViewType PersonView;

	public float speed;
	public float stripeWidth;
	// Survival: alcohol lost a second, and gained from a banana.
	public float alcoholDrain;
	public float bottleAlcohol;
	[HideInInspector]
	public bool smashed;

	public float Alcohol { get; set; }

	public bool IsRooster
	{
		get { return HasPowerUp(PowerUp.PowerUpType.WormHole); }
	}

	float distance;
	float score;

	void Awake()
	{
		Instance = this;
		// Each run starts in the view saved by the options ("Camera" 1 is first person).
		PersonView = PlayerPrefs.GetInt("Camera", 0) == 1 ? ViewType.First : ViewType.Third;
		Alcohol = MaxAlcohol;
	}

	bool HasPowerUp(PowerUp.PowerUpType type)
	{
		PowerUp powerUp = GetComponent<PowerUp>();
		return powerUp != null && powerUp.powerUpType == type;
	}

	void Update()
	{
		if (smashed)
			return;

		StatsController stats = StatsController.Instance;
		stats.Multiplier = HasPowerUp(PowerUp.PowerUpType.WineBooster) ? 2 : 1;

		float step = speed * Time.deltaTime;
		transform.position += transform.forward * step;
		distance += step;
		// The score grows by the distance times the multiplier at the time.
		score += step * stats.Multiplier;
		stats.Distance = (int)distance;
		stats.Score = (int)score;

		if (GameController.IsSurvival)
		{
			Alcohol = Mathf.Max(0f, Alcohol - alcoholDrain * Time.deltaTime);
			if (Alcohol <= 0f)
				smashed = true;
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if (smashed)
			return;

		PowerUp pickUp = other.GetComponent<PowerUp>();

		if (other.GetComponent<Obstacle>() != null)
		{
			smashed = true;
		}
		else if (other.tag == BottleTag)
		{
			StatsController.Instance.BottlesCount++;
			Alcohol = Mathf.Min(MaxAlcohol, Alcohol + bottleAlcohol);
			Destroy(other.gameObject);
		}
		else if (pickUp != null)
		{
			// A new power-up takes the place of the one on, and starts its time afresh.
			PowerUp powerUp = GetComponent<PowerUp>();
			if (powerUp == null)
				powerUp = gameObject.AddComponent<PowerUp>();
			powerUp.powerUpType = pickUp.powerUpType;
			powerUp.startTime = Time.time;
			Destroy(other.gameObject);
		}
	}
}
