/*
 * Covers small props that react only to the player's car. EnableOrbit holds camera orbit values,
 * ScreenShot writes a file at start, CubeCount counts cubes that are destroyed after their sound,
 * and destruction frees its pieces. The constructor makes a car tagged Player and one tagged
 * traffic, so the tests can show that only the first counts.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class PropTests : SceneTest
{
    readonly GameObject car, other;

    public PropTests()
    {
        car = Level.Create("Car", "Player");
        car.AddComponent<BoxCollider>();
        other = Level.Create("Other car", "traffic");
        other.AddComponent<BoxCollider>();
    }

    [Fact]
    public void OrbitIsHeldAfterDeactiveAndLeftAloneAfterActive()
    {
        EnableOrbit roll = Level.Create("Roll").AddComponent<EnableOrbit>();
        roll.moi = Level.Create("Camera").AddComponent<bl_CameraOrbit>();
        roll.h = 10;
        roll.v = 20;
        roll.distance = 5;
        // After deactive, the orbit is reset each frame to h, v and distance, so the hand-set 90
        // is overwritten. After active, the value set is kept.
        roll.deactive();
        Host.Frame(0.1f);
        roll.moi.horizontal = 90;
        Host.Frame(0.1f);
        Assert.Equal((10f, 20f, 5f), (roll.moi.horizontal, roll.moi.vertical, roll.moi.Distance));
        roll.active();
        roll.moi.horizontal = 90;
        Host.Frame(0.1f);
        Assert.Equal(90, roll.moi.horizontal);
    }

    [Fact]
    public void ScreenShotIsCapturedAtStart()
    {
        // The test deletes the expected file first, so its presence afterwards shows this run
        // wrote it, then deletes it again.
        string path = "D:\\ScreensGarage.png";
        File.Delete(path);
        Level.Create("Camera").AddComponent<ScreenShot>().Name = "Garage";
        Host.Frame(0.1f);
        Assert.True(File.Exists(path));
        File.Delete(path);
    }

    GameObject Cube()
    {
        GameObject cube = Level.Create("Cube");
        cube.AddComponent<BoxCollider>();
        cube.AddComponent<Deactivate>().sound = cube.AddComponent<AudioSource>();
        return cube;
    }

    [Fact]
    public void PlayerTouchingACubeCountsItAndRemovesIt()
    {
        CubeCount count = Level.Create("Counter").AddComponent<CubeCount>();
        GameObject cube = Cube();
        Host.Frame(0.1f);
        Level.Trigger(car, cube);
        Assert.Equal(1, count.checkpointCount);
        Assert.True(cube.GetComponent<AudioSource>().isPlaying);
        // The cube is expected to survive 0.15 seconds after the contact and to be gone after
        // 0.25.
        Host.Frame(0.15f);
        Assert.True(cube != null);
        Host.Frame(0.1f);
        Assert.True(cube == null);
    }

    destruction Breakable()
    {
        destruction breakable = Level.Create("Breakable").AddComponent<destruction>();
        breakable.gameObject.AddComponent<BoxCollider>();
        breakable.rigidBodyParent = Level.Create("Pieces").transform;
        for (int i = 0; i < 3; i++)
        {
            // Every piece starts kinematic, so Loose is true only once the component has switched
            // physics on for it.
            Level.Create("Piece", "Untagged", breakable.rigidBodyParent).AddComponent<Rigidbody>().isKinematic = true;
        }
        return breakable;
    }

    static bool Loose(Transform piece)
    {
        return !piece.GetComponent<Rigidbody>().isKinematic;
    }

    [Fact]
    public void PlayerSetsEveryPieceLoose()
    {
        destruction breakable = Breakable();
        Host.Frame(0.1f);
        Level.Trigger(car, breakable.gameObject);
        Assert.All(breakable.rigidBodyChilds, piece => Assert.True(Loose(piece)));
    }

    [Fact]
    public void CubesAndBreakablesIgnoreOthers()
    {
        CubeCount count = Level.Create("Counter").AddComponent<CubeCount>();
        GameObject cube = Cube();
        destruction breakable = Breakable();
        Host.Frame(0.1f);
        // Contacts from the traffic car must leave the count at zero, the cube in place and every
        // piece kinematic.
        Level.Trigger(other, cube);
        Level.Trigger(other, breakable.gameObject);
        Host.Frame(0.3f);
        Assert.Equal(0, count.checkpointCount);
        Assert.True(cube != null);
        Assert.DoesNotContain(breakable.rigidBodyChilds, Loose);
    }
}
