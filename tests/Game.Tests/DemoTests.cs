using UnityEngine;
using Xunit;

/// <summary>
/// The demo: the menu left idle, then the game played by the AutoPilot.
/// </summary>
public class DemoTests
{
    static void IdleMenuToDemo()
    {
        Play.Load(0);
        Play.Reach(3, 11);
    }

    /// <summary>
    /// For thirty seconds of rows both players change lanes as the map's path does and score; only a
    /// "Turn Pickups Into Walls" challenge may kill them, as it puts walls on the path.
    /// </summary>
    [Fact]
    public void AutopilotFollowsThePathForThirtySeconds()
    {
        IdleMenuToDemo();
        Assert.True(GameController.instance.demoIsRunning);
        bool[] alive = Play.alive;
        bool wallChallenge = false, moved = false;
        for (int frame = 0; frame < 30 * 60 && Engine.pendingScene == null && alive[0] && alive[1]; frame++)
        {
            Engine.Frame();
            wallChallenge |= Engine.screen.Contains("Turn Pickups Into Walls");
            moved |= Play.Lane(Play.player1) != 4 || Play.Lane(Play.player2) != 3;
        }
        Assert.True(moved);
        if (!wallChallenge)
        {
            Assert.True(alive[0] && alive[1]);
            Assert.True(Score.instance.cumulatedScores[0] > 10000 && Score.instance.cumulatedScores[1] > 10000);
        }
        Assert.Null(Engine.lastException);
    }

    [Fact]
    public void KeysDoNotMoveThePlayersButReturnToTheMenu()
    {
        IdleMenuToDemo();
        Play.Frames(1, KeyCode.A, KeyCode.LeftArrow);
        Assert.InRange(Play.Until(() => Engine.pendingScene == 0, 1), 0.45f, 0.55f);
        Assert.Equal((4, 3), (Play.Lane(Play.player1), Play.Lane(Play.player2)));
        Engine.Frame();
        Assert.Equal(0, Engine.loadedScene);
    }

    [Fact]
    public void OverlayBlinksThePrompt()
    {
        IdleMenuToDemo();
        Assert.True(Play.Until(() => Engine.screen.Contains("text MessageZone: Presse Any Key To Play"), 1) >= 0);
        Assert.True(Play.Until(() => !Engine.screen.Contains("MessageZone"), 1) > 0);
        Assert.True(Play.Until(() => Engine.screen.Contains("text MessageZone: Presse Any Key To Play"), 1) > 0);
    }

    [Fact]
    public void BothDeadReturnToTheMenu()
    {
        Play.Game(3);
        Play.Spawn(Generateur.instance.block, Play.player1);
        Play.Spawn(Generateur.instance.block, Play.player2);
        Assert.True(Play.Until(() => !Play.alive[0] && !Play.alive[1], 1) > 0);
        Assert.InRange(Play.Until(() => Engine.pendingScene == 0, 1), 0.45f, 0.55f);
    }

    /// <summary>
    /// forceDequence turns each queued lane into one lane up, one down or none, and after a lane
    /// that is not next to the last one it goes on from the queued lane.
    /// </summary>
    [Fact]
    public void ForceDequenceStepsUpDownStaysAndResyncs()
    {
        Play.Game(3);
        AutoPilot autoPilot = GameObject.Find("AutoPilot").GetComponent<AutoPilot>();
        AutoPilot.autoPilotBufferP1.Clear();
        AutoPilot.autoPilotBufferP2.Clear();
        (int, int)[] steps = { (5, 3), (4, 2), (1, 2), (2, 1) };
        (int, int)[] lanes = { (5, 3), (4, 2), (4, 2), (5, 1) };
        for (int i = 0; i < steps.Length; i++)
        {
            AutoPilot.backdoor(steps[i].Item1, steps[i].Item2);
            autoPilot.forceDequence();
            Play.Frames(10);
            Assert.Equal(lanes[i], (Play.Lane(Play.player1), Play.Lane(Play.player2)));
        }
    }
}
