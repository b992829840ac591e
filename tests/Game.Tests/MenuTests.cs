using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void DownThenSpaceQuits()
    {
        Play.Load(0);
        Engine.Frame(KeyCode.DownArrow);
        Engine.Frame(KeyCode.Space);
        Assert.True(Engine.quit);
        Assert.Null(Engine.pendingScene);
    }

    [Fact]
    public void SpaceAsksForTheGame()
    {
        Play.Load(0);
        Engine.Frame(KeyCode.Space);
        Assert.Equal(1, Engine.pendingScene);
        Assert.False(Engine.quit);
    }

    [Fact]
    public void TenIdleSecondsAskForTheDemo()
    {
        Play.Load(0);
        int frames = 0;
        while (Engine.pendingScene == null && frames < 700)
        {
            Engine.Frame();
            frames++;
        }
        Assert.Equal(3, Engine.pendingScene);
        Assert.InRange(frames * Time.deltaTime, 10f, 10.1f);
    }
}
