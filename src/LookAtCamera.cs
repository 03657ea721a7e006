using UnityEngine;

public class LookAtCamera : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Re-aimed every frame so it keeps facing whichever camera is currently active.
		transform.LookAt(GameController.ActiveCamera.transform);
	}
}
