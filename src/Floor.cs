using UnityEngine;

public class Floor : MonoBehaviour {
	/// <summary>
	/// A GameObject counts as floor exactly when it carries a Floor component.
	/// </summary>
	public static bool IsFloor(GameObject gObj){
		return (gObj.GetComponent<Floor>() != null);
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
