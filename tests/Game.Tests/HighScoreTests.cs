/*
 * These tests run a game in which walls kill both players, load the scene it asks for (build index
 * 2) and drive name entry and the board menu with one key set per frame. The board is seeded
 * through PlayerPrefs before the game, using an int key "row,player" for the score and a string
 * key "Prow,player" for the name. Other tests call CompareScore and AddScore directly on
 * HighScoreControler's static arrays, or point PlayerPrefs at a copied file to act as a second
 * run.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The high score scene after a game has ended, and the board's rules.
/// </summary>
public class HighScoreTests
{
    /// <summary>
    /// Saves a board whose rows all hold the given score for player 1.
    /// </summary>
    static void SavedBoard(int score)
    {
        // Player 2's column gets score 0 in every row, so each row's player 2 score is 0.
        for (int row = 0; row < HighScoreControler.highScoreMaxCount; row++)
        {
            PlayerPrefs.SetInt(row + ",0", score);
            PlayerPrefs.SetInt(row + ",1", 0);
            PlayerPrefs.SetString("P" + row + ",0", "player");
            PlayerPrefs.SetString("P" + row + ",1", "player");
        }
    }

    /// <summary>
    /// Plays a game in which walls kill both players, and goes on to the scene it asks for.
    /// </summary>
    static void GameEnded()
    {
        // Play.Game stops the map's rows, so only the two blocks spawned in front of the players
        // can reach them. Reach then waits up to 3 seconds of game time for build index 2.
        Play.Game();
        Play.Spawn(Generateur.instance.block, Play.player1);
        Play.Spawn(Generateur.instance.block, Play.player2);
        Play.Reach(2, 3);
    }

    static void Keys(params KeyCode[][] frames)
    {
        foreach (KeyCode[] keys in frames)
        {
            Engine.Frame(keys);
        }
    }

    /// <summary>
    /// Each array is one frame's keys for Keys.
    /// </summary>
    static readonly KeyCode[] space = { KeyCode.Space }, keypad0 = { KeyCode.Keypad0 };

    [Fact]
    public void BothPlayersTypeTheirNamesAndTheBoardIsSaved()
    {
        SavedBoard(0);
        GameEnded();
        int[] scores = (int[])Play.scores.Clone();
        Assert.Contains("label 178,387: Enter your name", Engine.screen);
        Assert.Contains("label 1138,387: Enter your name", Engine.screen);
        Assert.Equal(66, Engine.screen.Split('\n').Count(line => line.StartsWith("button ")));
        // Space confirms for player 1 and Keypad0 for player 2. Player 1 confirms on three frames
        // and player 2 on two, which gives the three-letter and two-letter names checked below.
        Keys(space, new[] { KeyCode.D, KeyCode.RightArrow }, new[] { KeyCode.Space, KeyCode.Keypad0 }, new[] { KeyCode.W, KeyCode.DownArrow }, new[] { KeyCode.Q, KeyCode.LeftArrow }, new[] { KeyCode.Space, KeyCode.Keypad0 });
        Assert.Contains("label 178,387: azw", Engine.screen);
        Assert.Contains("label 1138,387: zq", Engine.screen);
        Keys(new[] { KeyCode.S, KeyCode.UpArrow }, new[] { KeyCode.Z, KeyCode.LeftArrow }, new[] { KeyCode.A, KeyCode.UpArrow }, space);
        Assert.Contains("label 706,360: azw: " + scores[0], Engine.screen);
        Assert.Contains("label 1118,360: zq: " + scores[1], Engine.screen);
        Assert.Equal("azw", PlayerPrefs.GetString("P0,0"));
        Assert.Equal(scores[1], PlayerPrefs.GetInt("0,1"));
        // Each column started with ten "player: 0" rows, and each new name pushes one off, so 9 +
        // 9 = 18 remain. Adding 2 gives 20.
        Assert.Equal(20, Engine.screen.Split('\n').Count(line => line.StartsWith("label ") && line.Contains(": player: 0")) + 2);
    }

    [Fact]
    public void EmptyNamesBecomeUnknowAndUnknow2()
    {
        SavedBoard(0);
        GameEnded();
        // Neither player types a letter, and each empty name is replaced by a different default.
        Keys(new[] { KeyCode.LeftArrow }, new[] { KeyCode.UpArrow }, keypad0);
        Assert.Contains("label 706,360: Unknow: ", Engine.screen);
        Assert.Contains("label 1118,360: Unknow2: ", Engine.screen);
    }

    /// <summary>
    /// Even after a game whose score ranked, earlier in the same run.
    /// </summary>
    [Fact]
    public void ScoreThatDoesNotRankShowsTheBoardAtOnce()
    {
        Play.Game();
        Play.scores[0] = 2000000;
        // Every row holds 1000000, so the prompt must not appear for this game's score.
        SavedBoard(1000000);
        GameEnded();
        Assert.DoesNotContain("Enter your name", Engine.screen);
        Assert.Contains("label 706,360: player: 1000000", Engine.screen);
        Assert.Contains("button 810,824: Retour menu", Engine.screen);
    }

    [Fact]
    public void BoardMenuGoesBackOrQuits()
    {
        SavedBoard(1000000);
        GameEnded();
        Keys(new[] { KeyCode.Return });
        Assert.Equal(0, Engine.pendingScene);
        GameEnded();
        // The moves end on the quit item, as Engine.quit shows, and quitting asks for no scene.
        Keys(new[] { KeyCode.DownArrow }, new[] { KeyCode.Z }, new[] { KeyCode.S }, keypad0);
        Assert.True(Engine.quit);
        Assert.Null(Engine.pendingScene);
    }

    /// <summary>
    /// A second run reads the saved file, and its game shows the best row as the score to beat.
    /// </summary>
    [Fact]
    public void SavedBoardIsReadBackByTheNextRun()
    {
        SavedBoard(0);
        PlayerPrefs.SetInt("0,0", 5000);
        PlayerPrefs.SetString("P0,0", "ann");
        string saved = PlayerPrefs.path;
        PlayerPrefs.path = saved + ".next";
        // The copy lets Load(1) read the board from a fresh path. The finally block restores the
        // shared path for later tests.
        File.Copy(saved, PlayerPrefs.path, true);
        try
        {
            Play.Load(1);
            Play.Frames(2);
            Assert.Contains("text NextHighScore: ann : 5000", Engine.screen);
        }
        finally
        {
            PlayerPrefs.path = saved;
        }
    }

    [Fact]
    public void AddScorePlacesTheScoreAndShiftsTheRowsBelow()
    {
        Play.Game();
        for (int row = 0; row < HighScoreControler.highScoreMaxCount; row++)
        {
            // This gives rows 900, 800 and so on down to 0.
            HighScoreControler.highScores[row] = new[] { 900 - 100 * row, 0 };
            HighScoreControler.playerNames1[row] = "p" + row;
        }
        Play.scores[0] = 850;
        Play.scores[1] = 0;
        // The running game may change the score during the frame, so 850 is set again before it is
        // compared.
        Play.Frames(1);
        Play.scores[0] = 850;
        Assert.Equal(1, HighScoreControler.CompareScore());
        HighScoreLayout.playerName = "new";
        HighScoreControler.AddScore();
        // 850 goes in at index 1, and the rows below shift down by one. The old last row, 0, drops
        // off.
        Assert.Equal(new[] { 900, 850, 800, 700, 600, 500, 400, 300, 200, 100 }, HighScoreControler.highScores.Select(r => r[0]));
        Assert.Equal(new[] { "p0", "new", "p1", "p2", "p3", "p4", "p5", "p6", "p7", "p8" }, HighScoreControler.playerNames1);

        Play.scores[0] = 100;
        HighScoreControler.needNameInHighScore = false;
        // 100 ties the last row, and a tie does not rank. CompareScore returns 10, one past the
        // last index, and leaves the flag unset. 101 ranks at index 9 and sets it.
        Assert.Equal(10, HighScoreControler.CompareScore());
        Assert.False(HighScoreControler.needNameInHighScore);
        HighScoreControler.AddScore();
        Assert.Equal(100, HighScoreControler.highScores[9][0]);
        Play.scores[0] = 101;
        Assert.Equal(9, HighScoreControler.CompareScore());
        Assert.True(HighScoreControler.needNameInHighScore);
    }

    [Fact]
    public void EraseRemovesTheLastLetterAndDoesNothingOnAnEmptyName()
    {
        SavedBoard(0);
        GameEnded();
        Keys(new[] { KeyCode.A }, space, space);
        // The appended newline makes the assertion match the whole label, so a longer name fails
        // it.
        Assert.Contains("label 178,387: \n", Engine.screen + "\n");
        Keys(new[] { KeyCode.D }, space, new[] { KeyCode.D }, space);
        Assert.Contains("label 178,387: az\n", Engine.screen + "\n");
        Keys(new[] { KeyCode.A }, new[] { KeyCode.A }, space);
        Assert.Contains("label 178,387: a\n", Engine.screen + "\n");
    }
}
