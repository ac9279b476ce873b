/*
 * Holds the level's shared state (points, score per kind of hit, level speed, belt and indicator
 * flags) and its two panels. Awake publishes the latest instance in a static field, and gameOver
 * and rewindcanvas only show their panel.
 */
using UnityEngine;

public class GameControllerScript : MonoBehaviour
{
    public static GameControllerScript instance;

    public int TotalPoints;
    public int CrashScore;
    public int FootpathScore;
    public int StreetLightScore;
    public float levelSpeed;
    public bool isBeltOn;
    public bool LeftIndicator, RightIndicator;

    public GameObject gameOverPanel;
    public GameObject rewindCanvas;

    void Awake()
    {
        instance = this;
    }

    public void gameOver()
    {
        gameOverPanel.SetActive(true);
    }

    public void rewindcanvas()
    {
        rewindCanvas.SetActive(true);
    }
}
