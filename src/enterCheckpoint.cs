/*
 * Runs a single checkpoint along a route. It shows its particles and enables its trigger only
 * while the shared arrow targets it. When the player enters, it adds or removes points depending
 * on the controller's belt flag, can set a level speed or show a speed-limit message, then
 * destroys itself and asks the checkpoint list to change target. References left empty in the
 * inspector fall back to static instances, and the car is looked up one second after start.
 */
using UnityEngine;
using UnityEngine.UI;

public class enterCheckpoint : MonoBehaviour
{

    

    public lookAtDest arrowScript;
    public Checkpoints checkpoints;
    public Transform car;
    public float distance;

    public AudioSource aud;
    public bool speedCheck;
    public float Speed;
    public bool Limit;

    public GameObject message;

    ParticleSystem particles;

    bl_MiniMapItem miniMapItem;
    public GameObject Score;
    public GameControllerScript Controller;

    public float T;
    void Start()
    {

        if (Controller == null)
        {
            Controller = GameControllerScript.instance;
        }
        if (arrowScript == null)
        {
            arrowScript = lookAtDest.LookAt;
           
        }

        if (checkpoints == null)
        {
            checkpoints = Checkpoints.CheckPointScript;
        }
        // Until findCar runs a second later, car stays null and Update skips all its work.
        Invoke("findCar", 1);

        particles = gameObject.GetComponent<ParticleSystem>();
        
        // Expects a minimap item on the first child, which is hidden when the player enters.
        miniMapItem = transform.GetChild(0).GetComponent<bl_MiniMapItem>();
        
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
            if (Vector3.Distance(transform.position, car.position) < distance)
            {

            }

            

            // Only the checkpoint the arrow targets emits particles and has an enabled collider,
            // so the others cannot be triggered out of order.
            if (arrowScript.Target != transform)
            {
                gameObject.GetComponent<ParticleSystem>().enableEmission = false;
                gameObject.GetComponent<BoxCollider>().enabled = false;
            }
            else
            {
                gameObject.GetComponent<ParticleSystem>().enableEmission = true;
                gameObject.SetActive(true);

                gameObject.GetComponent<BoxCollider>().enabled = true;
            }
        }
       
       

    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            miniMapItem.HideItem();
            if (Controller.isBeltOn == true)
            {
                Controller.TotalPoints += 50;
                Score.transform.GetChild(0).gameObject.GetComponent<Text>().text ="+50";
                Score.transform.GetChild(0).gameObject.GetComponent<Text>().color = Color.green;
                Score.SetActive(true);
            }
            else
            {
                Controller.TotalPoints-=25;
                Score.transform.GetChild(0).gameObject.GetComponent<Text>().text = "-25";
                Score.transform.GetChild(0).gameObject.GetComponent<Text>().color = Color.red;
                Score.SetActive(true);
                Controller.GetComponent<AudioSource>().Play();
            }
            
            if (speedCheck==true)
            {
                // Stores five above this checkpoint's Speed, so a Speed of 40 sets levelSpeed to
                // 45.
                Controller.levelSpeed = Speed+5;
            }
            if (Limit == true)
            {
                message.SetActive(true);
                message.transform.GetChild(0).GetComponent<Text>().text ="Speed Limit "+ Speed.ToString();
            }
            

            // Destruction is deferred by 0.1 s, so changeTarget and the sound play run first, in
            // this same frame.
            Destroy(gameObject,.1f);
            checkpoints.changeTarget();
            aud.Play();
        }
    }


}
