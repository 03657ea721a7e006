/*
 * Flashes a character by toggling the model's renderer, and the renderer of an optional child
 * part, once every blinking period; SetColor stops the flashing and shows both again. Start finds
 * the model under fixed child names. Until that lookup succeeds, Update and both public methods do
 * nothing. Blinking state is shared between SetBlinking, which starts it, Update, which advances
 * it, and SetColor, which ends it.
 */
using UnityEngine;

public class Character : MonoBehaviour {
	Transform characterModel;
	
	bool blinking;
	float nextBlinkSwitchTime;
	float blinkingPeriod;
	int blinkingPhase;
	
	public Renderer CharacterRenderer{
		get{
			return characterModel.renderer;
		}
	}

	// Use this for initialization
	void Start () {
		characterModel = transform.FindChild("ModelHolder").FindChild("dragon_characters_animation");
	}
	
	// Update is called once per frame
	void Update () {
		if (characterModel == null)
			return;
		
		if (blinking && Time.time >= nextBlinkSwitchTime) {
			++blinkingPhase;
			
			// Adding to the previous deadline instead of to Time.time keeps the interval steady
			// when frame timing varies.
			nextBlinkSwitchTime += blinkingPeriod;

			// The child part flips its own state instead of copying the model's, so the two stay
			// in step only while they started out equal.
			CharacterRenderer.enabled = !CharacterRenderer.enabled;
			if (this.transform.FindChild("ModelHolder") != null && this.transform.FindChild("ModelHolder").FindChild("dragon_characters_animation") != null && this.transform.FindChild("ModelHolder").FindChild("dragon_characters_animation").FindChild("Object22") != null)
				this.transform.FindChild("ModelHolder").FindChild("dragon_characters_animation").FindChild("Object22").renderer.enabled = !this.transform.FindChild("ModelHolder").FindChild("dragon_characters_animation").FindChild("Object22").renderer.enabled;
		}
	}

	public void SetBlinking(Color color1, Color color2, float period){
		if (characterModel == null)
			return;

		if (!blinking) {
			blinking = true;
			nextBlinkSwitchTime = Time.time + blinkingPeriod;
			blinkingPhase = 0;
		}
		
		// If blinking is already running, a new call only changes the interval, and the switch
		// time that is already scheduled stays as it is.
		blinkingPeriod = period;
	}
	
	public void SetColor(Color color){
		if (characterModel == null)
			return;
		
		blinking = false;
		CharacterRenderer.enabled = true;
		
		if (this.transform.FindChild("ModelHolder") != null && this.transform.FindChild("ModelHolder").FindChild("dragon_characters_animation") != null && this.transform.FindChild("ModelHolder").FindChild("dragon_characters_animation").FindChild("Object22") != null)
			this.transform.FindChild("ModelHolder").FindChild("dragon_characters_animation").FindChild("Object22").renderer.enabled = true;
	}
}
