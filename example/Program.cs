/*
 * Runs one scripted drive: it builds the level and starts the scripts over 1.5 s. It then moves
 * the car onto each gate in turn, with the belt off only at Checkpoint 2, and prints the points,
 * label and arrow target. Last, it crashes into a pedestrian and prints whether the game-over
 * panel showed.
 */
using System;
using UnityEngine;

Level level = new Level();
Level.Run(1.5f);
foreach (Transform gate in level.checkpoints.checkpoints)
{
    level.controller.isBeltOn = gate.name != "Checkpoint 2";
    level.car.transform.position = gate.position;
    Level.Trigger(level.car, gate.gameObject);
    Level.Run(0.5f);
    Transform target = level.arrow.Target;
    Console.WriteLine(gate.name + ": points " + level.controller.TotalPoints + ", label " + Level.Text(level.score).text
        + ", arrow at " + (target == null ? "none" : target.name));
}
GameObject pedestrian = Level.Create("Pedestrian", "Passengers");
pedestrian.AddComponent<BoxCollider>();
Level.Crash(level.car, pedestrian);
Console.WriteLine(level.controller.gameOverPanel.activeSelf ? "Game over: the car ran into a pedestrian" : "Still driving");
