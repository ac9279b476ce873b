/*
 * Builds a whole level from the game's scripts without a scene: a controller with audio and two
 * hidden panels, score and message labels, an arrow, three checkpoint gates and a car tagged
 * Player. AddComponent runs each Awake at once, but Start methods wait for the first Host.Frame,
 * so callers run some frames before triggering anything. Nothing simulates physics, so Trigger and
 * Crash deliver contact messages to both objects by hand, and Run advances time in frames of 0.1
 * s.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: builds one level from the game's own classes, as its scene would, and hands
/// in the contacts a physics engine would report.
/// </summary>
public class Level
{
    public GameControllerScript controller;
    public lookAtDest arrow;
    public Checkpoints checkpoints;
    public GameObject score, message, warning, car;

    public Level()
    {
        controller = Create("GameController").AddComponent<GameControllerScript>();
        controller.gameObject.AddComponent<AudioSource>();
        controller.gameOverPanel = Create("GameOver");
        controller.gameOverPanel.SetActive(false);
        controller.rewindCanvas = Create("Rewind");
        controller.rewindCanvas.SetActive(false);
        controller.CrashScore = 100;
        controller.FootpathScore = 50;
        controller.StreetLightScore = 100;
        // Label returns the owner, so score and message hold the parent object while their Text
        // sits on child 0, where Level.Text reads it.
        score = Label(Create("Score", "Score"));
        message = Label(Create("Message", "Message"));
        warning = Create("Warning", "Warning");

        arrow = Create("Arrow").AddComponent<lookAtDest>();
        checkpoints = Create("Checkpoints").AddComponent<Checkpoints>();
        checkpoints.checkpoints = new Transform[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject gate = Create("Checkpoint " + (i + 1));
            // Gates stand on the z axis at 20, 40 and 60.
            gate.transform.position = new Vector3(0, 0, 20 * (i + 1));
            gate.AddComponent<ParticleSystem>();
            gate.AddComponent<BoxCollider>();
            // The minimap item becomes each gate's first child.
            Create("MiniMapItem", "Untagged", gate.transform).AddComponent<bl_MiniMapItem>();
            enterCheckpoint checkpoint = gate.AddComponent<enterCheckpoint>();
            checkpoint.aud = gate.AddComponent<AudioSource>();
            checkpoint.Score = score;
            checkpoint.message = message;
            // Only the third gate (i == 2) gets both flags; the checkpoint tests expect its "Speed
            // Limit 40" message.
            checkpoint.speedCheck = checkpoint.Limit = i == 2;
            checkpoint.Speed = 40;
            checkpoints.checkpoints[i] = gate.transform;
        }

        car = Create("Car", "Player");
        car.AddComponent<BoxCollider>();
        car.AddComponent<hitDetect>().rewindValue = 2;
    }

    public static GameObject Create(string name, string tag = "Untagged", Transform parent = null)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.tag = tag;
        gameObject.transform.SetParent(parent);
        return gameObject;
    }

    public static GameObject Label(GameObject owner)
    {
        Create(owner.name + " Text", "Untagged", owner.transform).AddComponent<Text>();
        return owner;
    }

    public static Text Text(GameObject owner)
    {
        // Works only for owners built by Label; an object with no child makes GetChild throw.
        return owner.transform.GetChild(0).GetComponent<Text>();
    }

    public static void Run(float seconds)
    {
        // The loop bound is seconds * 10, so Run(1.5f) gives 15 frames and Time.time grows by
        // about 1.5.
        for (int frame = 0; frame < seconds * 10; frame++)
        {
            Host.Frame(0.1f);
        }
    }

    public static void Trigger(GameObject a, GameObject b, string message = "OnTriggerEnter")
    {
        Collider first = a.GetComponent<Collider>(), second = b.GetComponent<Collider>();
        // Both colliders must be enabled, so a gate whose collider was switched off receives
        // nothing; an object without any Collider throws here.
        if (first.enabled && second.enabled)
        {
            a.SendMessage(message, second);
            b.SendMessage(message, first);
        }
    }

    public static void Crash(GameObject a, GameObject b)
    {
        // Unlike Trigger, this skips the enabled check; each side receives a Collision built from
        // the other's collider.
        a.SendMessage("OnCollisionEnter", new Collision(b.GetComponent<Collider>()));
        b.SendMessage("OnCollisionEnter", new Collision(a.GetComponent<Collider>()));
    }
}
