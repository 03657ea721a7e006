/*
 * Plays level one in simulated time through Host. Each test starts a run on a fresh temporary
 * prefs file, then advances the clock with Host.Wait and taps drawn controls with Host.Tap. It
 * checks the shared singletons (StatsController, PersonController, UIController, GameController)
 * against what is drawn or shown. Because the run's timing is fixed, each assertion depends on how
 * much simulated time has passed: the pick-up at about 2 s, the banana at about 4 s and the dragon
 * at about 7.5 s.
 */
using System.IO;
using System.Linq;
using Assets.Scripts.Billing;
using UnityEngine;
using Xunit;

/// <summary>
/// Level 1, the run, driven through the example host: the person reaches the power-up at about 2 s,
/// the banana at about 4 s and the dragon at about 7.5 s.
/// </summary>
public class Level1Tests
{
	static StatsController Stats { get { return StatsController.Instance; } }

	static void StartRun(GameMode mode = GameMode.TimeTrial, int camera = 0)
	{
		// A new temporary file on each call keeps keys saved by one test, such as HighestScore or
		// TotalBottles, out of the next test.
		PlayerPrefs.FilePath = Path.GetTempFileName();
		// GameMode and Camera are written before Host.Start, so the run begins in that mode and
		// view.
		PlayerPrefs.SetInt("GameMode", (int)mode);
		PlayerPrefs.SetInt("Camera", camera);
		Host.Start(640, 960, 1);
	}

	static string Shown(string name)
	{
		// Returns null when nothing of that name is shown. It returns the text for a GUIText and
		// the object's name for any other behaviour, so callers can check text and visibility with
		// one call.
		Behaviour shown = EngineHost.Shown().FirstOrDefault(b => b.gameObject.name == name);
		return shown == null ? null : shown is GUIText ? ((GUIText)shown).text : name;
	}

	static Transform Person { get { return PersonController.Instance.transform; } }
	static Transform Dragon { get { return ItemsProperties.Instance.obstacles[0].transform; } }
	static Transform Road(int index) { return TerrainController.Parts[index].transform; }

	static Transform Model(Transform holder, int depth)
	{
		// Depth 0 is the first child under ModelHolder, and each extra level takes the first child
		// again. Model(dragon, 3) through Model(dragon, 5) are therefore three links of one chain.
		Transform model = holder.FindChild("ModelHolder").GetChild(0);
		for (int i = 0; i < depth; i++)
			model = model.GetChild(0);
		return model;
	}

	[Fact]
	public void RunStartsWithHudShowingScoreAndMultiplier()
	{
		StartRun();
		Host.Wait(1);

		Assert.NotNull(Host.Find("CameraButton"));
		Assert.NotNull(Host.Find("PauseButton"));
		// After one second Distance is 9–10 and z is 9–11, which is about ten units per second.
		Assert.InRange(Stats.Distance, 9, 10);
		Assert.InRange(Person.position.z, 9f, 11f);
		// The score is drawn with N0 group separators and the multiplier reads 1x with no
		// power-up. In time trial the alcohol bar is not shown.
		Assert.Equal(Stats.Score.ToString("N0"), Shown("ScoreText"));
		Assert.Equal("1x", Shown("MultiplierText"));
		Assert.Null(Shown("AlcoholBarForeground"));
	}

	[Fact]
	public void CameraButtonSwitchesViewAndActiveCamera()
	{
		// camera: 1 starts the run in first-person view.
		StartRun(camera: 1);
		Assert.Equal(PersonController.ViewType.First, PersonController.PersonView);
		Assert.Same(Person.FindChild("FirstPersonCamera").GetComponent<Camera>(), GameController.ActiveCamera);

		Assert.True(Host.Tap("CameraButton"));

		Assert.Equal(PersonController.ViewType.Third, PersonController.PersonView);
		Camera third = Person.FindChild("ThirdPersonCamera").GetComponent<Camera>();
		Assert.Same(third, GameController.ActiveCamera);
		Assert.True(third.enabled);
		Assert.False(Person.FindChild("FirstPersonCamera").GetComponent<Camera>().enabled);
		// The tap plays exactly one sound: ButtonSound, with value 1.
		Assert.Equal(new[] { new System.Collections.Generic.KeyValuePair<string, float>("ButtonSound", 1f) }, EngineHost.PlayedSounds);
	}

