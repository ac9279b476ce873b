/*
 * Tests the traffic system. Load tags the cars under its parent, switches each car's AI and
 * Traffic component by range from the player, and reports whether a position is empty. Traffic
 * turns its wheels and stops when the player, another car, passengers or a red stop line is ahead.
 * It honks after about three seconds of being blocked. The constructor puts the player under a
 * root, a near car at x 10 and a far car at x 200, and sets load.distance to 50.
 */
using UnityEngine;
using Xunit;

public class TrafficTests : SceneTest
{
    readonly GameObject root, player;
    readonly TrafficLight light;
    readonly Load load;
    readonly Traffic near, far;

    public TrafficTests()
    {
        root = Level.Create("Player root");
        player = Level.Create("Player", "Player", root.transform);
        player.AddComponent<BoxCollider>();
        light = Level.Create("Light", "crack").AddComponent<TrafficLight>();
        GameObject cars = Level.Create("Traffic");
        load = Level.Create("Traffic manager").AddComponent<Load>();
        load.AICarPerent = cars.transform;
        load.distance = 50;
        near = Car(cars.transform, 10);
        far = Car(cars.transform, 200);
    }

    static Traffic Car(Transform parent, float x)
    {
        GameObject car = Level.Create("Car " + x, "Untagged", parent);
        car.transform.position = new Vector3(x, 0, 0);
        car.AddComponent<BoxCollider>();
        car.AddComponent<AudioSource>();
        Traffic traffic = car.AddComponent<Traffic>();
        traffic.AI = Level.Create("AI", "Untagged", car.transform).transform;
        traffic.AI.gameObject.AddComponent<RAIN.Core.AIRig>();
        traffic.raycastPoint = Level.Create("Ray", "Untagged", car.transform).transform;
        // The ray point sits 0.6 units toward lower x, the side where the tests place the player
        // and obstacles at x 8.
        traffic.raycastPoint.position = new Vector3(x - 0.6f, 0, 0);
        traffic.WheelArrays = new Transform[4];
        for (int i = 0; i < 4; i++)
        {
            traffic.WheelArrays[i] = Level.Create("Wheel", "Untagged", car.transform).transform;
        }
        traffic.WheelSpeed = 100;
        traffic.horn = new AudioClip();
        return traffic;
    }

    static bool Switched(Traffic car)
    {
        return car.AI.gameObject.activeSelf && car.enabled;
    }

    [Fact]
    public void LoadTagsTheCarsAndSwitchesThemByRange()
    {
        Host.Frame(0.1f);
        Assert.Equal(("traffic", "traffic"), (near.tag, far.tag));
        // After 3.2 seconds Load is expected to target the player's root. After 1.2 more seconds,
        // only the car within 50 units should be switched on.
        Level.Run(3.2f);
        Assert.Same(root.transform, load.target);
        Level.Run(1.2f);
        Assert.True(Switched(near));
        Assert.False(far.AI.gameObject.activeSelf || far.enabled);
        // Moving the root to x 190 puts the far car 10 units away and the near car 180 away, so
        // the switch flips.
        root.transform.position = new Vector3(190, 0, 0);
        Level.Run(1);
        Assert.True(Switched(far));
        Assert.False(near.AI.gameObject.activeSelf || near.enabled);
    }

    [Fact]
    public void PositionIsEmptyWithoutTrafficWithinFiveUnits()
    {
        Host.Frame(0.1f);
        // Against the five-unit limit, x 12 is 2 units from the near car and x 100 is 90 from the
        // nearest. Once both cars are inactive, neither is counted.
        Assert.False(load.checkIfPosEmpty(new Vector3(12, 0, 0)));
        Assert.True(load.checkIfPosEmpty(new Vector3(100, 0, 0)));
        near.gameObject.SetActive(false);
        far.gameObject.SetActive(false);
        Assert.True(load.checkIfPosEmpty(new Vector3(12, 0, 0)));
    }

    [Fact]
    public void TrafficCarDrivesUntilThePlayerBlocksItThenHonks()
    {
        Host.Frame(0.5f);
        Assert.Same(near.gameObject, near.AI.GetComponent<RAIN.Core.AIRig>().AI.Body);
        Assert.True(near.AI.gameObject.activeSelf);
        // WheelSpeed 100 over the 0.5-second frame gives the 50 degrees expected.
        Assert.Equal(50, near.WheelArrays[3].localEulerAngles.x);
        player.transform.position = new Vector3(8, 0, 0);
        Host.Frame(0.5f);
        Assert.False(near.AI.gameObject.activeSelf);
        Assert.Equal(50, near.WheelArrays[0].localEulerAngles.x);
        AudioSource horn = near.GetComponent<AudioSource>();
        // The horn is expected to start between 2.9 and 3.1 seconds of blocking. After the test
        // resets isPlaying, it should start again about three seconds later.
        Host.Frame(2.9f);
        Assert.False(horn.isPlaying);
        Host.Frame(0.2f);
        Assert.True(horn.isPlaying);
        horn.isPlaying = false;
        Level.Run(2.9f);
        Assert.False(horn.isPlaying);
        Level.Run(0.3f);
        Assert.True(horn.isPlaying);
    }

    [Fact]
    public void ObstaclesStopTheCarButAGreenLightOrAnythingElseLetsItDrive()
    {
        GameObject obstacle = Level.Create("Obstacle");
        obstacle.transform.position = new Vector3(8, 0, 0);
        obstacle.AddComponent<BoxCollider>();
        foreach (string tag in new[] { "traffic", "Passengers", "TrafficLight" })
        {
            obstacle.tag = tag;
            Host.Frame(0.1f);
            Assert.False(near.AI.gameObject.activeSelf);
        }
        // A green light releases the car even while the obstacle is tagged TrafficLight, and an
        // untagged obstacle does not stop it.
        light.Light = true;
        Host.Frame(0.1f);
        Assert.True(near.AI.gameObject.activeSelf);
        light.Light = false;
        obstacle.tag = "Untagged";
        Host.Frame(0.1f);
        Assert.True(near.AI.gameObject.activeSelf);
    }
}
