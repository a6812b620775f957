using Func = System.Func<bool>;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Drives the game as the example's host does: scene 0 from the start, then frames of 0.02 s.
/// </summary>
static class Play
{
    /// <summary>
    /// Loads scene 0 and runs its first frame. With an enemy kind (0 melee, 1 ranged), every pooled
    /// room is first made a full room of that kind with that many free spawn points.
    /// </summary>
    public static Player Load(int seed, int enemy = -1, int freeSpawnPoints = 4)
    {
        Random.InitState(seed);
        SceneManager.AddScene(0, GameStart.BuildScene);
        SceneManager.LoadScene(0);

        if (enemy >= 0)
        {
            DungeonGeneration generation = Find<DungeonGeneration>();
            List<SpawnPoint> points = generation.roomPrefab.GetComponent<Room>().spawnpoints;

            generation.corridorPrefab = generation.corridor2Prefab = generation.roomPrefab;
            generation.enemyPrefabs.RemoveAt(1 - enemy);

            for (int i = freeSpawnPoints; i < points.Count; i++)
            {
                points[i].used = true;
            }
        }

        Frames(1);
        return Find<Player>();
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.RunFrame(0.02f);
        }
    }

    /// <summary>
    /// Runs frames until done holds, failing after most frames.
    /// </summary>
    public static void Until(Func done, int most)
    {
        for (int i = 0; !done(); i++)
        {
            Assert.True(i < most, "never happened");
            Engine.RunFrame(0.02f);
        }
    }

    /// <summary>
    /// Runs frames until the player has walked out of his room into the next one.
    /// </summary>
    public static Player WalkOn()
    {
        Player player = Find<Player>();
        Room room = player.room;

        Until(() => player.room != room, 1000);
        return player;
    }

    public static T Find<T>()
    {
        return Object.FindObjectsOfType<T>()[0];
    }

    public static Button Button(string name)
    {
        return System.Array.Find(Object.FindObjectsOfType<Button>(), b => b.gameObject.name == name);
    }

    /// <summary>
    /// The text of each hit popup on screen with that colour.
    /// </summary>
    public static List<string> Popups(Color color)
    {
        List<string> texts = new List<string>();

        foreach (Hit hit in Object.FindObjectsOfType<Hit>())
        {
            if (hit.text.color.Equals(color))
            {
                texts.Add(hit.text.text);
            }
        }

        return texts;
    }
}
