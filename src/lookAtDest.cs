/*
 * Keeps one static instance that survives scene loads and turns its object toward Target each late
 * update, either easing around the vertical axis or snapping with LookAt.
 */
using UnityEngine;

public class lookAtDest : MonoBehaviour
{

    public static lookAtDest LookAt = null;

    public Transform Target;
    int counter;


    public bool smooth = true;
    public float damping = 6.0f;

    private void Awake()
    {
        

        // Only the earlier instance's component is destroyed, not its GameObject, and the newer
        // one takes the static slot.
        if (LookAt != null && LookAt != this)
        {
            Destroy(LookAt);
        }

        LookAt = this;
        DontDestroyOnLoad(gameObject);
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void LateUpdate()
    {
        if (Target != null)
        {
            if (smooth)
            {
                Vector3 direction = (Target.position - transform.position);
                direction.y = 0;
                // Skips a zero horizontal direction, which LookRotation cannot face.
                if (direction.x != 0 || direction.z != 0)
                {
                    Quaternion rot = Quaternion.LookRotation(direction);
                    transform.rotation = Quaternion.Slerp(transform.rotation,rot, Time.deltaTime * damping);
                }
            }
            else
                transform.LookAt(Target);
        }
      
    }
}
