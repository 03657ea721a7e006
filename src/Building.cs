using UnityEngine;

public class Building : MonoBehaviour {
	/// <summary>
	/// This component only carries placement data and has no behaviour of its own.
	/// </summary>
	public enum BuildingType{Roadside, Mountain, Risefield, Other};

	public BuildingType buildingType;

	public float distance;
	public bool noLeft;
	public float length;
	public bool rotateLeft = true;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
