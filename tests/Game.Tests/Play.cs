using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the start's own scenes on the engine stand-in, one frame at a time.
/// </summary>
public static class Play
{
    public static SaiyajinController player1, player2;

    static Play()
    {
        Scenes.Register();
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "Game.Tests.PlayerPrefs.txt");
        File.Delete(PlayerPrefs.path);
    }

    /// <summary>
    /// Loads the scene and runs its first frame.
    /// </summary>
    public static void Load(int buildIndex)
    {
        Engine.quit = false;
        Engine.lastException = null;
        Application.targetFrameRate = 60;
        SceneManager.LoadScene(buildIndex);
        Engine.Frame();
        FindPlayers();
    }

    /// <summary>
    /// Runs frames until the scene asks for the build index, for at most the given game time, then
    /// loads it.
    /// </summary>
    public static void Reach(int buildIndex, float seconds)
    {
        Assert.True(Until(() => Engine.pendingScene == buildIndex, seconds) > 0);
        Engine.Frame();
        Assert.Equal(buildIndex, Engine.loadedScene);
        FindPlayers();
    }

    static void FindPlayers()
    {
        player1 = GameObject.FindGameObjectWithTag("Player1_Col")?.GetComponent<SaiyajinController>();
        player2 = GameObject.FindGameObjectWithTag("Player2_Col")?.GetComponent<SaiyajinController>();
    }

    /// <summary>
    /// Loads a scene of the test's own, built by the given builder.
    /// </summary>
    public static void Scene(Action build)
    {
        Engine.builders[99] = build;
        Load(99);
    }

    /// <summary>
    /// The game (or demo) scene with the map's rows stopped, so that only what a test spawns comes
    /// by.
    /// </summary>
    public static void Game(int buildIndex = 1)
    {
        Load(buildIndex);
        Generateur.instance.enabled = false;
    }

    public static int[] scores => Score.instance.publicScores;
    public static bool[] alive => GameController.instance.playerIsAlive;

    /// <summary>
    /// The lane CouleurPiste reads from the player's angle.
    /// </summary>
    public static int Lane(SaiyajinController player)
    {
        return Mathf.RoundToInt((player.transform.eulerAngles.z + 150) / 60) % 6;
    }

    /// <summary>
    /// Drops a copy of the prefab on the player's lane, a few units ahead.
    /// </summary>
    public static GameObject Spawn(GameObject prefab, SaiyajinController player)
    {
        return UnityEngine.Object.Instantiate(prefab, player.transform.position + new Vector3(6, 0, 0), Quaternion.identity);
    }

    public static void Frames(int count, params KeyCode[] keys)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Frame(keys);
        }
    }

    public static void Seconds(float seconds)
    {
        Frames((int)Math.Round(seconds / Time.deltaTime));
    }

    /// <summary>
    /// Runs frames until the condition holds, for at most the given game time; returns the seconds
    /// it took, or -1.
    /// </summary>
    public static float Until(Func<bool> condition, float seconds)
    {
        for (int frame = 0; frame * Time.deltaTime <= seconds; frame++)
        {
            if (condition())
            {
                return frame * Time.deltaTime;
            }
            Engine.Frame();
        }
        return -1;
    }

    /// <summary>
    /// The points a player gains per fixed step over the next few frames.
    /// </summary>
    public static float GainPerStep(int player)
    {
        int before = scores[player];
        float start = Time.fixedTime;
        Frames(12);
        return (scores[player] - before) / (float)Mathf.RoundToInt((Time.fixedTime - start) / Time.fixedDeltaTime);
    }
}
