/// <summary>
/// The run's mode: saved as "GameMode" by the locations menu, read by GameController.IsSurvival.
/// </summary>
public enum GameMode
{
	TimeTrial = 0,
	Survival = 1
}
