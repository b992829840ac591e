/*
 * Plays the game scene through Play with keys and timed frames, then reads what the game leaves
 * behind: lanes, scores, Ki, weapons, screen text in Engine.screen, camera rotation and scene
 * requests. Each test starts a game and sets up a case by spawning Generateur prefabs onto a
 * player or by writing scores. It then waits for time or for a condition with Play.Until and
 * asserts on the result. As used here, A and Q move player 1 one lane up and D one lane down, with
 * wrap. LeftArrow and RightArrow move player 2, Space and Return arm players 1 and 2, and N
 * accepts a revival.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// What the game scene does, through the start's scene 1 with keys pressed through the stand-in.
/// </summary>
public class GameTests
{
    /// <summary>
    /// The four challenges, by the text they put on screen; index 2 ends the challenge loop below.
    /// </summary>
    static readonly string[] challenges = { "Turn Walls Into Pickups", "Add Score for all Players", "Turn Pickups Into Walls", "Random Player Lose Random Score" };

    [Fact]
    public void RowsSpawnAndScrollFasterAsTheScoreRises()
    {
        Play.Load(1);
        float speed = DifficultyControl.instance.objectMovingSpeed;
        Play.Seconds(0.6f);
        GameObject probeTarget = GameObject.Find("ProbeTarget");
        // After 0.6 s the probe lies between 50 and 60.5 on x. One second later it must be further
        // left than 60.5 minus the starting speed, so rows move at least that far per second.
        Assert.InRange(probeTarget.transform.position.x, 50, 60.5f);
        Assert.True(Play.Until(() => GameObject.FindGameObjectsWithTag("Pickups").Concat(GameObject.FindGameObjectsWithTag("Obstacle_Col")).Any(), 5) >= 0);
        Play.Seconds(1);
        Assert.True(probeTarget.transform.position.x < 60.5f - speed);
        Assert.NotNull(GameObject.Find("Plot"));
        Assert.True(DifficultyControl.instance.objectMovingSpeed > speed);
        Assert.Null(Engine.lastException);
    }

    [Fact]
    public void PlayersJumpOneLaneAndColourIt()
    {
        Play.Game();
        Assert.Equal((4, 3), (Play.Lane(Play.player1), Play.Lane(Play.player2)));
        // A takes player 1 from lane 4 to 5, and the blue of lane 4 is read once player 1 has left
        // it.
        Play.Frames(1, KeyCode.A);
        Play.Frames(10);
        Material lane4 = GameObject.Find("piste4").GetComponent<Renderer>().material;
        float blue = lane4.color.b;
        Play.Frames(1, KeyCode.LeftArrow);
        Play.Frames(30);
        Assert.Equal((5, 4), (Play.Lane(Play.player1), Play.Lane(Play.player2)));
        // Lane 5, under player 1, ends with little blue, while lane 4, now under player 2, gains
        // more than 0.3 blue, so each player colours the lane it lands on.
        Assert.True(GameObject.Find("piste5").GetComponent<Renderer>().material.color.b < 0.3f);
        Assert.True(lane4.color.b > blue + 0.3f);
        Play.Frames(1, KeyCode.Q);
        Play.Frames(10);
        // From lane 5, Q wraps to lane 0. D then wraps back to 5, while RightArrow takes player 2
        // from 4 to 3.
        Assert.Equal(0, Play.Lane(Play.player1));
        Play.Frames(1, KeyCode.D, KeyCode.RightArrow);
        Play.Frames(10);
        Assert.Equal((5, 3), (Play.Lane(Play.player1), Play.Lane(Play.player2)));
        Assert.True((Play.player1.transform.position - new Vector3(0, 2.598f, 1.5f)).magnitude < 0.01f);
    }

    [Fact]
    public void BonbonsAndStepsScore()
    {
        Play.Game();
        int[] before = (int[])Play.scores.Clone();
        float start = Time.fixedTime;
        Play.Spawn(Generateur.instance.bonus, Play.player1);
        Play.Spawn(Generateur.instance.superBonus, Play.player2);
        Play.Seconds(0.5f);
        // Steps are counted from fixed time. For example, 0.5 s at a 0.02 s step is 25 steps and
        // 250 points, plus 200 for the bonus or 3000 for the super bonus.
        int steps = Mathf.RoundToInt((Time.fixedTime - start) / Time.fixedDeltaTime);
        Assert.Equal(before[0] + 10 * steps + 200, Play.scores[0]);
        Assert.Equal(before[1] + 10 * steps + 3000, Play.scores[1]);
    }

    /// <summary>
    /// The revived player comes back armed, is disarmed within a second of its Ki running out, and
    /// a wall then kills it.
    /// </summary>
    [Fact]
    public void WallKillsAndThePalRevivesForPoints()
    {
        Play.Game();
        Score.instance.gainScore(0, 1500);
        Play.Spawn(Generateur.instance.block, Play.player2);
        Assert.True(Play.Until(() => Engine.screen.Contains("text MessageZone: Spend 10000 pts to revive your pal?"), 1.5f) > 0);
        Assert.False(Play.player2.gameObject.activeInHierarchy);
        Assert.Equal(new[] { true, false }, Play.alive);
        int before = Play.scores[0];
        Play.Frames(1, KeyCode.N);
        // Revival costs 10000 here because the score is below twenty thousand. Up to 10 points
        // from the step in the same frame may already have been added.
        Assert.InRange(Play.scores[0], before - 10000, before - 9990);
        Assert.True(Play.player2.gameObject.activeInHierarchy);
        // The revived player returns with its collider off and counts as alive only after 1.5 to 5
        // seconds.
        Assert.False(Play.player2.GetComponent<BoxCollider>().enabled);
        Assert.InRange(Play.Until(() => Play.alive[1], 6), 1.5f, 5);
        Assert.True(Play.player2.GetComponent<BoxCollider>().enabled);
        Assert.True(Play.player2.playerWeapon.activeInHierarchy);
        Assert.True(Play.Until(() => Play.player2.Ki <= 0, 5) > 0);
        Assert.True(Play.Until(() => !Play.player2.playerWeapon.activeInHierarchy, 1) >= 0);
        Play.Spawn(Generateur.instance.block, Play.player2);
        Play.Spawn(Generateur.instance.block, Play.player1);
        Play.Reach(2, 3);
    }

    [Fact]
    public void ArmedPlayerBreaksWallsForKi()
    {
        Play.Game();
        Play.Seconds(10);
        Play.Frames(1, KeyCode.Space);
        Assert.True(Play.player1.playerWeapon.activeInHierarchy);
        // After ten seconds of play, arming leaves Ki near 80. Breaking one wall then costs about
        // 30 to 35 Ki and leaves player 1 alive.
        Assert.InRange(Play.player1.Ki, 79, 81);
        Play.Spawn(Generateur.instance.block, Play.player1);
        Play.Seconds(0.3f);
        Assert.True(Play.alive[0]);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Obstacle_Col"));
        Assert.InRange(Play.player1.Ki, 45, 50);
        // The weapon drops 4 to 5 seconds later. Space cannot rearm player 1 straight away, while
        // Return still arms player 2.
        Assert.InRange(Play.Until(() => !Play.player1.playerWeapon.activeInHierarchy, 6), 4, 5);
        Play.Frames(1, KeyCode.Space);
        Assert.False(Play.player1.playerWeapon.activeInHierarchy);
        Play.Frames(1, KeyCode.Return);
        Assert.True(Play.player2.playerWeapon.activeInHierarchy);
    }

    [Fact]
    public void ArmedPlayerBetraysTheUnarmedOne()
    {
        Play.Game();
        Score.instance.gainScore(1, 100);
        Play.Frames(1, KeyCode.Space);
        int total = Play.scores[0] + Play.scores[1];
        // D puts armed player 1 on unarmed player 2's lane 3. Player 2 dies as murdered, and its
        // score passes to player 1 with at most 400 step points on top. Speed locks at 135 and no
        // revival prompt appears.
        Play.Frames(1, KeyCode.D);
        Play.Seconds(0.3f);
        Assert.Equal(new[] { true, false }, Play.alive);
        Assert.True(GameController.instance.playerMurdered[1]);
        Assert.Equal(0, Play.scores[1]);
        Assert.InRange(Play.scores[0], total, total + 400);
        Assert.Equal(135f, DifficultyControl.instance.objectMovingSpeed);
        Assert.DoesNotContain("MessageZone", Engine.screen);
    }

    [Fact]
    public void BoostRaisesSpeedAndMultiplierForTwoAndAHalfSeconds()
    {
        Play.Game();
        float speed = DifficultyControl.instance.objectMovingSpeed;
        GameObject boost = Play.Spawn(Generateur.instance.boostObj, Play.player1);
        Play.Seconds(0.2f);
        float boosted = DifficultyControl.instance.objectMovingSpeed;
        // The lower bound truncates speed times 1.5, and a gain of 15 per step is the base 10
        // times the 1.5 multiplier.
        Assert.InRange(boosted, (int)(speed * 1.5f), speed * 1.5f + 2);
        Assert.Equal(15, Play.GainPerStep(0));
        // The boost taken is not taken again by the other player.
        boost.transform.position = Play.player2.transform.position + new Vector3(6, 0, 0);
        Play.Seconds(0.2f);
        Assert.Equal(15, Play.GainPerStep(0));
        Play.Seconds(2.5f);
        // About 2.9 s after the boost was taken, the gain is back to 10 and the speed follows the
        // score formula again.
        Assert.Equal(10, Play.GainPerStep(0));
        Assert.Equal(60 + 12.5f * Mathf.Log(1 + 0.0005f * Score.instance.maxCumulatedScore()), DifficultyControl.instance.objectMovingSpeed, 2);
    }

    /// <summary>
    /// Takes challenges until "Turn Pickups Into Walls" has come: each shows its name on both
    /// overlays for one second, and none turns itself into a wall under its taker.
    /// </summary>
    [Fact]
    public void ChallengeShowsItsNameForOneSecond()
    {
        Play.Game();
        string shown = null;
        // Single throws unless exactly one name is on screen; the loop stops as soon as index 2 is
        // shown.
        for (int i = 0; i < 100 && shown != challenges[2]; i++)
        {
            Play.Spawn(Generateur.instance.challengeObj, Play.player1);
            Play.Seconds(0.2f);
            shown = challenges.Single(c => Engine.screen.Contains(c));
            Assert.Equal(2, Engine.screen.Split('\n').Count(line => line.EndsWith(": " + shown)));
            Play.Seconds(1);
            Assert.DoesNotContain(shown, Engine.screen);
            Assert.True(Play.alive[0]);
        }
        Assert.Equal(challenges[2], shown);
    }

    [Fact]
    public void OverlaysShowScoresKiNextHighScoreWeaponAndShake()
    {
        Play.Game();
        // The first high score is set to 5000. Adding 600, which is 6000 once scaled by ten,
        // pushes player 1 past it, so the overlay switches to you : infinite.
        HighScoreControler.highScores[0] = new[] { 5000, 100 };
        HighScoreControler.playerNames1[0] = "ann";
        Play.Seconds(0.5f);
        Assert.Contains("text Score1: " + Play.scores[0], Engine.screen);
        Assert.Contains("label 384,0: " + Play.scores[0], Engine.screen);
        Assert.Contains("text Score2: " + Play.scores[1], Engine.screen);
        Assert.Contains("text NextHighScore: ann : 5000", Engine.screen);
        Score.instance.gainScore(0, 600);
        Play.Frames(1);
        Assert.Contains("text NextHighScore: you : infinite", Engine.screen);
        // The Ki bar moves 1.6 units per Ki from -162, so Ki 50 puts it at -82.
        Assert.Equal(-162 + Play.player1.Ki * 1.6f, GameObject.Find("KiBar1").transform.localPosition.x, 3);

        Image icon = GameObject.Find("WeaponIcon1").GetComponent<Image>();
        Assert.Equal(1, icon.fillAmount);
        Play.Frames(1, KeyCode.Space);
        Play.Seconds(1);
        // After arming, the icon's fill is about half at 1 s and back to full by 2.1 s.
        Assert.InRange(icon.fillAmount, 0.45f, 0.55f);
        Play.Seconds(1.1f);
        Assert.Equal(1, icon.fillAmount);

        Transform camera = GameObject.Find("Main Camera").transform;
        Play.Spawn(Generateur.instance.block, Play.player2);
        // A death shakes the camera: its rotation leaves (0, 90, 0) within 0.5 s and settles back
        // within one more second.
        Assert.True(Play.Until(() => camera.rotation.eulerAngles != new Vector3(0, 90, 0), 0.5f) > 0);
        Assert.True(Play.Until(() => camera.rotation.eulerAngles == new Vector3(0, 90, 0), 1) > 0);
    }

    [Fact]
    public void BothDeadAskForTheHighScoresOneAndAHalfSecondsLater()
    {
        Play.Game();
        Play.Spawn(Generateur.instance.block, Play.player1);
        Play.Spawn(Generateur.instance.block, Play.player2);
        Assert.True(Play.Until(() => !Play.alive[0] && !Play.alive[1], 1) > 0);
        // The request for scene 2 is timed from the second death, with 0.05 s allowed either side
        // of 1.5 s.
        Assert.InRange(Play.Until(() => Engine.pendingScene == 2, 2), 1.45f, 1.55f);
    }
}
