using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads the host's scenes through the engine stand-in and drives them with the host's commands,
/// keeping what the run prints.
/// </summary>
static class Session
{
    static StringWriter output = new StringWriter();

    public static string Printed => output.ToString();

    public static void Clear()
    {
        foreach (var transform in UnityEngine.Object.FindObjectsOfType<Transform>(true))
        {
            UnityEngine.Object.Destroy(transform.gameObject);
        }
        Engine.quit = false;
    }

    /// <summary>
    /// Starts as the host does, on the menu, and presses play when the game scene is asked for.
    /// </summary>
    public static void Start(int scene)
    {
        Clear();
        Scenes.Register();
        Engine.Load(0);
        Engine.Frame();
        Console.SetOut(output = new StringWriter());
        if (scene == 1)
        {
            Do("play");
        }
    }

    public static void Do(params string[] lines) => Array.ForEach(lines, Program.Command);
}
