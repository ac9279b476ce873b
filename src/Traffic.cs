/*
 * Runs a traffic car's local behavior. Every frame a 5-unit ray from raycastPoint decides whether
 * the car moves, and it switches the AI child object on or off to match. A moving car spins its
 * wheel transforms, and a player in front of it starts a delayed horn. FindLight fetches the light
 * object by tag every second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Traffic : MonoBehaviour {
    Rigidbody rigidbody;
    float force;
    public Transform AI;



	public float damping = 6.0f;

    public Transform raycastPoint;

	private bool isCarMoving = true;

	public Transform[] WheelArrays;
	public float WheelSpeed;

	public AudioClip crash , horn;
	public GameObject TrafficLight;
	
    private AudioSource audSource;
    private Coroutine hornRoutine;




	void Start () {

		InvokeRepeating("FindLight", 0.0f, 1.0f);

        AI.GetComponent<RAIN.Core.AIRig>().AI.Body = this.gameObject;

		audSource = GetComponent<AudioSource>();

	}
	
	void Update () {

		lookForObstacles();

		if (isCarMoving) {

			wheelRot();
		
		}
	
	}

	void FindLight() {

		this.TrafficLight = GameObject.FindGameObjectWithTag("crack");

	}


	void lookForObstacles() {
        RaycastHit hit;
        if (raycastPoint != null)
        {

            // does the ray intersect any objects
            if (Physics.Raycast(raycastPoint.transform.position, raycastPoint.transform.right * -1, out hit, 5))
            {

                // A player, a traffic light, other traffic or passengers in the ray stop the car,
                // and any other hit lets it drive.
                if (hit.collider.gameObject.tag == "Player" || hit.collider.gameObject.tag == "TrafficLight" || hit.collider.gameObject.tag == "traffic" || hit.collider.gameObject.tag == "Passengers")
                {


                    // A light hit lets the car go only when Light is set on the object found by
                    // FindLight, which need not be the object that was hit.
                    if (hit.collider.gameObject.tag == "TrafficLight" && TrafficLight.GetComponent<TrafficLight>().Light)
                    {
                        isCarMoving = true;
                        AI.gameObject.SetActive(true);

                    }
                    else
                    {
                        AI.gameObject.SetActive(false);
                        isCarMoving = false;
                    }




                }
                else
                {

                    isCarMoving = true;
                    AI.gameObject.SetActive(true);
                }





                // is the hit from the player
                if (hit.collider.gameObject.tag == "Player")
                {

                    // Starts the horn only if none is pending, so staying in front of the player
                    // keeps one timer instead of stacking them.
                    if (hornRoutine == null)
                        hornRoutine = StartCoroutine(Horn());

                }
                else
                    StopHorn();

            }
            else
            {
                isCarMoving = true;
                AI.gameObject.SetActive(true);

                StopHorn();
            }

            // draw a ray in the editor
            Debug.DrawRay(raycastPoint.transform.position, raycastPoint.transform.right * -1 * 5);
        }
	}


    void wheelRot(){ //Rotate the Traffic Wheels

        // Sets an absolute angle from elapsed fixed time: WheelSpeed 90 at 2 s gives 180°.
        // WheelArrays needs at least four entries.
        WheelArrays[0].localEulerAngles = new Vector3(Time.fixedTime * WheelSpeed, 0, 0);
        WheelArrays[1].localEulerAngles = new Vector3(Time.fixedTime * WheelSpeed, 0, 0);

        WheelArrays[2].localEulerAngles = new Vector3(Time.fixedTime * WheelSpeed, 0, 0);
        WheelArrays[3].localEulerAngles = new Vector3(Time.fixedTime * WheelSpeed, 0, 0);
    }


    void StopHorn(){
        if (hornRoutine != null)
        {
            StopCoroutine(hornRoutine);
            hornRoutine = null;
        }
    }


	IEnumerator Horn(){ //Plays horn sound to alert player for traffic


		// The horn sounds only if no StopHorn call cancels the wait first, meaning the player
		// stays in the ray for 3 seconds.
		yield return new WaitForSeconds (3);

		audSource.PlayOneShot (horn,1.0f);

		// Clearing the handle lets the next player hit start a new horn.
		hornRoutine = null;
	}
	



}
