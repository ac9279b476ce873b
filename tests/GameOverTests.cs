/*
 * Checks the two ways a game ends through the controller's game over panel. A DeathPlane trigger
 * must ignore a car tagged traffic and react to the player's car. collisionScript, once handed the
 * controller, reacts to a collision with any object.
 */
using UnityEngine;
using Xunit;

public class GameOverTests : SceneTest
{
    readonly Level level;

    public GameOverTests()
    {
        level = new Level();
    }

    [Fact]
    public void DeathPlaneEndsTheGameForThePlayerOnly()
    {
        GameObject plane = Level.Create("Death plane");
        plane.AddComponent<BoxCollider>();
        plane.AddComponent<DeathPlane>();
        GameObject other = Level.Create("Other car", "traffic");
        other.AddComponent<BoxCollider>();
        // One frame lets the new components start before any contact is reported.
        Host.Frame(0.1f);
        Level.Trigger(other, plane);
        Assert.False(level.controller.gameOverPanel.activeSelf);
        Level.Trigger(level.car, plane);
        Assert.True(level.controller.gameOverPanel.activeSelf);
    }

    [Fact]
    public void CollisionScriptEndsTheGameOnAnyCollision()
    {
        GameObject bus = Level.Create("Bus");
        bus.AddComponent<BoxCollider>();
        bus.AddComponent<collisionScript>().GameController = level.controller;
        GameObject wall = Level.Create("Wall");
        wall.AddComponent<BoxCollider>();
        Host.Frame(0.1f);
        Level.Crash(wall, bus);
        Assert.True(level.controller.gameOverPanel.activeSelf);
    }
}
