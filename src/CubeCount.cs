/*
 * A component that only carries a public checkpoint count.
 */
using UnityEngine;

public class CubeCount : MonoBehaviour
{
    public int checkpointCount;
}
