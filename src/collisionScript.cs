using UnityEngine;

public class collisionScript : MonoBehaviour
{
    public GameControllerScript GameController;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Any collision ends the game, whatever was hit; the name is only logged.
    /// </summary>
    void OnCollisionEnter(Collision collision)
    {
        Debug.Log(collision.collider.gameObject.name);
        GameController.gameOver();
    }

}
