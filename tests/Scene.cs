/*
 * Gives every test class a common base. The constructor clears saved preferences, restores normal
 * time and installs the scene builder, so each test starts from the same state no matter what the
 * one before it left behind. The helpers open scenes, capture console output and look objects up
 * by name.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Builds a scene as the player does and runs the player's typed commands, a frame after each.
public abstract class Scene
{
    protected Scene()
    {
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        Engine.Builder = Scenes.Build;
    }

    protected static void Open(string scene) => Engine.Load(scene);

    protected static void Do(params string[] lines)
    {
        foreach (var line in lines)
        {
            Player.Do(line);
            Engine.Frame();
        }
    }

    protected static string Printed(params string[] lines)
    {
        var console = Console.Out;
        var printed = new StringWriter();
        // Output goes to the buffer only while the commands run. The finally block puts the
        // previous writer back even when a command throws.
        Console.SetOut(printed);
        try { Do(lines); }
        finally { Console.SetOut(console); }
        return printed.ToString();
    }

    protected static GameObject Find(string name) => Player.Find(name);
    protected static T Get<T>(string name) => Find(name).GetComponent<T>();
    protected static bool Shown(string name) => Find(name).activeSelf;
}
