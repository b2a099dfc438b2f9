using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
    // Job 19: a player falling below deathMinY, or above deathMaxY, reloads the level.
    [Fact]
    public void LeavingTheDeathBandReloadsLevel()
    {
        Load("level1");
        Transform ollie = Player("Ollie");
        Hold("Horizontal2", 1, 150);
        Assert.Equal(2, Printed("scene level1"));
        Assert.False(ollie);
        Player("Jake").position = new Vector3(-4, 41, 0);
        Engine.Frames(1);
        Assert.Equal(3, Printed("scene level1"));
    }

    // Job 20: a player on the Button raises the lift with its sound, which stops at the top; off
    // the Button the lift sinks back and the sound stops at the bottom.
    [Fact]
    public void ElevatorFollowsTheButton()
    {
        Load("level1");
        Hold("Horizontal1", -1, 15);
        Engine.Frames(100);
        Transform lift = Find("Elevator").transform;
        AudioSource sound = lift.GetComponent<AudioSource>();
        Assert.True(lift.position.y > 1 && sound.isPlaying);
        Engine.Frames(100);
        Assert.Equal(5.5f, lift.position.y, 1);
        Assert.False(sound.isPlaying);
        Hold("Horizontal1", 1, 15);
        Engine.Frames(200);
        Assert.Equal(-0.5f, lift.position.y, 1);
        Assert.False(sound.isPlaying);
    }

    // Job 21: the gear ignores what is not a player, goes to the first player in and rides 2.5
    // above his head; a second player is ignored.
    [Fact]
    public void GearGoesToTheFirstPlayer()
    {
        Load("level1");
        Engine.Frames(5);
        Assert.False(Find("GearTrigger").GetComponent<Gearscript>().pickedUp);
        Hold("Horizontal2", 1, 20);
        Hold("Horizontal1", 1, 60);
        Engine.Frames(1);
        Vector3 ollie = Player("Ollie").position;
        Assert.Equal(ollie.y + 2.5f, Find("Gear").transform.position.y, 3);
        Assert.Equal(ollie.x, Find("Gear").transform.position.x, 3);
        Assert.Equal(1, Printed("sound GearTrigger: gearpickup"));
    }

    // Job 22: the gear carried into the stash drops to the floor and the Doorblock rises to 10.5
    // with its sound, then stops.
    [Fact]
    public void StashTakesTheGearAndRaisesTheDoor()
    {
        Load("level1");
        Hold("Horizontal2", 1, 45);
        Assert.Equal(1, Printed("sound Stash: geardrop"));
        Engine.Frames(150);
        Assert.Equal(0.5f, Find("Gear").transform.position.y, 2);
        Assert.Equal(10.5f, Find("Doorblock").transform.position.y, 1);
        Assert.False(Find("Stash").GetComponents<AudioSource>()[1].isPlaying);
        Assert.Equal(1, Printed("sound Stash: doorraise"));
    }

    // Job 23: touching the jewels hides them, turns on the alarm lights and the win zone, sounds
    // both alarms and drops the cage and the door.
    [Fact]
    public void JewelsSetOffTheAlarm()
    {
        Load("level2");
        Assert.Null(Find("WinCondition"));
        Hold("Horizontal2", 1, 30);
        Assert.False(Find("Jewels").GetComponent<MeshRenderer>().enabled);
        Assert.NotNull(Find("AlarmLight1"));
        Assert.NotNull(Find("AlarmLight2"));
        Assert.NotNull(Find("WinCondition"));
        Assert.Equal(1, Printed("sound Jewels: jewels") * Printed("sound Jewels: alarm"));
        Engine.Frames(150);
        Assert.InRange(Find("Cage").transform.position.y, 2.6f, 2.7f);
        Assert.InRange(Find("Doorblock").transform.position.y, 1.75f, 1.8f);
    }

    // Job 24: both players in the win zone play the level-done sound and load the next level
    // once the clip's length less one second has passed.
    [Fact]
    public void BothPlayersInWinZoneLoadNextLevel()
    {
        Load("level1");
        Player("Jake").position = new Vector3(36, 0, 0);
        Player("Ollie").position = new Vector3(40, 0, 0);
        Engine.Frames(95);
        Assert.Equal(1, Printed("sound WinCondition: leveldone"));
        Assert.Equal(0, Printed("scene level2"));
        Engine.Frames(10);
        Assert.Equal(1, Printed("scene level2"));
    }

    // Job 24: in intro the game music starts and level1 loads at once.
    [Fact]
    public void IntroWinStartsGameMusic()
    {
        ToNewGameMenu();
        Click("ButtonContinue");
        Engine.Frames(2);
        Engine.Axis("Horizontal1", 1);
        Engine.Axis("Horizontal2", 1);
        Engine.Frames(60);
        Assert.Equal(1, Printed("sound GameManager: gamemusic"));
        Assert.Equal(1, Printed("scene level1"));
    }

    // Job 24: a player who leaves before the other arrives does not count.
    [Fact]
    public void PlayerLeavingWinZoneStopsTheWin()
    {
        Load("level1");
        Player("Jake").position = new Vector3(36, 0, 0);
        Engine.Frames(2);
        Player("Jake").position = new Vector3(28, 0, 0);
        Engine.Frames(2);
        Player("Ollie").position = new Vector3(40, 0, 0);
        Engine.Frames(150);
        Assert.Equal(0, Printed("sound WinCondition: leveldone"));
        Assert.Equal(0, Printed("scene level2"));
    }
}
