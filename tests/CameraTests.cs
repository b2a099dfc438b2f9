using UnityEngine;
using Xunit;

public class CameraTests : GameTest
{
    // Job 16: the camera's parent follows the players' midpoint and zooms out with their distance;
    // key T shakes the camera and the shake dies away.
    [Fact]
    public void FollowCameraTracksAndShakes()
    {
        Load("level1");
        Engine.Frames(100);
        Vector3 parent = Find("FollowCamera").transform.position;
        Assert.Equal(0f, parent.x, 2);
        Assert.Equal(-18f, parent.z, 1);
        Engine.Key(KeyCode.T);
        Engine.Frames(1);
        Assert.True(Find("Main Camera").transform.localPosition.magnitude > 0);
        Engine.Frames(20);
        Assert.True(Find("Main Camera").transform.localPosition.magnitude < 0.02f);
    }

    // Job 17: ScreenFX feeds its material every frame, B rings the bell, the image is blitted.
    [Fact]
    public void ScreenEffectFeedsMaterialAndRipplesOnB()
    {
        Load("level1");
        Engine.Frames(10);
        Material material = Find("Main Camera").GetComponent<ScreenFX>().MatScreenFX;
        Assert.Equal(1280f / 720, material.GetFloat("_Aspect"));
        Assert.Same(material, Engine.LastBlit);
        Engine.Key(KeyCode.B);
        Engine.Frames(1);
        Assert.Equal(1, Printed("sound Main Camera: bell"));
        Assert.Equal(0.02f, material.GetFloat("_BellTime"), 3);
        Assert.Equal((0.35f, 1.5f), (material.GetVector("_BellPos").x, material.GetVector("_BellPos").y));
    }

    // Job 18: the clock bell sounds every MinTime to MinTime + RandVariety seconds and ripples from
    // BellPosition.
    [Fact]
    public void ClockBellRingsBetweenMinAndMaxTime()
    {
        Load("level1");
        Engine.Frames(1100);
        Assert.InRange(Printed("sound ClockBell: clockbell"), 2, 4);
        Vector4 position = Find("Main Camera").GetComponent<ScreenFX>().MatScreenFX.GetVector("_BellPos");
        Assert.Equal((0.3f, 1.5f), (position.x, position.y));
    }
}
