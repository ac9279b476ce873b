using UnityEngine;

public class EnableOrbit : MonoBehaviour {

	public bl_CameraOrbit moi; //camera component that must be off during the roll
	public bool backToPos; //should the camera return back to  the previous position
	public float h;
	public float v;
	public float distance;


	// Use this for initialization
	void Start () {
		
	}

	// Update is called once per frame
	void Update () {
        
		// While set, the stored orbit values are forced back every frame and override manual
		// camera input until active() clears the flag.
		if (backToPos) //handles the return of the camera to its position
		{
			moi.horizontal = h;
			moi.vertical = v;
			moi.Distance = distance;
		}

	}

	public void active(){
		//orbit is enabled . camera is controlled manually
		backToPos = false;
	}

	public void deactive(){
		//player is getting rolled . camera should be on its original position
		backToPos = true;
	}


}
