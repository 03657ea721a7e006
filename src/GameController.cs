using UnityEngine;

/// <summary>
/// Runs level 1: starts the run with the in-game UI, keeps the HUD's texts and the active camera
/// up to date, pauses and resumes, and when the person is smashed has the run recorded and shows
/// the death screen.
/// </summary>
public class GameController : MonoBehaviour
{
	public static GameController Instance { get; private set; }

	public Camera firstPersonCamera;
	public Camera thirdPersonCamera;
	public GUIText scoreText;
	public GUIText multiplierText;

	bool runEnded;

	public static bool IsSurvival
	{
		get { return PlayerPrefs.GetInt("GameMode", (int)GameMode.TimeTrial) == (int)GameMode.Survival; }
	}

	public static Camera ActiveCamera
	{
		get { return PersonController.PersonView == PersonController.ViewType.First ? Instance.firstPersonCamera : Instance.thirdPersonCamera; }
	}

	public static void Pause()
	{
		Time.timeScale = 0f;
		UIController.Instance.SetUiType(UIController.UIType.Pause);
	}

	public static void Resume()
	{
		Time.timeScale = 1f;
		UIController.Instance.SetUiType(UIController.UIType.InGame);
	}

	/// <summary>
	/// Leaves the run for that level: 0 the menu, 1 a new run.
	/// </summary>
	public void Reset(int level)
	{
		Time.timeScale = 1f;
		Application.LoadLevel(level);
	}

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		Time.timeScale = 1f;
		UIController.Instance.SetUiType(UIController.UIType.InGame);
	}

	void Update()
	{
		firstPersonCamera.enabled = ActiveCamera == firstPersonCamera;
		thirdPersonCamera.enabled = ActiveCamera == thirdPersonCamera;

		StatsController stats = StatsController.Instance;
		scoreText.text = string.Format("{0:N0}", stats.Score);
		multiplierText.text = string.Format("{0}x", stats.Multiplier);

		if (PersonController.Instance.smashed && !runEnded)
		{
			runEnded = true;
			stats.RecordRun();
			UIController.Instance.SetUiType(UIController.UIType.DeathScreen);
		}
	}
}
