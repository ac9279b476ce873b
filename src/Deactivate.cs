/*
 * When an object tagged Player enters this trigger, it raises the shared CubeCount checkpoint
 * counter, plays the sound and destroys this object shortly after.
 */
using UnityEngine;
using UnityEngine.UI;

public class Deactivate : MonoBehaviour {

    public CubeCount count;

    public AudioSource sound;

	// Use this for initialization
	void Start () {
        if (count == null)
        {
            // Uses the first CubeCount found in the scene when none is assigned in the Inspector.
            count = FindObjectOfType<CubeCount>();
        }
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnTriggerEnter(Collider c)
    {
        

        if (c.gameObject.tag == "Player")
        {

            count.checkpointCount++;

            sound.Play();
            //Score
            Invoke("Score", 0.5f);
            //Deactivates
            Destroy(gameObject, 0.2f);
            
        }

       
    }

}
