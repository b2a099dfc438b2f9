// Test base: each test starts from a clean engine with the example's prefabs and scenes, and reads
// what the game printed.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest
{
    protected readonly StringWriter Output = new StringWriter();

    protected GameTest()
    {
        Engine.Reset();
        Scenes.Register();
        Console.SetOut(Output);
    }
}
