using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Drives the game as the example's host does: scene 0 from the start, loaded at the next frame,
/// then frames of 0.02 s.
/// </summary>
static class Play
{
    public static void Load(int seed)
    {
        Random.InitState(seed);
        SceneManager.AddScene(0, GameStart.BuildScene);
        SceneManager.LoadScene(0);
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.RunFrame(0.02f);
        }
    }

    public static T Find<T>()
    {
        return Object.FindObjectsOfType<T>()[0];
    }
}
