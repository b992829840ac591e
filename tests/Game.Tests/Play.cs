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
        Application.targetFrameRate = 60;
        SceneManager.LoadScene(buildIndex);
        Engine.Frame();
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
        Frames((int)(seconds / Time.deltaTime));
    }
}
