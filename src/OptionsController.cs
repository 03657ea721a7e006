/*
 * Options screen: it reads the tutorial and camera flags from PlayerPrefs and the two volumes from
 * AudioController at start. Each OnGUI pass lets the player edit local copies of these values.
 * Everything is written back only when Back is pressed, which also returns to the main menu.
 */
using UnityEngine;

public class OptionsController : MonoBehaviour
{
	public GUISkin menuSkin;
	public GUISkin optionsMenuSkin;
    public Vector2 optionsPos;
    public Vector2 optionsPadding;
	
	// =======================================
	// Options
	// =======================================
	public float sliderThumbSize;
    
    public Rect backButtonRect;

    private float audioVolume;
    private float musicVolume;
    private bool tutorial;
	private bool firstPersonCamera;

	private Color ygFontColor = new Color(30, 255, 0, 255);

    private void Start()
	{
		// Tutorial defaults to on and the camera flag to off when no value is stored.
		tutorial = PlayerPrefs.GetInt("Tutorial", 1) == 1;
		firstPersonCamera = PlayerPrefs.GetInt("Camera", 0) == 1;

		// Volumes are loaded first so the copies below start from the saved values.
		AudioController.LoadVolumes();
		
		audioVolume = AudioController.SoundVolume;
        musicVolume = AudioController.MusicVolume;
    }

    private void OnGUI()
    {
        GUI.skin = optionsMenuSkin;

        if (AudioController.ButtonSound(Tools.ScaledRect(
            backButtonRect.x,
            backButtonRect.y,
            backButtonRect.width,
            backButtonRect.height,
            false, 
            false),
            "Back", 
            optionsMenuSkin.customStyles[0]))
        {
            // All settings are saved together here; slider and toggle changes made before this
            // live only in the fields.
            PlayerPrefs.SetInt("Tutorial", tutorial ? 1 : 0);
            PlayerPrefs.SetInt("Camera", firstPersonCamera ? 1 : 0);
            PlayerPrefs.Save();

            AudioController.SoundVolume = audioVolume;
            AudioController.MusicVolume = musicVolume;
            
            AudioController.SaveVolumes();
			SelectModeSceneController.Instance.SetUiType(SelectModeSceneController.UIType.MainMenu);
        }

        DisplayContent();
    }

    private void DisplayContent()
    {
        GUI.skin = optionsMenuSkin;

        GUIStyle styleLabel = new GUIStyle();
        styleLabel.font = GUI.skin.font;
        styleLabel.fontSize = (int)Tools.ScaleScalar(24);
		styleLabel.alignment = TextAnchor.UpperRight;
		styleLabel.normal.textColor = GUI.skin.label.normal.textColor;
		styleLabel.fontStyle = FontStyle.Normal;

        GUIStyle styleValue = new GUIStyle();
        styleValue.font = GUI.skin.font;
        styleValue.alignment = TextAnchor.UpperLeft;
        styleValue.normal.textColor = new Color(1, 1, 1);

        // These writes change optionsMenuSkin itself on every pass. The thumb is scaled with the
        // screen and is two units wider than tall. The track gets top padding of 20% of the thumb
        // size, rounded up, so a size of 30 gives ScaleScalar(6) rounded up.
        GUI.skin.horizontalSliderThumb.fixedWidth = Tools.ScaleScalar(sliderThumbSize + 2f);
        GUI.skin.horizontalSliderThumb.fixedHeight = Tools.ScaleScalar(sliderThumbSize);
        GUI.skin.horizontalSlider.padding = new RectOffset(0, 0, Mathf.CeilToInt(Tools.ScaleScalar(sliderThumbSize * 0.2f)), 0);

        // Rows: the music slider sits at optionsPos.y and the sound slider one optionsPadding.y
        // lower. The Tutorial and Camera headings come 30 further down, and the two toggle buttons
        // another optionsPadding.y below, drawn 15 above that line.
        float offsetY = 0;

        // Music Volume
		GUI.Label(Tools.ScaledRect(
	        optionsPos.x - optionsPadding.x,
	        (optionsPos.y ) + offsetY + 4,
	        200,
	        50),
	        "Music".ToUpper(), styleLabel);

		// Both sliders run from 0 to 1 and write straight into the local copies.
		musicVolume = GUI.HorizontalSlider(Tools.ScaledRect(
			optionsPos.x + optionsPadding.x,
	        optionsPos.y,
	        135,
	        25),
        musicVolume, 0f, 1f
        );

        offsetY += optionsPadding.y;

        GUI.Label(Tools.ScaledRect(
	        optionsPos.x - optionsPadding.x,
	        (optionsPos.y ) + offsetY + 4,
	        200,
	        50), "Sound".ToUpper(), styleLabel);

        audioVolume = GUI.HorizontalSlider(Tools.ScaledRect(
	        optionsPos.x + optionsPadding.x,
	        optionsPos.y + offsetY,
	        135,
	        25),
	        audioVolume, 0f, 1f
        );

        offsetY += optionsPadding.y;

        // Tutorial
        offsetY += 30;

		GUI.Label(Tools.ScaledRect(
	        optionsPos.x - optionsPadding.x + 40,
	        optionsPos.y + offsetY,
	        200,
	        50), "Tutorial".ToUpper(), styleLabel);

		GUI.Label(Tools.ScaledRect(
	        optionsPos.x + optionsPadding.x - 20,
	        optionsPos.y + offsetY,
	        200,
	        50), "Camera".ToUpper(), styleLabel);

        offsetY += optionsPadding.y;

		// Each toggle uses a different custom style per state (1 or 2 for tutorial, 4 or 6 for
		// camera), and a click flips the flag.
		if(AudioController.ButtonSound(Tools.ScaledRect(
	            optionsPos.x - 5,
	            (optionsPos.y) + offsetY - 15,
	            60,
	            40),
	            string.Empty,
	            tutorial? GUI.skin.customStyles[1] : GUI.skin.customStyles[2]
	            ))
	        {
	            tutorial = !tutorial;
	        }

		if(AudioController.ButtonSound(Tools.ScaledRect(
            optionsPos.x + optionsPadding.x + 40,
            (optionsPos.y) + offsetY - 15,
            60,
            40),
			string.Empty,
			firstPersonCamera ? GUI.skin.customStyles[4] : GUI.skin.customStyles[6]
			))
		{
			firstPersonCamera = !firstPersonCamera;
		}
    }
}