	[Fact]
	public void PauseResumesAndAsksBeforeNewGameOrMainMenu()
	{
		StartRun();
		Host.Tap("PauseButton");
		// With the time scale at 0, the one-second wait leaves Distance unchanged. The pause
		// screen shows that value as "<distance> m".
		Assert.Equal(0f, Time.timeScale);
		int distance = Stats.Distance;
		Host.Wait(1);
		Assert.Equal(distance, Stats.Distance);
		Assert.NotNull(Host.Find(distance + " m"));
		Assert.Null(Host.Find("CameraButton"));

		Assert.True(Host.Tap("Resume"));
		Assert.Equal(1f, Time.timeScale);
		Assert.NotNull(Host.Find("CameraButton"));

		Host.Tap("PauseButton");
		Assert.True(Host.Tap("New Game"));
		EngineHost.DrawnControl yes = Host.Find("Yes"), no = Host.Find("No");
		// Yes and No mirror each other about the screen's centre.
		Assert.Equal(640f, yes.Rect.x + no.Rect.x + no.Rect.width, 3);
		Assert.True(Host.Tap("No"));
		Assert.Null(Host.Find("Yes"));
		// No closes the dialog but leaves the game paused.
		Assert.Equal(0f, Time.timeScale);

		Host.Tap("New Game");
		Host.Tap("Yes");
		// Yes reloads level 1, puts the time scale back to 1 and restarts Distance near 0.
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(1f, Time.timeScale);
		Assert.InRange(Stats.Distance, 0, 1);
		Assert.NotNull(Host.Find("PauseButton"));

		Host.Tap("PauseButton");
		Host.Tap("Main Menu");
		Host.Tap("Yes");
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void WineBoosterShowsIconAndBarAndDoublesTheScoreForItsTime()
	{
		StartRun();
		// The dragon is switched off so it cannot end the run at about 7.5 s while the booster is
		// checked.
		Dragon.gameObject.SetActive(false);
		Host.Wait(2.5f);

		PowerUp powerUp = PersonController.Instance.GetComponent<PowerUp>();
		Assert.Equal(PowerUp.PowerUpType.WineBooster, powerUp.powerUpType);
		Assert.Null(Road(0).FindChild("PowerUpPickUp"));
		Assert.NotNull(Host.Find("icon_multiplier"));
		Assert.NotNull(Shown("AlcoholBarForeground"));
		// The bar shows the share of the booster that is left: with Progress at 0.3 the bar reads
		// 0.7.
		Assert.Equal(1f - powerUp.Progress, UIController.Instance.alcoholBar.Progress, 3);
		Assert.Equal("2x", Shown("MultiplierText"));
		// About 0.5 s of doubled scoring at roughly ten points per second gives the extra 4–6.
		Assert.InRange(Stats.Score - Stats.Distance, 4, 6);

		// The default duration is 5 s.
		Host.Wait(5);
		// At 7.5 s the booster, picked up at about 2 s, has ended. Its component is removed, and
		// the multiplier, bar and icon go back.
		Assert.Null(PersonController.Instance.GetComponent<PowerUp>());
		Assert.Equal("1x", Shown("MultiplierText"));
		Assert.Null(Shown("AlcoholBarForeground"));
		Assert.Null(Host.Find("icon_multiplier"));
	}

	[Fact]
	public void UpgradedWormHoleLastsLongerAndLiftsTheRoosterCamera()
	{
		StartRun();
		// The upgrade level is set before the pick-up on road 0 is reached, and that pick-up is
		// retyped to WormHole.
		PowerUp.SetPowerUpDurationTimeForPowerUpType(PowerUp.PowerUpType.WormHole, 2);
		Road(0).FindChild("PowerUpPickUp").GetComponent<PowerUp>().powerUpType = PowerUp.PowerUpType.WormHole;
		Dragon.gameObject.SetActive(false);
		// The third-person camera height is read before the pick-up. The rooster form raises it by
		// more than 10.
		float cameraY = Person.FindChild("ThirdPersonCamera").localPosition.y;
		Host.Wait(2.5f);

		Assert.True(PersonController.Instance.IsRooster);
		Assert.NotNull(Host.Find("icon_sprint"));
		// WormHole shows the sprint icon but leaves the multiplier at 1x.
		Assert.Equal("1x", Shown("MultiplierText"));
		Assert.True(Person.FindChild("ThirdPersonCamera").localPosition.y > cameraY + 10);

		// 5 + 2 * 2 = 9 s from the pick-up at about 2 s.
		Host.Wait(8);
		// At 10.5 s, 8.5 s after the pick-up, the rooster is still active. At 11.5 s it has ended.
		Assert.True(PersonController.Instance.IsRooster);
		Host.Wait(1);
		Assert.False(PersonController.Instance.IsRooster);
	}

	[Fact]
	public void SurvivalBarDrainsBananaRefillsAndEmptyBarEndsTheRun()
	{
		StartRun(GameMode.Survival);
		Host.Wait(1);
		Assert.NotNull(Host.Find("BananaIcon"));
		Assert.NotNull(Shown("AlcoholBarForeground"));
		float alcohol = PersonController.Instance.Alcohol;
		// After one second of survival mode the alcohol lies between 94 and 96.
		Assert.InRange(alcohol, 94f, 96f);
		// The bar shows the alcohol as the UI's Update found it, a frame before.
		Assert.Equal(alcohol / 100f, UIController.Instance.alcoholBar.Progress, 0.01);

		PersonController.Instance.Alcohol = 30;
		Host.Wait(3);
		Assert.Equal(1, Stats.BottlesCount);
		Assert.Null(Road(1).FindChild("Banana"));
		// 30 − 15 + 20 = 35, compared at zero decimals: three seconds of drain at about 5 per
		// second, plus one banana worth 20.
		Assert.Equal(30f - 15f + 20f, PersonController.Instance.Alcohol, 0);

		PersonController.Instance.Alcohol = 1;
		Host.Wait(0.5f);
		// Starting from 1, the bar empties within half a second. The alcohol reads exactly 0, the
		// person is smashed and Play again is drawn.
		Assert.True(PersonController.Instance.smashed);
		Assert.Equal(0f, PersonController.Instance.Alcohol);
		Assert.NotNull(Host.Find("Play again"));
	}

	[Fact]
	public void DragonEndsTheRunRecordsItAndOffersPlayAgainAndMainMenu()
	{
		StartRun();
		// The records are set after the run starts. The stored 1000 beats this run's score, so
		// HighestScore stays, and 100 stored bottles plus the one banana make 101.
		PlayerPrefs.SetInt("HighestScore", 1000);
		PlayerPrefs.SetInt("TotalBottles", 100);
		Host.Wait(9);

		Assert.True(PersonController.Instance.smashed);
		int score = Stats.Score, distance = Stats.Distance;
		Assert.InRange(distance, 70, 85);
		Assert.Equal(1000, Stats.HighestScore);
		Assert.Equal(distance, Stats.LongestFly);
		Assert.Equal(1, Stats.MaxBottles);
		Assert.Equal(1, Stats.TotalGames);
		Assert.Equal(distance, Stats.TotalDistance);
		Assert.Equal(101, Stats.TotalBottles);
		Assert.Null(Shown("ScoreText"));
		foreach (string text in new[] { score.ToString("N0"), distance + " m", "Main Menu", "btn_twitter", "btn_fb" })
			Assert.NotNull(Host.Find(text));

		// A further second after the end adds no game and keeps the score, so each run is recorded
		// once.
		Host.Wait(1);
		Assert.Equal(1, Stats.TotalGames);
		Assert.Equal(score, Stats.Score);

		// HighestScore is zeroed before Play again so that the second run's score becomes the new
		// highest.
		PlayerPrefs.SetInt("HighestScore", 0);
		Assert.True(Host.Tap("Play again"));
		Assert.False(PersonController.Instance.smashed);
		Assert.NotNull(Host.Find("PauseButton"));
		Host.Wait(9);
		Assert.Equal(Stats.Score, Stats.HighestScore);
		Assert.Equal(2, Stats.TotalGames);
		Assert.True(Host.Tap("Main Menu"));
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void DragonWavesSnapsToItsStripeAndStartsMovingNearThePerson()
	{
		StartRun();
		Transform dragon = Dragon;
		Assert.Equal(0f, dragon.localPosition.x);

		// Range(3, 3) yields depths 3, 4 and 5.
		float[] before = Enumerable.Range(3, 3).Select(i => Model(dragon, i).localPosition.y).ToArray();
		Host.Wait(0.1f);
		float[] after = Enumerable.Range(3, 3).Select(i => Model(dragon, i).localPosition.y).ToArray();
		// Each bone lags the one before it, and the wave goes on.
		Assert.Equal(3, after.Distinct().Count());
		Assert.NotEqual(before, after);

		dragon.GetComponent<DragonController>().stripe = 1;
		Host.Wait(0.1f);
		// Stripe 1 snaps the dragon to local x 4, where stripe 0 left it at 0.
		Assert.Equal(4f, dragon.localPosition.x, 3);

		Assert.False(dragon.GetComponent<ConstantMotion>().enabled);
		Host.Wait(5);
		Assert.False(dragon.GetComponent<ConstantMotion>().enabled);
		// At 5.2 s the dragon still waits at z 100 with motion off. At 6.7 s it has started moving
		// toward the person.
		Assert.Equal(100f, dragon.position.z, 3);
		Host.Wait(1.5f);
		Assert.True(dragon.GetComponent<ConstantMotion>().enabled);
		Assert.True(dragon.position.z < 99f);
		Host.Wait(2);
		// Two seconds later the dragon has been reparented under Road1.
		Assert.Equal("Road1", dragon.parent.name);

		// An across dragon keeps its x.
		dragon.GetComponent<Obstacle>().Type = Obstacle.ObstacleType.DragonRight;
		// DragonRight is an across type, so x 2.5 is not snapped to a stripe.
		dragon.localPosition = new Vector3(2.5f, dragon.localPosition.y, dragon.localPosition.z);
		Host.Wait(0.1f);
		Assert.Equal(2.5f, dragon.localPosition.x, 3);
	}

	[Fact]
	public void PublicCallsOfTheRunsObjects()
	{
		StartRun();
		Transform plane = Dragon.FindChild("ModelHolder").FindChild("BurntPlane");
		// SetRoadHeight places BurntPlane at that local height.
		Dragon.GetComponent<DragonsFireController>().SetRoadHeight(0.7f);
		Assert.Equal(new Vector3(0, 0.7f, 0), plane.localPosition);

		Renderer body = Model(Person, 0).GetComponent<Renderer>();
		Renderer object22 = Model(Person, 1).GetComponent<Renderer>();
		BlinkingRenderer blinking = PersonController.Instance.GetComponent<BlinkingRenderer>();
		// Blinking switches both of the person's renderers off at 0.2 s and back on at 0.35 s.
		// Turning blinking off leaves them on.
		blinking.Blinking = true;
		Host.Wait(0.2f);
		Assert.False(body.enabled || object22.enabled);
		Host.Wait(0.15f);
		Assert.True(body.enabled && object22.enabled);
		Host.Wait(0.15f);
		blinking.Blinking = false;
		Assert.True(body.enabled && object22.enabled);

		Character character = PersonController.Instance.GetComponent<Character>();
		// With 0.5, the renderers switch every half second: off at 0.1, on at 0.6 and off at 1.1.
		// SetColor(white) then stops the blinking with them on.
		character.SetBlinking(Color.yellow, Color.white, 0.5f);
		Host.Wait(0.1f);
		Assert.False(body.enabled || object22.enabled);
		Host.Wait(0.5f);
		Assert.True(body.enabled && object22.enabled);
		Host.Wait(0.5f);
		Assert.False(body.enabled || object22.enabled);
		character.SetColor(Color.white);
		Host.Wait(0.5f);
		Assert.True(body.enabled && object22.enabled);

		Transform billboard = Road(1).FindChild("Billboard");
		Vector3 camera = GameController.ActiveCamera.transform.position;
		// The billboard faces the camera: stepping forward from it by its distance to the camera
		// lands on the camera.
		Assert.Equal(0f, Vector3.Distance(billboard.position + billboard.forward * Vector3.Distance(billboard.position, camera), camera), 3);

		Transform road = Road(0), grass = road.FindChild("Grass");
		// Moving road 0 by (10, 0, 5) gives the grass a texture offset of (1, 0.5), a tenth of
		// each move. The grass rotation is also set back to world forward.
		road.position += new Vector3(10, 0, 5);
		grass.rotation = billboard.rotation;
		Host.Wait(0.1f);
		Vector2 offset = grass.GetComponent<Renderer>().material.mainTextureOffset;
		Assert.Equal(0f, (offset - new Vector2(1f, 0.5f)).magnitude, 4);
		Assert.Equal(0f, Vector3.Distance(grass.forward, Vector3.forward), 4);

		Assert.True(Floor.IsFloor(road.gameObject));
		Assert.False(Floor.IsFloor(PersonController.Instance.gameObject));

		Assert.False(Stats.IsGameUpgradedToProVersion);
		// The pro flag reads straight from BillingManager.IsPurchased.
		BillingManager.IsPurchased = true;
		Assert.True(Stats.IsGameUpgradedToProVersion);
	}
}
