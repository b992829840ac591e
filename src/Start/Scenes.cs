using UnityEngine;

/// <summary>
/// Builds each scene of the build in code: its objects with their components and inspector fields.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Engine.builders[0] = Menu;
    }

    static void Menu()
    {
        new GameObject("SceneController").AddComponent<SceneController>();
    }
}
