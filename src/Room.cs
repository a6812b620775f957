/*
 * Holds one room's entrances, spawn points and spawned enemies. SpawnBoss and SpawnEnemies
 * instantiate prefabs under enemyParent at points chosen by GetSpawn, which marks each point used,
 * then set enemy.room back to this room and add the enemy to enemies. Update recomputes cleared
 * from that list every frame and lets the E key redraw the exit, while NextRoom hands off to
 * generator.
 */
using System.Collections.Generic;
using UnityEngine;

public class Room : MonoBehaviour
{
    public Enums.Direction direction;
    public bool cleared = false;
    public DungeonGeneration generator;

    [Header("Spawns")]
    public List<SpawnPoint> spawnpoints;

    [Header("Room Related")]
    public List<Entrance> entrances;
    public Entrance currentEntrance;
    public Entrance currentExit;

    [Header("Entities")]
    public Player player;
    public Transform enemyParent;
    public List<Enemy> enemies;

    public void Update()
    {
        if (Input.GetKeyDown(KeyCode.E))
            NewExit();

        // cleared is true only while enemies is empty; nothing in this class removes entries, so
        // the list has to shrink from outside for the room to count as cleared.
        if (enemies.Count == 0)
        {
            cleared = true;
            return;
        }
        else
            cleared = false;
    }

    /// <summary>
    /// Select a random entrance
    /// </summary>
    public void NewEntrance()
    {
        int i = Random.Range(0, entrances.Count);
        currentEntrance = entrances[i];
    }

    /// <summary>
    /// Selects a random exit
    /// </summary>
    public void NewExit()
    {
        // Random.Range with ints excludes the upper bound, giving 0 to Count-1. Redrawing recurses
        // until the exit differs from currentEntrance, which needs at least two entrances to end.
        int i = Random.Range(0, entrances.Count);
        currentExit = entrances[i];

        //If the entrance is the same as the exit, select a new one
        if (currentExit == currentEntrance)
            NewExit();
    }

    /// <summary>
    /// Create a new room, use it for the current exit
    /// </summary>
    public void NextRoom()
    {
        generator.SelectFromPool();
    }


    #region Spawning

    /// <summary>
    /// Spawn the boss
    /// </summary>
    public void SpawnBoss(GameObject prefab, Enums.Element element, int level)
    {
        SpawnPoint spawnpoint = GetSpawn();
        GameObject getPrefab = Instantiate(prefab, spawnpoint.transform.position, spawnpoint.transform.rotation, enemyParent);
        Enemy enemy = getPrefab.GetComponent<Enemy>();
        enemy.room = this;

        //Element
        enemy.element = element;
        enemy.level = level;

        enemy.ChangeVisuals();

        enemies.Add(enemy);
    }

    public void SpawnEnemies(GameObject prefab, int count)
    {
        int freeSpawns = 0;

        foreach (SpawnPoint spawn in spawnpoints)
        {
            if (!spawn.used)
                freeSpawns++;
        }

        // Capping count at the free points keeps GetSpawn's search terminating; asking for 5
        // enemies with 3 free points spawns 3.
        if (count > freeSpawns)
            count = freeSpawns;


        for (int i = 0; i < count; i++)
        {
            SpawnPoint spawnpoint = GetSpawn();
            GameObject getPrefab = Instantiate(prefab, spawnpoint.transform.position, spawnpoint.transform.rotation, enemyParent);
            Enemy enemy = getPrefab.GetComponent<Enemy>();
            // Level trails the player by two and is clamped to 1..10: player level 2 gives 0,
            // raised to 1; player level 15 gives 13, lowered to 10.
            enemy.level = player.level - 2;

            enemy.level = Mathf.Clamp(enemy.level, 1, 10);

            enemy.room = this;
            enemies.Add(enemy);
        }
    }

    //Get a random spawnpoint, so they are not always in the same place
    public SpawnPoint GetSpawn()
    {
        int random = Random.Range(0, spawnpoints.Count);
        SpawnPoint curSpawn = spawnpoints[random];

        // Redraws until an unused point comes up; with none left this loop never ends, so callers
        // must leave at least one free point.
        while (curSpawn.used) { random = Random.Range(0, spawnpoints.Count); curSpawn = spawnpoints[random]; }

        curSpawn = spawnpoints[random];
        spawnpoints[random].used = true;

        return curSpawn;
    }
    #endregion
}
