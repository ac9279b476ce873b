/*
 * Ends the game when an object tagged Player enters this trigger, using a game controller found
 * once at start.
 */
using UnityEngine;

public class DeathPlane : MonoBehaviour
{
    GameControllerScript GameController;
    // Start is called before the first frame update
    void Start()
    {
        GameController = FindObjectOfType<GameControllerScript>();
    }

    private void OnTriggerEnter(Collider other)
    {
        
        // Only the Player tag counts, and other colliders pass through with no effect.
        if (other.gameObject.tag == "Player")
        {
            GameController.gameOver();
            
            
        }
    }
}
