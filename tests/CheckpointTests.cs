/*
 * Each test builds a fresh Level and runs 1.5 s so every Start has run before the car is triggered
 * into gates. The tests expect a gate passed with the belt on to add 50 and show a green "+50",
 * and with the belt off to subtract 25 in red using the controller's audio. In both cases the
 * arrow should move on and the gate be destroyed shortly after. Contacts from another car, or at a
 * gate the arrow does not target, should score nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CheckpointTests : SceneTest
{
    readonly Level level;

    public CheckpointTests()
    {
        level = new Level();
    }

    GameObject Gate(int index)
    {
        return level.checkpoints.checkpoints[index].gameObject;
    }

    [Fact]
    public void BeltOnEarnsFiftyAndMovesTheArrowOn()
    {
        level.controller.isBeltOn = true;
        Level.Run(1.5f);
        Assert.Same(Gate(0).transform, level.arrow.Target);
        Assert.True(Gate(0).GetComponent<BoxCollider>().enabled && Gate(0).GetComponent<ParticleSystem>().enableEmission);
        // Only the arrow's current gate should have its collider and particles on, so
        // Level.Trigger sends nothing to later gates.
        Assert.False(Gate(1).GetComponent<BoxCollider>().enabled || Gate(1).GetComponent<ParticleSystem>().enableEmission);

        GameObject gate = Gate(0);
        Level.Trigger(level.car, gate);
        Text label = Level.Text(level.score);
        Assert.Equal(50, level.controller.TotalPoints);
        Assert.Equal(("+50", Color.green), (label.text, label.color));
        // Child 0 is the gate's minimap item, expected to be hidden once the gate is passed.
        Assert.False(gate.transform.GetChild(0).gameObject.activeSelf);
        Assert.True(gate.GetComponent<AudioSource>().isPlaying);
        Assert.Same(Gate(1).transform, level.arrow.Target);
        // After 0.05 s the gate should still exist, and after 0.11 s in all it should be
        // destroyed, so its destruction falls between the two.
        Host.Frame(0.05f);
        Assert.True(gate != null);
        Host.Frame(0.06f);
        Assert.True(gate == null);
    }

    [Fact]
    public void BeltOffCostsTwentyFiveWithTheControllersSound()
    {
        Level.Run(1.5f);
        Level.Trigger(level.car, Gate(0));
        Text label = Level.Text(level.score);
        // isBeltOn was never set, so it stays false, and the test expects -25.
        Assert.Equal(-25, level.controller.TotalPoints);
        Assert.Equal(("-25", Color.red), (label.text, label.color));
        Assert.True(level.controller.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void OnlyThePlayerAtTheArrowsTargetCountsUpToTheSpeedLimit()
    {
        GameObject other = Level.Create("Other car", "traffic");
        other.AddComponent<BoxCollider>();
        Level.Run(1.5f);
        // Gate(1)'s collider is off at this point, so Trigger returns without sending anything.
        Level.Trigger(level.car, Gate(1));
        // Gate(0) is active and receives the contact, but the car is tagged traffic, not Player,
        // so no points are expected.
        Level.Trigger(other, Gate(0));
        Assert.Equal(0, level.controller.TotalPoints);
        Assert.Same(Gate(0).transform, level.arrow.Target);

        // Each pass is followed by 0.2 s, two frames, so the passed gate's frames can run before
        // the next trigger.
        for (int i = 0; i < 3; i++)
        {
            Level.Trigger(level.car, Gate(i));
            Level.Run(0.2f);
        }
        Assert.Equal(45, level.controller.levelSpeed);
        Assert.True(level.message.activeSelf);
        Assert.Equal("Speed Limit 40", Level.Text(level.message).text);
        // changeTarget moves the index 0 to 1, 2 and 3; 3 is not below the length 3, so the target
        // becomes null.
        Assert.Null(level.arrow.Target);
    }

    [Fact]
    public void SimpleCheckpointScoresTheBeltAndMovesTheArrowOn()
    {
        Transform[] gates = new Transform[2];
        for (int i = 0; i < 2; i++)
        {
            GameObject gate = Level.Create("Simple checkpoint " + i);
            gate.AddComponent<BoxCollider>();
            gate.AddComponent<TryCollider>().Score = level.score;
            gates[i] = gate.transform;
        }
        // The array is swapped before Run, so Checkpoints.Start reads it in the first frame and
        // targets gates[0].
        level.checkpoints.checkpoints = gates;
        level.controller.isBeltOn = true;
        Level.Run(1.5f);
        Level.Trigger(level.car, gates[0].gameObject);
        Text label = Level.Text(level.score);
        Assert.Equal((50, "+50", Color.green), (level.controller.TotalPoints, label.text, label.color));
        Assert.Same(gates[1], level.arrow.Target);
        Host.Frame(0.1f);
        // One 0.1 s frame should be enough to destroy the passed checkpoint.
        Assert.True(gates[0] == null);

        level.controller.isBeltOn = false;
        Level.Trigger(level.car, gates[1].gameObject);
        // 50 from the first gate minus 25 from this one gives 25.
        Assert.Equal((25, "-25", Color.red), (level.controller.TotalPoints, label.text, label.color));
        // With two gates the index reaches 2, which is not below 2, so the arrow loses its target.
        Assert.Null(level.arrow.Target);
    }
}
