/*
 * A component that only carries a public vehicle counter.
 */
using UnityEngine;

public class MainMenuScript : MonoBehaviour
{
    public int vehicleCounter;
}
