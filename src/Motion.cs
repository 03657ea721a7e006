using UnityEngine;

/// <summary>
/// Animates a value from one vector to another over a duration after a delay, eased by its
/// function. An Abstract motion moves no object: it only gives Value.
/// </summary>
public class Motion : MonoBehaviour
{
	public enum MotionType { Abstract }
	public enum BehaviourType { FromTo }
	public enum FunctionType { SquareRoot }

	public event System.Action OnMotionEnd;

	public Vector3 Value { get; private set; }
	public bool IsEnded { get; private set; }

	float startTime;
	float duration;
	Vector3 from;
	Vector3 to;
	bool destroyOnEnd;

	public static Motion AddMotion(GameObject target, MotionType motionType, BehaviourType behaviourType, FunctionType functionType,
	                               float duration, float delay, Vector3 from, Vector3 to, bool local, bool destroyOnEnd)
	{
		Motion motion = target.AddComponent<Motion>();
		motion.startTime = Time.time + delay;
		motion.duration = duration;
		motion.from = from;
		motion.to = to;
		motion.destroyOnEnd = destroyOnEnd;
		motion.Value = from;
		return motion;
	}

	void Update()
	{
		if (IsEnded || Time.time < startTime)
			return;

		float t = duration > 0f ? Mathf.Clamp01((Time.time - startTime) / duration) : 1f;
		// The square root starts fast and slows down towards the end.
		Value = Vector3.Lerp(from, to, Mathf.Sqrt(t));

		if (t >= 1f)
		{
			IsEnded = true;
			if (OnMotionEnd != null)
				OnMotionEnd();
			if (destroyOnEnd)
				Destroy(this);
		}
	}
}
