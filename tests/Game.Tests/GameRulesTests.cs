/*
 * Starts a game with Play.Game and checks core rules on its singletons: map generation and the
 * autopilot lane queues, Score, DifficultyControl, armed collisions and MonsterReborn's revival
 * price. Each check either calls a singleton directly or advances frames with keys held.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the game rests on: the map, the score, the difficulty, fights and revival.
/// </summary>
public class GameRulesTests
{
    [Fact]
    public void EachMapBlockQueuesTimeBlockRowsOnWallFreeAdjacentLanes()
    {
        Play.Game();
        GenerateurModel model = GenerateurModel.instance;
        AutoPilot.autoPilotBufferP1.Clear();
        AutoPilot.autoPilotBufferP2.Clear();
        // The last lanes carry over between blocks, so the one-lane step rule also holds across
        // block borders; -1 marks that there is no previous row.
        int last1 = -1, last2 = -1;
        for (int block = 0; block < 300; block++)
        {
            model.generate();
            Assert.Equal(model.timeBlock, AutoPilot.autoPilotBufferP1.Count);
            Assert.Equal(model.timeBlock, AutoPilot.autoPilotBufferP2.Count);
            for (int row = 0; row < model.timeBlock; row++)
            {
                int lane1 = (int)AutoPilot.autoPilotBufferP1.Dequeue();
                int lane2 = (int)AutoPilot.autoPilotBufferP2.Dequeue();
                Assert.NotEqual(lane1, lane2);
                Assert.NotEqual(GenerateurModel.rock, model.map[row, lane1]);
                Assert.NotEqual(GenerateurModel.rock, model.map[row, lane2]);
                // Lanes wrap over six. (lane - last + 7) % 6 is at most 2 only for a step of -1, 0
                // or +1: last 5 and lane 0 give 2 and pass, while last 1 and lane 4 give 4 and
                // fail.
                Assert.True(last1 < 0 || (lane1 - last1 + 7) % 6 <= 2);
                Assert.True(last2 < 0 || (lane2 - last2 + 7) % 6 <= 2);
                (last1, last2) = (lane1, lane2);
            }
        }
    }

    [Fact]
    public void ScoreMultipliesGainsClampsLossesAndBetrayalTakesBoth()
    {
        Play.Game();
        Score score = Score.instance;
        int[] scores = score.publicScores;
        int before = scores[0], cumulated = score.cumulatedScores[0];
        score.gainScore(0, 100);
        score.loseScore(0, 30, false);
        score.loseScore(0, 200, true);
        // Gains count ten times, so 100 adds 1000 to the cumulated score. The two losses together
        // take 500 from the public score and nothing from the cumulated one.
        Assert.Equal(before + 500, scores[0]);
        Assert.Equal(cumulated + 1000, score.cumulatedScores[0]);
        score.loseScore(0, 1000000, true);
        Assert.Equal(0, scores[0]);
        Assert.Equal(cumulated + 1000, score.maxCumulatedScore());

        before = scores[1];
        score.changeScoreMultipler(1.5f);
        score.gainScore(1, 20);
        score.resetScoreMultiplier(1.5f);
        score.gainScore(1, 20);
        // With gains scaled by ten, 20 under the 1.5 multiplier gives 300 and 20 after the reset
        // gives 200, which makes 500.
        Assert.Equal(before + 500, scores[1]);

        score.gainScore(0, 70);
        int total = scores[0] + scores[1];
        score.betrayal(1, 0);
        Assert.Equal(new[] { 0, total }, scores);
        Assert.Equal(total, score.cumulatedScores[1]);
    }

    [Fact]
    public void DifficultyFollowsTheScoreUntilATraitorLocksIt()
    {
        Play.Game();
        DifficultyControl difficulty = DifficultyControl.instance;
        difficulty.updateDifficulty(20000);
        // 20000 gives 60 + 12.5 ln 11, about 89.97. The boost then yields 134 rather than 134.96,
        // and ending it yields 89, so the asserts expect whole speeds after each change.
        Assert.Equal(60 + 12.5f * Mathf.Log(11), difficulty.objectMovingSpeed, 3);
        Assert.Equal(32 - 20000 / 15000f, difficulty.gapBetweenObjects, 3);
        Assert.Equal(32, difficulty.obstacleRatio);
        difficulty.boost(1.5f);
        Assert.Equal(134, difficulty.objectMovingSpeed);
        difficulty.boostEnded(1.5f);
        Assert.Equal(89, difficulty.objectMovingSpeed);

        Play.Frames(1);
        Assert.Equal(60 + 12.5f * Mathf.Log(1 + 0.0005f * Score.instance.maxCumulatedScore()), difficulty.objectMovingSpeed, 3);
        Assert.Equal((int)(difficulty.gapBetweenObjects / (difficulty.objectMovingSpeed * Time.fixedDeltaTime)), difficulty.objectSpawnRate);

        difficulty.boost(1.5f);
        // Once player 1 is murdered the settings lock: neither the 100000 gain nor the end of the
        // boost moves the speed from 135 or the ratios from 60, 10 and 10.
        GameController.instance.playerDies(1, true);
        Score.instance.gainScore(0, 100000);
        Play.Frames(2);
        difficulty.boostEnded(1.5f);
        Assert.Equal((135f, 60, 10, 10), (difficulty.objectMovingSpeed, difficulty.obstacleRatio, difficulty.pickUpRatio, difficulty.setPieceRatio));
    }

    [Fact]
    public void ArmedPlayersBounceOffEachOther()
    {
        Play.Game();
        // Both players arm, then player 1 jumps toward lane 3. They push each other back to lanes
        // 4 and 3, and both end alive with Ki under 5.
        Play.Frames(1, KeyCode.Space, KeyCode.Return);
        Play.Frames(1, KeyCode.D);
        Play.Seconds(0.5f);
        Assert.Equal(new[] { true, true }, Play.alive);
        Assert.Equal((4, 3), (Play.Lane(Play.player1), Play.Lane(Play.player2)));
        Assert.True(Play.player1.Ki < 5 && Play.player2.Ki < 5);
    }

    [Fact]
    public void RevivalCostsHalfAboveTwentyThousandAndNeedsMoreThanTenThousand()
    {
        Play.Game();
        Play.scores[0] = 30000;
        Play.Spawn(Generateur.instance.block, Play.player2);
        // 30000 is above twenty thousand, so the prompt offers half. At exactly 10000 the offer is
        // refused and nothing is paid.
        Assert.True(Play.Until(() => Engine.screen.Contains("text MessageZone: Spend 150"), 1.5f) > 0);
        Play.scores[0] = 10000;
        MonsterReborn.instance.ressurection(0, 1);
        Assert.Equal(10000, Play.scores[0]);
        Assert.False(Play.player2.gameObject.activeInHierarchy);
        Play.scores[0] = 30000;
        MonsterReborn.instance.ressurection(0, 1);
        Assert.Equal(15000, Play.scores[0]);
        Assert.True(Play.player2.gameObject.activeInHierarchy);
    }
}
