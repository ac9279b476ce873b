/*
 * Scores a vehicle's driving offences and rewards in a Unity scene by reacting to collisions and
 * trigger volumes, identified by tag. Half a second after Start, FindGCS takes the shared
 * GameControllerScript instance, looks up the Score, Message and Warning UI objects, hides them
 * and only then arms collision handling. Most scored events write a signed value into the Score
 * object's first child Text and adjust TotalPoints on the controller. A shared delay flag, cleared
 * by delayoff after 0.5 or 0.7 seconds, stops one contact from scoring repeatedly.
 */
using UnityEngine;
using UnityEngine.UI;

public class hitDetect : MonoBehaviour 
{
    public GameControllerScript GamecontrollerScript;
    /// <summary>
    /// Stays false until FindGCS has filled the controller and UI references, so OnCollisionEnter
    /// ignores contacts before then.
    /// </summary>
    private bool offTrigger = false;
    /// <summary>
    /// Once counter exceeds this, crashes call rewindcanvas instead of deducting points; with 2,
    /// three crashes are penalised (counter reaches 3) and the fourth rewinds.
    /// </summary>
    public int rewindValue;
    public int counter;
    private int Timer;
    public GameObject Score, Message;
    private GameObject Warning;
    /// <summary>
    /// Cooldown flag shared by every scoring branch; set on scoring and cleared by a delayed
    /// delayoff call.
    /// </summary>
    bool delay;
    public GameObject TrafficLight;
    /// <summary>
    /// Set on entering a footpath trigger and compared with ExitTime on leaving it.
    /// </summary>
    private float EnterTime;
    private float ExitTime;

    void Start () 
    {
        // FindGCS runs 0.5 seconds later, so the controller reference and UI objects are unset
        // until then.
        Invoke("FindGCS", 0.5f);
        TrafficLight=GameObject.FindGameObjectWithTag ("crack");


    }
    void FindGCS()
    {
        GamecontrollerScript = GameControllerScript.instance;
        TrafficLight=GameObject.FindGameObjectWithTag ("crack");
        Score=GameObject.FindGameObjectWithTag ("Score");
        // FindGameObjectWithTag finds only active objects, so each UI object is found while still
        // active and then hidden, keeping the reference usable for later SetActive(true).
        Score.SetActive (false);
        Message=GameObject.FindGameObjectWithTag ("Message");
        if (Message != null) 
        {
            Message.SetActive (false);
        }
        offTrigger = true;
        Warning=GameObject.FindGameObjectWithTag ("Warning");
        if (Warning != null)
        {
            Warning.SetActive (false);
        }
    }

    void OnCollisionEnter(Collision other)
    {
        if(offTrigger)
        {
            // Hitting a passenger ends the game at once, ignoring the crash counter and the
            // cooldown.
            if (other.transform.tag == "Passengers")
            {
                GamecontrollerScript.gameOver();
                return;
            }
            if (other.transform.tag == "box")
            {
                Debug.Log("Tag= "+other.transform.tag);
                return;
            }
            // Crashes on this level cost nothing.
            if (Application.loadedLevelName == "Level 20")
                return;
            if (counter > rewindValue)
            {
                GamecontrollerScript.rewindcanvas();
            }
            else if (!delay)
            {
                Score.transform.GetChild (0).gameObject.GetComponent <Text>().text = "-" + GamecontrollerScript.CrashScore.ToString();
                Score.transform.GetChild (0).gameObject.GetComponent <Text>().color = Color.red;
                Score.SetActive (true);
                GamecontrollerScript.TotalPoints -= GamecontrollerScript.CrashScore;
                GamecontrollerScript.GetComponent<AudioSource> ().Play ();
                counter++;
                delay = true;
                Invoke ("delayoff", 0.7f);
            }
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.transform.tag == "footpath") {

            ExitTime = Time.time;
            if (Warning != null) {

                Warning.SetActive (false);

            }
            Debug.Log ("Exit time= " + ExitTime);
            Debug.Log ("Enter Time - Exit time = " + (EnterTime - ExitTime));
            // Abs makes the order of subtraction irrelevant; entering at 10.0 and leaving at 15.2
            // gives 5.2, above 4, so FootpathScore is deducted. This branch does not check or set
            // delay.
            if (Mathf.Abs (EnterTime - ExitTime) > 4f) {
                Score.transform.GetChild(0).gameObject.GetComponent <Text>().text = "-" + GamecontrollerScript.FootpathScore.ToString();
                Score.transform.GetChild(0).gameObject.GetComponent <Text>().color = Color.red;
                Score.SetActive(true);
                Debug.Log ("Timer value Greater");
                GamecontrollerScript.TotalPoints -= GamecontrollerScript.FootpathScore;
                GamecontrollerScript.GetComponent<AudioSource> ().Play ();

            }
        }
    }

