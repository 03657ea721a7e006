/*
 * While the player is a rooster and not smashed, every LateUpdate moves the camera up and forward
 * by one unit and sways it sideways along a slow sine.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {

	// Use this for initialization
	void Start () {
   
	}

	
    void LateUpdate()
    {
        if (PersonController.Instance.IsRooster && !PersonController.Instance.smashed)        
            transform.localPosition = new Vector3(transform.localPosition.x + Mathf.Sin(Time.time / 5) * 4, transform.localPosition.y + 1, transform.localPosition.z + 1);
    }
}
