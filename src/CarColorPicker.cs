/*
 * Keeps the material of the car chosen by mainMenuScript.vehicleCounter in step with a color
 * picker. setCurrentCarColor loads that material's color into the picker and its R, G, B labels.
 * Update then writes the picker's color back to the material every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using uCPf;

public class CarColorPicker : MonoBehaviour {

	public Material[] CarMats;
	public int carMatIndex;
	public ColorPicker PresetColorPicker;	
	public MainMenuScript mainMenuScript;
	public bool active = false;
	public Text R,G,B;
	public Color[] defaultColors;

	// Use this for initialization
	void Start () {
		setCurrentCarColor ();



	}
	
	// Update is called once per frame
	void Update () {
		
		// Because this runs every frame, any picker change shows on the car at once, including one
		// made by Default.
		CarMats  [mainMenuScript.vehicleCounter].color = PresetColorPicker.hsv;
		
	}


	public void setCurrentCarColor(){





		Debug.Log (mainMenuScript.vehicleCounter);

		R.text = CarMats [mainMenuScript.vehicleCounter].color.r.ToString();
		G.text = CarMats [mainMenuScript.vehicleCounter].color.g.ToString();
		B.text = CarMats [mainMenuScript.vehicleCounter].color.b.ToString();

		PresetColorPicker.hsv = CarMats[mainMenuScript.vehicleCounter].color;
		PresetColorPicker.UpdateUI();
	}


	public void Default(){
		PresetColorPicker.hsv = defaultColors [mainMenuScript.vehicleCounter];
		PresetColorPicker.UpdateUI();
	}
}
