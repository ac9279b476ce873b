using UnityEngine;

public class Load : MonoBehaviour
{

    public Transform[] AICar;
    public Transform AICarPerent;
    public float distance;
    public Transform target;

    void Start()
    {

        //Array of traffic NPCs

         AICar = new Transform[AICarPerent.childCount];
            
        for (int i = 0; i < AICar.Length; i++)
            AICar[i] = AICarPerent.GetChild(i);

        // The tag lets checkIfPosEmpty and the obstacle ray in Traffic recognise these cars.
        for (int i = 0; i < AICar.Length; i++)
            AICar[i].tag = "traffic";

        Invoke("getTarget", 3); //allow to place the traffic in the world


    }

    // Update is called once per frame
    void Update()
    {

    }



    /// <summary>
    /// Each traffic car needs a child named "AI" and a Traffic component, or this throws.
    /// </summary>
    void Optimizer()//optimize the game performance
    {

        foreach (Transform car in AICar)
        {

            if (Vector3.Distance(car.position, target.position) < distance) //is the traffic in range and near the target
            {

                car.Find("AI").gameObject.SetActive(true); //Enable their AI
                car.GetComponent<Traffic>().enabled = true; //enable their script

            }
            else{

                car.Find("AI").gameObject.SetActive(false); //disable their AI
                car.GetComponent<Traffic>().enabled = false; //disable their script

            }



        }



    }
    void getTarget()
    {
        // The root of the Player-tagged object is used as the target, so distance is measured from
        // the top of its hierarchy.
        target = GameObject.FindWithTag("Player").transform.root;
        // Range checks start only once a target exists, and then run once a second instead of
        // every frame.
        InvokeRepeating("Optimizer", 1f, 1f);
    }

    public bool checkIfPosEmpty(Vector3 targetPos)
    {
        bool empty = true;
            
        // Returns true only when every traffic car is more than 5 units from targetPos. One car
        // within 5 stops the scan and returns false.
        GameObject[] gameObjects = GameObject.FindGameObjectsWithTag("traffic"); //Array of traffic NPCs
 
        foreach(GameObject g in gameObjects){
            if(Vector3.Distance(g.transform.position , targetPos) > 5)
                empty = true; //no cars here
            else
            {
                empty = false; //occupied
                break;
            }
        }


        return empty;
    
    }

 
    }
