/*
 * Each test builds its scene in code through Engine.Scene, loads it, then steps frames and checks
 * object state, label text, positions or printed log lines. The scene lambda runs during Load, so
 * the locals it assigns can only be read after Load returns. Private serialized fields are filled
 * by name through Set, and frame counts are chosen around the delays: 20 frames fall short of 0.5
 * seconds and 30 pass them.
 */
using UnityEngine;
using UnityStandardAssets.Utility;
using Xunit;

public class StandardAssetTests : GameTest
{
    // Job 25: the label shows the first object; NextCamera keeps only the next one active and wraps.
    [Fact]
    public void ActivatorMenuCyclesObjects()
    {
        GameObject[] objects = null;
        SimpleActivatorMenu menu = null;
        Engine.Scene("test", () =>
        {
            objects = new[] { new GameObject("A"), new GameObject("B"), new GameObject("C") };
            menu = new GameObject("Menu").AddComponent<SimpleActivatorMenu>();
            menu.objects = objects;
            // The label is a GUIText on the menu's own object, which the menu writes the active
            // object's name into.
            menu.camSwitchButton = menu.gameObject.AddComponent<GUIText>();
        });
        Load("test");
        Assert.Equal("A", menu.camSwitchButton.text);
        menu.NextCamera();
        Assert.Equal((false, true, false), (objects[0].activeSelf, objects[1].activeSelf, objects[2].activeSelf));
        Assert.Equal("B", menu.camSwitchButton.text);
        // With three objects, the second and third calls move the index 1 to 2 and then wrap to 0,
        // so A is active again.
        menu.NextCamera();
        menu.NextCamera();
        Assert.Equal((true, false, false), (objects[0].activeSelf, objects[1].activeSelf, objects[2].activeSelf));
        Assert.Equal("A", menu.camSwitchButton.text);
    }

    // Job 26: the camera goes behind and above its target and looks at it; without a target it stays.
    [Fact]
    public void SmoothFollowGoesBehindTarget()
    {
        Engine.Scene("test", () =>
        {
            var target = new GameObject("Target");
            target.transform.position = new Vector3(5, 1, 5);
            SmoothFollow follow = new GameObject("Follower").AddComponent<SmoothFollow>();
            // target and heightDamping are set by name; a high heightDamping lets the height
            // settle within the load frames.
            Set(follow, "target", target.transform);
            Set(follow, "heightDamping", 50f);
            // This follower has no target, so its hand-set position must survive loading
            // untouched.
            new GameObject("Idle").AddComponent<SmoothFollow>().transform.position = new Vector3(1, 2, 3);
        });
        Load("test");
        Transform camera = Find("Follower").transform;
        // The target sits at (5, 1, 5), so the expected position is 5 above it and 10 behind it on
        // z.
        Assert.Equal("(5.00, 6.00, -5.00)", camera.position.ToString());
        Vector3 look = camera.rotation * Vector3.forward, toTarget = (Find("Target").transform.position - camera.position).normalized;
        // Both vectors are compared as two-decimal strings, so tiny float differences still count
        // as equal.
        Assert.Equal(toTarget.ToString(), look.ToString());
        Assert.Equal("(1.00, 2.00, 3.00)", Find("Idle").transform.position.ToString());
    }

    // Job 27: each entry acts after its delay: activate, deactivate, destroy and reload the scene.
    [Fact]
    public void TimedActivatorActsAfterDelays()
    {
        GameObject hidden = null, shown = null, doomed = null;
        Engine.Scene("test", () =>
        {
            hidden = new GameObject("Hidden");
            hidden.SetActive(false);
            shown = new GameObject("Shown");
            doomed = new GameObject("Doomed");
            var timer = new GameObject("Timer").AddComponent<TimedObjectActivator>();
            timer.entries.entries = new[]
            {
                new TimedObjectActivator.Entry { target = hidden, action = TimedObjectActivator.Action.Activate, delay = 0.5f },
                new TimedObjectActivator.Entry { target = shown, action = TimedObjectActivator.Action.Deactivate, delay = 0.5f },
                new TimedObjectActivator.Entry { target = doomed, action = TimedObjectActivator.Action.Destroy, delay = 0.5f },
                new TimedObjectActivator.Entry { action = TimedObjectActivator.Action.ReloadLevel, delay = 1f },
            };
        });
        Load("test");
        Engine.Frames(20);
        // The bool cast uses Unity's object test, which turns false once doomed is destroyed.
        Assert.Equal((false, true, true), (hidden.activeSelf, shown.activeSelf, (bool)doomed));
        Engine.Frames(10);
        Assert.Equal((true, false, false), (hidden.activeSelf, shown.activeSelf, (bool)doomed));
        // The first print comes from the initial Load; the 1 second ReloadLevel entry has not
        // fired yet.
        Assert.Equal(1, Printed("scene test"));
        Engine.Frames(25);
        // After 55 frames in total the reload entry has fired, loading the scene a second time.
        Assert.Equal(2, Printed("scene test"));
    }

    // Job 28: the object destroys itself after m_TimeOut, first detaching its children if set.
    [Fact]
    public void TimedDestructorDetachesWhenSet()
    {
        GameObject keeper = null, keptChild = null, loser = null, lostChild = null;
        Engine.Scene("test", () =>
        {
            (keeper, keptChild) = Parent("Keeper", true);
            (loser, lostChild) = Parent("Loser", false);
        });
        Load("test");
        Engine.Frames(20);
        Assert.True(keeper && loser);
        Engine.Frames(10);
        // Destroying a parent takes its children with it, so lostChild goes too because it was
        // never detached.
        Assert.False(keeper || loser || lostChild);
        Assert.True(keptChild && keptChild.transform.parent == null);
    }

    /// <summary>
    /// Returns a parent with one child and a TimedObjectDestructor timed at 0.5 seconds, with
    /// detaching children switched on or off.
    /// </summary>
    static (GameObject, GameObject) Parent(string name, bool detach)
    {
        var parent = new GameObject(name);
        var child = new GameObject(name + "Child");
        child.transform.parent = parent.transform;
        TimedObjectDestructor destructor = parent.AddComponent<TimedObjectDestructor>();
        Set(destructor, "m_TimeOut", 0.5f);
        Set(destructor, "m_DetachChildren", detach);
        return (parent, child);
    }
}
