/*
 * Points the shared arrow at the first gate in Start and at the next gate on each changeTarget
 * call; past the last gate the target becomes null.
 */
using UnityEngine;

public class Checkpoints : MonoBehaviour
{
    public static Checkpoints CheckPointScript;

    public Transform[] checkpoints;
    int current;

    void Awake()
    {
        CheckPointScript = this;
    }

    void Start()
    {
        lookAtDest.LookAt.Target = checkpoints.Length > 0 ? checkpoints[0] : null;
    }

    public void changeTarget()
    {
        current++;
        lookAtDest.LookAt.Target = current < checkpoints.Length ? checkpoints[current] : null;
    }
}
