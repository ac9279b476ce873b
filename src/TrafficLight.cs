/*
 * A component that only carries one public flag named Light.
 */
using UnityEngine;

public class TrafficLight : MonoBehaviour
{
    public bool Light;
}
