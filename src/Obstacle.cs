using UnityEngine;

/// <summary>
/// Smashes the person it touches. Right and left dragons cross the road; a Dragon runs along its
/// stripe.
/// </summary>
public class Obstacle : MonoBehaviour
{
	public enum ObstacleType { Dragon, DragonRight, DragonLeft }

	public ObstacleType Type;
}