        void OnTriggerEnter(Collider c)
    {
        
        if(c.gameObject.tag=="TrafficLight")
        {
            // Reads the light object tagged "crack" found at startup, not the collider touched.
            // Light false is scored as a red light crossing; true awards the same StreetLightScore
            // as a bonus.
            if(!TrafficLight.GetComponent<TrafficLight>().Light)
            {
                if(!delay)
                {
                    Score.transform.GetChild (0).gameObject.GetComponent <Text>().text = "-" + GamecontrollerScript.StreetLightScore.ToString();
                    Score.transform.GetChild (0).gameObject.GetComponent <Text>().color = Color.red;
                    Score.SetActive (true);
                    GamecontrollerScript.TotalPoints -= GamecontrollerScript.StreetLightScore;
                    GamecontrollerScript.GetComponent<AudioSource> ().Play ();
                    if (Message != null) 
                    {
                        Message.SetActive (true);
                        Message.transform.GetChild (0).gameObject.GetComponent <Text> ().text = "Red Light Crossing";
                        Invoke ("DisableMessage", 2f);
                    }
                    delay = true;
                    // Shorter 0.5 second cooldown than the other branches.
                    Invoke ("delayoff", 0.5f);

                }
            }
            else
            {
                if (!delay) {

                    Score.transform.GetChild(0).gameObject.GetComponent <Text>().text = "+" + GamecontrollerScript.StreetLightScore.ToString();
                    Score.transform.GetChild(0).gameObject.GetComponent <Text>().color = Color.green;
                    Score.SetActive(true);
                    GamecontrollerScript.TotalPoints += GamecontrollerScript.StreetLightScore;
                    delay = true;
                    Invoke ("delayoff", 0.7f);
                }
            }
        }

        // Only records the time and shows the warning; the penalty is decided on exit.
        if (c.transform.tag == "footpath") {
            EnterTime = Time.time;
            if (Warning != null) {

                Warning.SetActive (true);
            }
            Debug.Log ("Enter time= " + EnterTime);
        }

        if (c.transform.tag == "bonus") {
        if (!delay) {
                Destroy (c.gameObject);
                // GetInt yields 0 when the key is missing, so the first bonus stores 1000.
                PlayerPrefs.SetInt ("Cash", PlayerPrefs.GetInt ("Cash") + 1000);
                delay = true;
                Invoke ("delayoff", 0.7f);

            }
        }
        if(c.gameObject.tag =="Crates")
        {
            if (!delay) {
                GamecontrollerScript.GetComponent<AudioSource> ().Play ();
                // Message, score and deduction all sit inside this check, so with no Message
                // object a crate costs nothing but the sound.
                if (Message != null) {
                    Message.SetActive (true);
                    // On Level 2 only the message is shown; elsewhere a fixed 50 points are
                    // deducted.
                    if (Application.loadedLevelName == "Level 2")
                        Message.transform.GetChild (0).gameObject.GetComponent <Text> ().text = "Solid Line Crossing";
                    else {
                        Message.transform.GetChild (0).gameObject.GetComponent <Text> ().text = "Stay in your Lane ";
                        Score.transform.GetChild(0).gameObject.GetComponent <Text>().text = "-50";
                        Score.transform.GetChild(0).gameObject.GetComponent <Text>().color = Color.red;
                        Score.SetActive (true);
                        GamecontrollerScript.TotalPoints -= 50;
                    }
                    Invoke ("DisableMessage", 2f);
                }
                delay = true;
                Invoke ("delayoff", 0.7f);
            }
        }

        if(c.transform.tag =="Indicator")
        {
            // Warns only when neither indicator is on; no points change here.
            if (!GamecontrollerScript.LeftIndicator && !GamecontrollerScript.RightIndicator) {
                if (!delay) {
                    GamecontrollerScript.GetComponent<AudioSource> ().Play ();
                    if (Message != null) {
                        Message.SetActive (true);
                        Message.transform.GetChild (0).gameObject.GetComponent <Text> ().text = "Indicator Not Used";
                        Invoke ("DisableMessage", 2f);
                    }
                    delay = true;
                    Invoke ("delayoff", 0.7f);
                }
            }
        }
    }

    /// <summary>
    /// Re-enables scoring after the cooldown set by each branch.
    /// </summary>
    void delayoff()
    {
        delay = false;
    }
    void DisableMessage()
    {
        // Scheduled 2 seconds after a message is shown.
        Message.SetActive (false);
    }

}
