using UnityEngine;

/// <summary>
/// Moves its object at a constant world velocity while enabled.
/// </summary>
public class ConstantMotion : MonoBehaviour
{
	public Vector3 velocity;

	void Update()
	{
		transform.position += velocity * Time.deltaTime;
	}
}
