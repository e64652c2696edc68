using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The one scene that every test plays in, started as the example starts it: a debug build, so
/// the level saved before it is dropped.
/// </summary>
public static class Scene {
    private static readonly StringWriter output = new StringWriter();
    public static readonly int levelAtStart;
    public static readonly string startOutput;
    public static readonly float[] startWalls;

    static Scene() {
        Console.SetOut(output);
        PlayerPrefs.SetInt("Level", 5);
        Host.Start("--seed", "1", "--debug");
        levelAtStart = Level.Get();
        startOutput = Run("wait 0.017");
        startWalls = ObjectHider.i.myWalles.Select(wall => wall.transform.position.z).ToArray();
        startOutput += Run("wait 2");
    }

    /// <summary>
    /// What the action printed.
    /// </summary>
    public static string Printed(Action action) {
        int mark = output.GetStringBuilder().Length;
        action();
        return output.GetStringBuilder().ToString(mark, output.GetStringBuilder().Length - mark);
    }

    /// <summary>
    /// Plays example commands and returns what they printed.
    /// </summary>
    public static string Run(params string[] commands) {
        return Printed(() => Array.ForEach(commands, Host.Command));
    }

    /// <summary>
    /// Ends any run, lets its restart pass, and lays out a level of the given number.
    /// </summary>
    public static void NewLevel(int level) {
        Neuron.EndRun(false);
        Run("wait 3.5");
        PlayerPrefs.SetInt("Level", level);
        Neuron.Refresh();
        Run("wait 0.6");
    }

    public static Wall FrontWall() {
        return ObjectHider.i.myWalles.FirstOrDefault(wall => wall.enabled && wall.transform.position.z > Ball.GetZ());
    }

    public static T Field<T>(object target, string name) {
        return (T) target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
    }

    /// <summary>
    /// The pooled objects of a kind that are "alive", or killed and kept in the "pool".
    /// </summary>
    public static IEnumerable<T> Pooled<T>(string field) where T : Recyclable<T> {
        return (IEnumerable<T>) typeof(Recyclable<T>).GetField(field, BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
    }

    /// <summary>
    /// Swipes so that the ball meets the front wall offset degrees from the middle of its colour's
    /// arc: the ball stays at world angle 0, so it meets the wall at minus the wall's angle.
    /// </summary>
    public static string Aim(float offset) {
        Wall wall = FrontWall();
        float turn = Mathf.DeltaAngle(wall.transform.eulerAngles.z, -(Field<float>(wall, "perfectAngle") + offset));
        return Run("press 0.5", "wait 0.05", "move " + (0.5f - turn / 612), "wait 0.05", "release", "wait 0.4");
    }

    /// <summary>
    /// Aims at the front wall and rolls on until the ball has met it, or has stopped.
    /// </summary>
    public static string Meet(float offset) {
        float z = FrontWall().transform.position.z;
        string printed = Aim(offset);

        for (float before = -1; Ball.GetZ() < z && Ball.GetZ() != before; ) {
            before = Ball.GetZ();
            printed += Run("wait 0.017");
        }

        return printed;
    }

    /// <summary>
    /// Meets every wall of the level at the offset, until the ball stops or is well past the finish
    /// line.
    /// </summary>
    public static string PlayLevel(float offset) {
        string printed = "";
        float z;

        do {
            z = Ball.GetZ();
            printed += FrontWall() != null ? Meet(offset) : Run("wait 0.1");
        } while (Ball.GetZ() != z && z < FinishLine.GetDistance() + 10);

        return printed;
    }
}

/// <summary>
/// Tests that play in the scene, which is started before the first of them.
/// </summary>
public abstract class InScene {
    protected InScene() {
        Scene.Run();
    }
}
