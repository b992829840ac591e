using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Does the part of the engine's editor and player: registers the scene builders, loads the menu
/// and runs the loop until Application.Quit or the end of standard input.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        SceneManager.LoadScene(0);
        Engine.Run(Console.In);
    }
}
