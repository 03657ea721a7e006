/// <summary>
/// What the engine's scene files would hold: level 0 is the menu, level 1 the run.
/// </summary>
public static class Levels
{
	public static void Build(int level)
	{
		if (level == 0)
			Level0.Build();
		else
			Level1.Build();
	}
}
