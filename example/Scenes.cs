// The host's part of the example: the prefabs and scenes that the Unity editor's files would hold,
// built in code with the names and inspector values that the scripts look up.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.PostProcessing;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// The player prefabs, set by Register and handed to the spawns that Level builds, so Register
    /// must run before any level loads.
    /// </summary>
    static GameObject jake, ollie;

    /// <summary>
    /// Prefabs are built first because the players hold references to the hook, hook model and
    /// dropped gun; Engine.Scene only stores each builder, which runs when that scene is loaded.
    /// </summary>
    public static void Register()
    {
        GameObject hookModel = Engine.Prefab(() => Body("HookModel"));
        GameObject droppedGun = Engine.Prefab(() => Body("DroppedGun"));
        // This is added after Prefab returns, but the object is still marked a prefab, so the
        // engine sends this component no Awake.
        droppedGun.AddComponent<DroppedGun>();
        GameObject hook = Engine.Prefab(() =>
        {
            var root = new GameObject("Hook");
            // The Hook script and its renderer sit on the child HookBeam, under a bare root named
            // Hook.
            var beam = new GameObject("HookBeam");
            beam.transform.parent = root.transform;
            beam.AddComponent<Hook>().HookSpeed = 20;
            beam.AddComponent<MeshRenderer>().material = new Material(Shader.Find("Hook"));
            return root;
        });
        jake = Engine.Prefab(() => Player("Jake", hook, hookModel, droppedGun));
        ollie = Engine.Prefab(() => Player("Ollie", hook, hookModel, droppedGun));
        Engine.Scene("menumain", MenuMain);
        Engine.Scene("menunewgame", MenuNewGame);
        Engine.Scene("intro", () =>
        {
            Level(0);
            Win("level1", new Vector3(16, 2, 0));
        });
        Engine.Scene("level1", Level1);
        Engine.Scene("level2", Level2);
    }

    static GameObject Player(string name, GameObject hook, GameObject hookModel, GameObject droppedGun)
    {
        var go = new GameObject(name) { tag = "Player" };
        var controller = go.AddComponent<CharacterController>();
        // Height 3.5 centred at 1.75 puts the capsule's bottom at the object's origin and its top
        // at y = 3.5.
        controller.height = 3.5f;
        controller.center = new Vector3(0, 1.75f, 0);
        go.AddComponent<Animator>();
        foreach (string clip in new[] { "jump", "gunfire", "gunrelease", "pickuphook" })
        {
            Sound(go, clip);
        }
        Player player = go.AddComponent<Player>();
        player.JumpSpeed = 15;
        player.PrefabHook = hook;
        player.PrefabHookModel = hookModel;
        player.DropGunPrefab = droppedGun;
        // Hand and Shoulder are built inside the same Prefab call, so they are prefab objects too,
        // and both sit at the player's origin.
        player.HandJoint = new GameObject("Hand").transform;
        player.HandJoint.parent = go.transform;
        player.ShoulderJoint = new GameObject("Shoulder").transform;
        player.ShoulderJoint.parent = go.transform;
        return go;
    }

    static void MenuMain()
    {
        var manager = new GameObject("GameManager");
        manager.AddComponent<PersistentGameMgr>();
        // gamemusic is added first, so it is the first AudioSource on the object and menumusic the
        // second; both are 120-second loops.
        Sound(manager, "gamemusic", 120, true);
        Sound(manager, "menumusic", 120, true);
        ButtonManager buttons = Buttons();
        UIButton("ButtonNewGame", "NEW GAME", buttons.NewGameBtn);
        UIButton("ButtonQuit", "QUIT", buttons.QuitGameBtn);
    }

    static void MenuNewGame()
    {
        ButtonManager buttons = Buttons();
        new GameObject("JakeSprite", typeof(RectTransform)).transform.position = new Vector3(-200, 0, 0);
        new GameObject("OllieSprite", typeof(RectTransform)).transform.position = new Vector3(200, 0, 0);
        UIButton("ButtonSwitch", "SWITCH", buttons.SwitchInputBtn);
        // ContinueBtn takes the scene to load, so a lambda fits it to the argument-less
        // UnityAction.
        UIButton("ButtonContinue", "CONTINUE", () => buttons.ContinueBtn("intro"));
        UIButton("ButtonBack", "BACK", buttons.BackBtn);
    }

    static void Level1()
    {
        // A pit of 6 leaves the floor open from x = 20 to 26.
        GameObject camera = Level(6);
        camera.AddComponent<ScreenFX>().MatScreenFX = new Material(Shader.Find("ScreenFX"));
        Sound(camera, "bell");
        camera.AddComponent<PostProcessingBehaviour>();
        var clock = new GameObject("ClockBell");
        Sound(clock, "clockbell", 2);
        ClockBell bell = clock.AddComponent<ClockBell>();
        bell.MinTime = 5;
        bell.RandVariety = 5;
        DieConditions die = new GameObject("DieConditions").AddComponent<DieConditions>();
        die.deathMinY = -10;
        die.deathMaxY = 40;
        die.levelName = "level1";
        Solid("Ceiling", new Vector3(-4, 9, 0), new Vector3(4, 2, 4)).tag = "Hookable";
        GameObject lift = Solid("Elevator", new Vector3(-14, -0.5f, 0), new Vector3(4, 1, 4));
        Sound(lift, "lift", 1, true);
        ElevatorScript elevator = lift.AddComponent<ElevatorScript>();
        // The lift starts at y = -0.5, equal to liftBottomPos; liftTopPos is 6 units higher.
        elevator.liftBottomPos = -0.5f;
        elevator.liftTopPos = 5.5f;
        Solid("Button", new Vector3(-8, 0.5f, 0), new Vector3(2, 1, 2), true).AddComponent<ElevatorButtonScript>();
        Solid("Gear", new Vector3(8, 0.5f, 0), Vector3.one).AddComponent<Rigidbody>();
        // Centred half a unit above the gear and twice its size, this trigger spans x = 7 to 9 and
        // y = 0 to 2, enclosing the gear's 1-unit box.
        GameObject gearTrigger = Solid("GearTrigger", new Vector3(8, 1, 0), new Vector3(2, 2, 2), true);
        Sound(gearTrigger, "gearpickup");
        gearTrigger.AddComponent<Gearscript>();
        GameObject stash = Solid("Stash", new Vector3(14, 3, 0), new Vector3(2, 2, 2), true);
        Sound(stash, "geardrop");
        Sound(stash, "doorraise", 1, true);
        stash.AddComponent<stashtrigger>();
        new GameObject("Doorblock").transform.position = new Vector3(17, 9.5f, 0);
        // This exit spans x = 32 to 48, past the pit.
        Win("level2", new Vector3(40, 2, 0));
    }

    static void Level2()
    {
        Level(0);
        // Level 2's exit spans x = -24 to -8, left of both spawns, and leads back to the main
        // menu.
        Win("menumain", new Vector3(-16, 2, 0));
        GameObject jewels = Solid("Jewels", new Vector3(10, 1, 0), new Vector3(1, 2, 2), true);
        Sound(jewels, "jewels");
        Sound(jewels, "alarm", 5, true);
        jewels.AddComponent<MeshRenderer>();
        jewels.AddComponent<pickupjewels>();
        new GameObject("Cage").transform.position = new Vector3(10, 6, 0);
        new GameObject("Doorblock").transform.position = new Vector3(-10, 6, 0);
        new GameObject("AlarmLight1");
        new GameObject("AlarmLight2");
    }

    // What every level has: a floor (with a pit of the given width at x = 20), both spawns and
    // the following camera, which it returns.
    static GameObject Level(float pit)
    {
        Solid("Floor", new Vector3(-5, -0.5f, 0), new Vector3(50, 1, 10));
        // Floor spans x = -30 to 20 and FloorRight from 20 + pit to 60; e.g. pit 6 gives centre 43
        // and width 34, so FloorRight covers x = 26 to 60.
        Solid("FloorRight", new Vector3(40 + pit / 2, -0.5f, 0), new Vector3(40 - pit, 1, 10));
        Spawn(jake, -4, 1, false);
        // Jake is player 1 at x = -4 and Ollie player 2 at x = 4; only Ollie's spawn sets
        // lovesBurgers and mouseShoot.
        Spawn(ollie, 4, 2, true);
        var camera = new GameObject("Main Camera");
        camera.transform.position = new Vector3(0, 3, -20);
        camera.AddComponent<Camera>();
        camera.AddComponent<FollowCamera>().Damping = 5;
        return camera;
    }

    static void Spawn(GameObject player, float x, int id, bool isOllie)
    {
        // The spawn is named after the prefab, e.g. JakeSpawn, and placed at y = 0 on the given x.
        var go = new GameObject(player.name + "Spawn");
        go.transform.position = new Vector3(x, 0, 0);
        Spawn spawn = go.AddComponent<Spawn>();
        spawn.player = player;
        spawn.playerID = id;
        spawn.SpawnGun = true;
        spawn.lovesBurgers = isOllie;
        spawn.mouseShoot = isOllie;
    }

    static void Win(string next, Vector3 position)
    {
        // This is a 16 by 4 by 4 trigger centred on position; e.g. the intro's (16, 2, 0) covers x
        // = 8 to 24 and y = 0 to 4.
        GameObject go = Solid("WinCondition", position, new Vector3(16, 4, 4), true);
        Sound(go, "leveldone", 3);
        go.AddComponent<wincondition>().nextLevelName = next;
    }

    static ButtonManager Buttons()
    {
        var go = new GameObject("ButtonManager");
        Sound(go, "click");
        return go.AddComponent<ButtonManager>();
    }

    static void UIButton(string name, string label, UnityAction onClick)
    {
        var go = new GameObject(name, typeof(RectTransform));
        go.AddComponent<Button>().onClick.AddListener(onClick);
        // The label sits on a child named after the button plus Text, which Program's show finds
        // through GetComponentInChildren.
        var text = new GameObject(name + "Text", typeof(RectTransform));
        text.transform.parent = go.transform;
        text.AddComponent<Text>().text = label;
    }

    static GameObject Solid(string name, Vector3 position, Vector3 size, bool trigger = false)
    {
        var go = new GameObject(name);
        go.transform.position = position;
        var box = go.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = trigger;
        return go;
    }

    static GameObject Body(string name)
    {
        // A 0.5 by 0.5 by 1 box at the origin with a Rigidbody, used by both the hook model and
        // dropped gun prefabs.
        GameObject go = Solid(name, Vector3.zero, new Vector3(0.5f, 0.5f, 1));
        go.AddComponent<Rigidbody>();
        return go;
    }

    static AudioSource Sound(GameObject go, string clip, float length = 1, bool loop = false)
    {
        var source = go.AddComponent<AudioSource>();
        // A mono 44100 Hz clip of length seconds, named after the given clip string; e.g. 120
        // gives 5,292,000 samples.
        source.clip = AudioClip.Create(clip, (int)(length * 44100), 1, 44100, false);
        source.loop = loop;
        return source;
    }
}
