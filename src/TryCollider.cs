/*
 * Adjusts the score when the player's car enters this trigger, depending on whether the controller
 * reports the belt on, shows the change on a popup, then removes itself and tells the checkpoints
 * object to advance. Start falls back to shared instances and looks for the car one second later;
 * Update re-enables the collider once the car is found.
 */
using UnityEngine;
using UnityEngine.UI;

public class TryCollider : MonoBehaviour
{
    public GameObject Score;
    public Checkpoints checkpoints;
    public Transform car;
    public GameControllerScript Controller;
    public float T;
    void Start()
    {
        if (Controller == null)
        {
            Controller = GameControllerScript.instance;
        }
        if (checkpoints == null)
        {
            checkpoints = Checkpoints.CheckPointScript;
        }
        // Until this delayed call runs, car stays null; if no object has the Player tag, the
        // lookup fails.
        Invoke("findCar", 1);
    }

    void findCar()
    {
        car = GameObject.FindGameObjectWithTag("Player").transform;
    }
    // Update is called once per frame
    void Update()
    {
        if (car != null)
        {
            gameObject.SetActive(true);
            // Needs a BoxCollider on this object, or this line throws every frame.
            gameObject.GetComponent<BoxCollider>().enabled = true;
        }

    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            if (Controller.isBeltOn)
            {
                // A belted entry adds 50 and an unbelted one subtracts 25, so 100 becomes 150 or
                // 75.
                Controller.TotalPoints = Controller.TotalPoints + 50;
                Debug.Log("Checkpoint Score +25 = " + Controller.TotalPoints);
                Score.transform.GetChild(0).gameObject.GetComponent<Text>().text = "+50";
                Score.transform.GetChild(0).gameObject.GetComponent<Text>().color = Color.green;
                Score.SetActive(true);
            }
            else
            {
                Score.transform.GetChild(0).gameObject.GetComponent<Text>().text = "-25";
                Score.transform.GetChild(0).gameObject.GetComponent<Text>().color = Color.red;
                Score.SetActive(true);
                Controller.TotalPoints = Controller.TotalPoints - 25;
                Debug.Log("Checkpoint Score -25 = " + Controller.TotalPoints);
            }

            // Destroy is deferred to the end of the frame, so changeTarget still runs.
            Destroy(gameObject);
            checkpoints.changeTarget();
        }
    }
}
