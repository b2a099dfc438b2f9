using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    // Job 1: no controller disables New Game and relabels it; a click does nothing.
    [Fact]
    public void NoControllerDisablesNewGame()
    {
        Load("menumain");
        Assert.False(Find("ButtonNewGame").GetComponent<Button>().enabled);
        Assert.Equal("NO CONTROLLER FOUND", Find("ButtonNewGame").GetComponentInChildren<Text>().text);
        Click("ButtonNewGame");
        Engine.Frames(2);
        Assert.Equal(0, Printed("scene menunewgame"));
    }

    // Job 1: an empty controller name does not count.
    [Fact]
    public void EmptyControllerNameIsNotCounted()
    {
        Engine.Joysticks.Add("");
        Load("menumain");
        Assert.False(Find("ButtonNewGame").GetComponent<Button>().enabled);
    }

    // Jobs 1 and 2: one controller keeps New Game; it sets the ids, clicks and loads menunewgame.
    [Fact]
    public void NewGameSetsPlayersAndLoadsMenu()
    {
        Engine.Joysticks.Add("Gamepad");
        Load("menumain");
        Assert.True(Find("ButtonNewGame").GetComponent<Button>().enabled);
        Click("ButtonNewGame");
        Engine.Frames(2);
        PersistentGameMgr manager = PersistentGameMgr.Instance;
        Assert.Equal((1, 2, 2), (manager.JakePlayerId, manager.OlliePlayerId, manager.playerUsesMouseKbd));
        Assert.Equal(1, Printed("sound ButtonManager: click"));
        Assert.Equal(1, Printed("scene menunewgame"));
        Assert.NotNull(Find("ButtonSwitch"));
    }

    // Job 3: Switch swaps the ids and the sprites, twice swaps back, and player 1 then moves Ollie.
    [Fact]
    public void SwitchInputSwapsPlayers()
    {
        ToNewGameMenu();
        Click("ButtonSwitch");
        Assert.Equal((2, 1), (PersistentGameMgr.Instance.JakePlayerId, PersistentGameMgr.Instance.OlliePlayerId));
        Assert.Equal((200f, -200f), (Find("JakeSprite").transform.position.x, Find("OllieSprite").transform.position.x));
        Click("ButtonSwitch");
        Assert.Equal((1, 2), (PersistentGameMgr.Instance.JakePlayerId, PersistentGameMgr.Instance.OlliePlayerId));
        Assert.Equal(-200f, Find("JakeSprite").transform.position.x);
        Click("ButtonSwitch");
        Click("ButtonContinue");
        Engine.Frames(2);
        Hold("Horizontal1", 1, 10);
        Assert.Equal(-4f, Player("Jake").position.x, 2);
        Assert.True(Player("Ollie").position.x > 5.5f);
    }

    // Job 4: Continue plays the menu music and loads intro.
    [Fact]
    public void ContinuePlaysMenuMusicAndLoadsIntro()
    {
        ToNewGameMenu();
        Click("ButtonContinue");
        Engine.Frames(2);
        Assert.Equal(1, Printed("sound GameManager: menumusic"));
        Assert.Equal(1, Printed("scene intro"));
        Assert.NotNull(Find("Jake(Clone)"));
    }

    // Job 5: Back loads menumain again, and only the first GameManager survives.
    [Fact]
    public void BackKeepsOneGameManager()
    {
        ToNewGameMenu();
        PersistentGameMgr first = PersistentGameMgr.Instance;
        Click("ButtonBack");
        Engine.Frames(3);
        Assert.Equal(2, Printed("scene menumain"));
        Assert.Same(first, PersistentGameMgr.Instance);
        Assert.Single(Engine.objects, go => go.name == "GameManager");
    }

    // Job 6: Quit quits.
    [Fact]
    public void QuitEndsTheGame()
    {
        Load("menumain");
        Click("ButtonQuit");
        Assert.Equal(1, Printed("quit"));
        Assert.True(Engine.QuitRequested);
    }

    // Job 7: each track stops the other and is not restarted while it plays; StopMusic stops both.
    [Fact]
    public void MusicSwitchesTracks()
    {
        Load("menumain");
        PersistentGameMgr manager = PersistentGameMgr.Instance;
        AudioSource[] music = Find("GameManager").GetComponents<AudioSource>();
        manager.PlayGameMusic();
        manager.PlayMenuMusic();
        manager.PlayMenuMusic();
        Assert.Equal((false, true), (music[0].isPlaying, music[1].isPlaying));
        Assert.Equal(1, Printed("sound GameManager: menumusic"));
        manager.PlayGameMusic();
        Assert.Equal((true, false), (music[0].isPlaying, music[1].isPlaying));
        manager.StopMusic();
        Assert.Equal((false, false), (music[0].isPlaying, music[1].isPlaying));
    }
}
