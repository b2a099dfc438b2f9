using UnityEngine;
using Xunit;

public class PlayerTests : GameTest
{
    // Job 8: through the menus the clones take the manager's numbers and the mouse player aims
    // with the mouse; both carry a hook and Ollie is fat.
    [Fact]
    public void SpawnTakesNumbersFromTheManager()
    {
        ToNewGameMenu();
        Click("ButtonSwitch");
        Click("ButtonContinue");
        Engine.Frames(2);
        Player jake = Player("Jake").GetComponent<Player>(), ollie = Player("Ollie").GetComponent<Player>();
        Assert.Equal((2, true, false), (jake.PlayerNR, jake.MouseShoot, jake.Fat));
        Assert.Equal((1, false, true), (ollie.PlayerNR, ollie.MouseShoot, ollie.Fat));
        Assert.NotNull(jake.GetComponentInChildren<Hook>());
        Assert.NotNull(ollie.GetComponentInChildren<Hook>());
    }

    // Job 8: without a manager the spawn's own number and mouse setting are used.
    [Fact]
    public void SpawnWithoutManagerUsesItsOwnValues()
    {
        Load("level1");
        Player jake = Player("Jake").GetComponent<Player>(), ollie = Player("Ollie").GetComponent<Player>();
        Assert.Equal((1, false), (jake.PlayerNR, jake.MouseShoot));
        Assert.Equal((2, true), (ollie.PlayerNR, ollie.MouseShoot));
    }

    // Job 9: Horizontal1 walks Jake at Speed, turns him, keeps z and sets Walk and OnGround.
    [Fact]
    public void HorizontalWalksAndTurns()
    {
        Load("level1");
        Engine.Axis("Horizontal1", -1);
        Engine.Frames(10);
        Transform jake = Player("Jake");
        Assert.Equal(-6f, jake.position.x, 1);
        Assert.Equal(0f, jake.position.z);
        Assert.True(jake.localScale.z < 0);
        Animator animator = jake.GetComponent<Animator>();
        Assert.True(animator.GetBool("Walk") && animator.GetBool("OnGround"));
    }

    // Job 10: Jump on the ground lifts Jake with its sound and trigger; he comes back down.
    [Fact]
    public void JumpLiftsAndGravityReturns()
    {
        Load("level1");
        Engine.Frames(2);
        Engine.Button("Jump1");
        Engine.Frames(10);
        Transform jake = Player("Jake");
        Assert.True(jake.position.y > 1);
        Assert.Equal(1, Printed("sound Jake(Clone): jump"));
        Assert.True(jake.GetComponent<Animator>().GetBool("JumpT"));
        Engine.Frames(60);
        Assert.Equal(0f, jake.position.y, 2);
    }

    // Job 11: the hook flies up to the Hookable ceiling, pulls Jake to it and he hangs until Drop.
    [Fact]
    public void GrappleHangsFromHookableBlock()
    {
        Load("level1");
        Engine.Axis("RStickVertical1", -1);
        Hold("Fire1", 1, 2);
        Transform jake = Player("Jake");
        Assert.True(jake.GetComponentInChildren<Hook>().Active);
        Engine.Frames(40);
        Assert.True(jake.GetComponent<Player>().IsHanging());
        Assert.InRange(jake.position.y, 3.9f, 4.5f);
        Assert.Equal(1, Printed("sound Jake(Clone): gunrelease"));
        Assert.NotEqual(Vector3.zero, Find("Main Camera").transform.localPosition);
        Engine.Button("Drop1");
        Engine.Frames(40);
        Assert.False(jake.GetComponent<Player>().IsHanging());
        Assert.Equal(0f, jake.position.y, 2);
    }

    // Job 11: no second shot within Constants.fireTime, and none in the air.
    [Fact]
    public void HookShotRefusedTooSoonOrInTheAir()
    {
        Load("level1");
        Engine.Axis("RStickHorizontal1", -1);
        Engine.Axis("Fire1", 1);
        Engine.Frames(70);
        Assert.Equal(1, Printed("sound Jake(Clone): gunfire"));
        Hold("Fire1", 1, 10);
        Assert.Equal(2, Printed("sound Jake(Clone): gunfire"));
        Engine.Frames(80);
        Engine.Button("Jump1");
        Engine.Frames(3);
        Hold("Fire1", 1, 20);
        Assert.Equal(2, Printed("sound Jake(Clone): gunfire"));
    }

    // Job 12: a hit on a player that is not Hookable stops the hook; so does passing MaxLength.
    [Fact]
    public void HookStopsOnMissOrMaxLength()
    {
        Load("level1");
        Engine.Axis("RStickHorizontal1", 1);
        Hold("Fire1", 1, 1);
        Hook hook = Player("Jake").GetComponentInChildren<Hook>();
        Engine.Frames(20);
        Assert.False(hook.Active);
        Assert.Equal(-4f, Player("Jake").position.x);
        Engine.Frames(80);
        Engine.Axis("RStickHorizontal1", -1);
        Hold("Fire1", 1, 1);
        Engine.Frames(20);
        Assert.True(hook.Active);
        Engine.Frames(10);
        Assert.False(hook.Active);
        Assert.Equal(1, Printed("sound Jake(Clone): gunrelease"));
    }

    // Job 13: fat Ollie's hook, aimed with the mouse, pulls Jake to him.
    [Fact]
    public void FatPlayerPullsOtherPlayer()
    {
        Load("level1");
        Engine.Frames(60);
        Camera camera = Find("Main Camera").GetComponent<Camera>();
        Engine.Mouse = camera.WorldToScreenPoint(Player("Ollie").position) + new Vector3(-100, 0, 0);
        Hold("Fire2", 1, 1);
        Engine.Frames(60);
        Assert.Equal(4f, Player("Ollie").position.x);
        Assert.True(Player("Jake").position.x > 2);
    }

    // Job 14: Drop throws the gun out and unequips; walking into it equips again and removes it.
    [Fact]
    public void DropAndPickUpGun()
    {
        Load("level1");
        Engine.Button("Drop1");
        Engine.Frames(60);
        Transform jake = Player("Jake");
        Assert.Null(jake.GetComponentInChildren<Hook>());
        Transform gun = Find("DroppedGun(Clone)").transform;
        Assert.Equal(0.25f, gun.position.y, 2);
        Assert.True(gun.position.x > 0);
        Hold("Horizontal1", 1, 40);
        Assert.Null(Find("DroppedGun(Clone)"));
        Assert.NotNull(jake.GetComponentInChildren<Hook>());
        Assert.Equal(2, Printed("sound Jake(Clone): pickuphook"));
    }

    // Job 15: Escape returns to the main menu.
    [Fact]
    public void EscapeReturnsToMenu()
    {
        Load("level1");
        Engine.Key(KeyCode.Escape);
        Engine.Frames(2);
        Assert.NotNull(Find("ButtonNewGame"));
        Assert.Null(Find("Jake(Clone)"));
    }
}
