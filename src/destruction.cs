/*
 * Caches the children of rigidBodyParent in Start. When an object tagged Player enters this
 * trigger, it clears isKinematic on each child's Rigidbody so physics moves the pieces.
 */
using UnityEngine;

public class destruction : MonoBehaviour {

    public Transform rigidBodyParent;
    public Transform[] rigidBodyChilds;
	// Use this for initialization
	void Start () {
        
        
        rigidBodyChilds = new Transform[rigidBodyParent.childCount];

        for (int i = 0, rbLenght = rigidBodyParent.childCount; i < rbLenght; i++)
        {
            rigidBodyChilds[i] = rigidBodyParent.GetChild(i);
        }

    }
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            for (int i = 0, rbLenght = rigidBodyParent.childCount; i < rbLenght; i++)
            {
                // Each child needs a Rigidbody for this line to reach it.
                rigidBodyChilds[i].GetComponent<Rigidbody>().isKinematic = false;
            }
        }
    }
}
