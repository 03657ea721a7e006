using UnityEngine;
using System.Collections.Generic;

public class ItemsProperties : MonoBehaviour {
	public static ItemsProperties Instance{ get; private set; }

	public List<Obstacle> obstacles;

	// Use this for initialization
	void Awake(){
        // Set in Awake so other scripts can read Instance from Start. The last instance to wake
        // wins.
        Instance = this;
	}
	
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

	}
}
