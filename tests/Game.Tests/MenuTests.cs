/*
 * These tests check the main menu: Space on the first item asks for scene 1, Down then Space quits
 * without asking for a scene, and ten idle seconds ask for scene 3.
 */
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
        Assert.InRange(Play.Until(() => Engine.pendingScene == 3, 11), 10f, 10.1f);
    }
}
