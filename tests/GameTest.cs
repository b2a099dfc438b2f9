// Test base: each test starts from a clean engine with the example's prefabs and scenes, and reads
// what the game printed.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    readonly StringWriter output = new StringWriter(), errors = new StringWriter();

    protected GameTest()
    {
        Engine.Reset();
        Scenes.Register();
        Console.SetOut(output);
        Console.SetError(errors);
    }

    // No script may have thrown or logged an error.
    public void Dispose()
    {
        Assert.Equal("", errors.ToString());
    }

    protected static void Load(string scene)
    {
        Engine.Load(scene);
        Engine.Frames(1);
    }

    protected static GameObject Find(string name)
    {
        return GameObject.Find(name);
    }

    protected static Transform Player(string name)
    {
        return Find(name + "(Clone)").transform;
    }

    protected static void Click(string button)
    {
        Engine.Click(Find(button).GetComponent<Button>());
    }

    // From the main menu with a controller to the new game menu.
    protected static void ToNewGameMenu()
    {
        Engine.Joysticks.Add("Gamepad");
        Load("menumain");
        Click("ButtonNewGame");
        Engine.Frames(2);
    }

    // Holds an axis for some frames, then lets it go.
    protected static void Hold(string axis, float value, int frames)
    {
        Engine.Axis(axis, value);
        Engine.Frames(frames);
        Engine.Axis(axis, 0);
    }

    protected int Printed(string line)
    {
        return output.ToString().Split('\n').Count(l => l.TrimEnd() == line);
    }

    // Sets a private serialized field, as a scene file would.
    protected static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(target, value);
    }
}
