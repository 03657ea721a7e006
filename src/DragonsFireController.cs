using UnityEngine;

public class DragonsFireController : MonoBehaviour {
    private Transform Plane
    {
        get
        {
            return transform.FindChild("ModelHolder").FindChild("BurntPlane");
        }
    }

    /// <summary>
    /// Only the burnt plane's local height changes, and x and z are kept. The plane is looked up
    /// again on every access.
    /// </summary>
    public void SetRoadHeight(float height)
    {
        Plane.localPosition = new Vector3(Plane.localPosition.x, height, Plane.localPosition.z);
    }

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
