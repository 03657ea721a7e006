/*
 * Turns every Renderer on this object and its descendants on and off once per half period while
 * Blinking is true, and makes them visible again when Blinking is switched off.
 */
using UnityEngine;

public class BlinkingRenderer : MonoBehaviour {
	public float period;

	bool blinking;
	float nextChangeVisibility;
	bool visible;

	public bool Blinking{
		set{
			if (blinking != value) {
				blinking = value;
				
				if (blinking) {
					// The first switch comes half a period later and hides the renderers; with
					// period 1 and Time.time 10, that happens at 10.5.
					nextChangeVisibility = Time.time + period / 2;
					visible = true;
				} else {
					visible = true;
					SetVisibilityRecursive (this.transform, visible);
				}
			}
		}
		get{
			return blinking;
		}
	}
	
	// Use this for initialization
	void Start () {
	}
	
	void Update(){
		if (!blinking)
			return;
		
		if (Time.time >= nextChangeVisibility) {
			visible = !visible;
			SetVisibilityRecursive (this.transform, visible);

			// Counting from the previous deadline instead of from Time.time keeps the rhythm
			// steady when a frame arrives late.
			nextChangeVisibility += period / 2;
		}
	}

	//static
	static void SetVisibilityRecursive(Transform target, bool vis){
		Renderer rend = target.GetComponent<Renderer> ();
		if (rend != null) {
			rend.enabled = vis;
		}
		
		foreach (Transform child in target) {
			SetVisibilityRecursive (child, vis);
		}
	}
}
