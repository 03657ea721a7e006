/*
 * Scrolls the grass texture in step with how far this object has moved across the ground since
 * Start, scaled by offsetCoefficient, and restores the grass's starting world rotation every
 * frame.
 */
using UnityEngine;

public class GrassTerrainController : MonoBehaviour {
	public Transform grass;
	public float offsetCoefficient;

	Vector3 startingPosition;
	Quaternion grassStartingRotation;

	// Use this for initialization
	void Start () {
		startingPosition = transform.position;
		grassStartingRotation = grass.rotation;
	}
	
	// Update is called once per frame
	void Update () {
		grass.renderer.material.mainTextureOffset = offsetCoefficient *
				new Vector2(transform.position.x - startingPosition.x, transform.position.z - startingPosition.z);
		grass.rotation = grassStartingRotation;
	}
}
