using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
    // Job 20: a player on the Button raises the lift with its sound.
    [Fact]
    public void ElevatorRisesWhileAPlayerStandsOnTheButton()
    {
        Engine.Scene("lift", () =>
        {
            var button = new GameObject("Button");
            button.AddComponent<ElevatorButtonScript>();
            button.AddComponent<BoxCollider>().isTrigger = true;
            var lift = new GameObject("Elevator");
            lift.AddComponent<AudioSource>().loop = true;
            lift.AddComponent<ElevatorScript>().liftTopPos = 2;
            var player = new GameObject("Player") { tag = "Player" };
            player.transform.position = new Vector3(-3, -1, 0);
            player.AddComponent<CharacterController>();
        });
        Engine.Load("lift");
        GameObject.Find("Player").GetComponent<CharacterController>().Move(new Vector3(3, 0, 0));
        Engine.Frames(60);
        Assert.Equal(2f, GameObject.Find("Elevator").transform.position.y, 1);
        Assert.Contains("sound Elevator:", Output.ToString());
    }
}
