using System.Collections.Generic;

/// <summary>
/// Motions run together: OnMotionsEnd is raised once all of them have ended.
/// </summary>
public class MotionsCollection
{
	public event System.Action OnMotionsEnd;

	readonly List<Motion> motions = new List<Motion>();

	public void AddMotion(Motion motion)
	{
		motions.Add(motion);
		motion.OnMotionEnd += OnMotionEnd;
	}

	void OnMotionEnd()
	{
		if (motions.TrueForAll(motion => motion.IsEnded) && OnMotionsEnd != null)
			OnMotionsEnd();
	}
}
