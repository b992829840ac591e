// Stand-in for the game engine's scene manager (not the engine itself): the scene loads at the
// start of the next frame through the start program's builder for that build index.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.pendingScene = sceneBuildIndex;
        }
    }
}
