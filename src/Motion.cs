using UnityEngine;

/// <summary>
/// Animates a value from one vector to another over a duration after a delay, eased by its
/// function. A Position motion moves its object; an Abstract one only gives Value.
/// </summary>
public class Motion : MonoBehaviour
{
	public enum MotionType { Abstract, Position }
	public enum BehaviourType { FromTo }
	public enum FunctionType { Linear, SquareRoot }

	public event System.Action OnMotionEnd;

	public Vector3 Value { get; private set; }
	public bool IsEnded { get; private set; }

	MotionType motionType;
	FunctionType functionType;
	float startTime;
	float duration;
	Vector3 from;
	Vector3 to;
	bool local;
	bool destroyOnEnd;

	public static Motion AddMotion(GameObject target, MotionType motionType, BehaviourType behaviourType, FunctionType functionType,
	                               float duration, float delay, Vector3 from, Vector3 to, bool local, bool destroyOnEnd)
	{
		Motion motion = target.AddComponent<Motion>();
		motion.motionType = motionType;
		motion.functionType = functionType;
		motion.startTime = Time.time + delay;
		motion.duration = duration;
		motion.from = from;
		motion.to = to;
		motion.local = local;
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
		Value = Vector3.Lerp(from, to, functionType == FunctionType.SquareRoot ? Mathf.Sqrt(t) : t);

		if (motionType == MotionType.Position)
		{
			if (local)
				transform.localPosition = Value;
			else
				transform.position = Value;
		}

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
