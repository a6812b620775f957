/*
 * Builds an endless chain of rooms from a pool of inactive prefab instances: each new room is
 * drawn at random, turned so one of its entrances meets the newest room's exit, and filled with
 * enemies or a pending boss. currentRooms is a sliding window with the oldest room at index 0 and
 * the newest at the end. A room's parent, roomPool or activeRooms, decides whether it can be drawn
 * again. SpawnBoss only records a request that the next SelectFromPool consumes.
 */
using System.Collections.Generic;
using UnityEngine;

public class DungeonGeneration : MonoBehaviour
{
    public GameObject roomPrefab;
    public GameObject corridorPrefab;
    public GameObject corridor2Prefab;
    public Transform roomPool;
    public Transform activeRooms;
    /// <summary>
    /// Length of currentRooms, fixed at Start; CreatePool fills roomAmount - 1 slots and each later
    /// SelectFromPool shifts the window by one.
    /// </summary>
    public int roomAmount = 4;
    public Room[] currentRooms;
    public Player player;
    public List<GameObject> enemyPrefabs;
    public List<GameObject> bossPrefabs;
    /// <summary>
    /// Set by SpawnBoss and cleared once the next room gets the boss, so one request affects one
    /// room.
    /// </summary>
    public bool summoned;
    public Enums.Element bossElement;
    public int bossLevel;

    // Start is called before the first frame update
    public void Start()
    {
        currentRooms = new Room[roomAmount];
        CreatePool();
    }

    public void Update()
    {
    }

    /// <summary>
    /// Turns and places newRoom so its current entrance lands on oldRoom's current exit, facing
    /// back at it. The exit's world direction comes from GetDirection while the entrance's
    /// direction is local, and the angle makes the turned entrance point opposite the exit.
    /// newRoom.direction records that angle (0 north, 90 east, 180 south, 270 west) for later
    /// GetDirection calls. The position subtracts the entrance's localPosition, turned the same
    /// way, from the exit.
    /// </summary>
    public void RotateAndPlace(Room oldRoom, Room newRoom)
    {
        float angle = 0;
        float x = 0;
        float z = 0;

        Entrance oldExit = oldRoom.currentExit;
        Entrance newEntrance = newRoom.currentEntrance;

        if (oldExit.GetDirection() == Enums.Direction.north)
        {
            if (newEntrance.direction == Enums.Direction.north)
            {
                angle = 180;

                newRoom.direction = Enums.Direction.south;

                x = oldExit.transform.position.x + newEntrance.transform.localPosition.x;
                z = oldExit.transform.position.z + newEntrance.transform.localPosition.z;
            }
            else if (newEntrance.direction == Enums.Direction.east)
            {
                // A 90 degree Y turn maps a local offset (x, z) to (z, -x), and 270 degrees maps
                // it to (-z, x), which is why the x and z terms swap in these branches.
                angle = 90;

                newRoom.direction = Enums.Direction.east;

                x = oldExit.transform.position.x - newEntrance.transform.localPosition.z;
                z = oldExit.transform.position.z + newEntrance.transform.localPosition.x;
            } else if (newEntrance.direction == Enums.Direction.south)
            {
                angle = 0;

                newRoom.direction = Enums.Direction.north;

                x = oldExit.transform.position.x - newEntrance.transform.localPosition.x;
                z = oldExit.transform.position.z - newEntrance.transform.localPosition.z;
            } else if (newEntrance.direction == Enums.Direction.west)
            { 
                angle = 270;

                newRoom.direction = Enums.Direction.west;

                x = oldExit.transform.position.x + newEntrance.transform.localPosition.z;
                z = oldExit.transform.position.z - newEntrance.transform.localPosition.x;
            }
        } else if (oldExit.GetDirection() == Enums.Direction.east)
        {
            if (newEntrance.direction == Enums.Direction.north)
            {
                angle = 270;

                newRoom.direction = Enums.Direction.west;

                x = oldExit.transform.position.x + newEntrance.transform.localPosition.z;
                z = oldExit.transform.position.z - newEntrance.transform.localPosition.x;
            } else if (newEntrance.direction == Enums.Direction.east)
            {
                angle = 180;

                newRoom.direction = Enums.Direction.south;

                x = oldExit.transform.position.x + newEntrance.transform.localPosition.x;
                z = oldExit.transform.position.z + newEntrance.transform.localPosition.z;
            } else if (newEntrance.direction == Enums.Direction.south)
            {
                angle = 90;

                newRoom.direction = Enums.Direction.east;

                x = oldExit.transform.position.x - newEntrance.transform.localPosition.z;
                z = oldExit.transform.position.z + newEntrance.transform.localPosition.x;
            } else if (newEntrance.direction == Enums.Direction.west)
            {
                // Example: an east exit at x 10, z 4 and an entrance on the local west side at x
                // -3, z 0 need no turn; x = 10 - (-3) = 13 and z = 4, so the entrance lands back
                // on x 10, z 4.
                angle = 0;

                newRoom.direction = Enums.Direction.north;

                x = oldExit.transform.position.x - newEntrance.transform.localPosition.x;
                z = oldExit.transform.position.z - newEntrance.transform.localPosition.z;
            }
        } else if (oldExit.GetDirection() == Enums.Direction.south)
        {
            if (newEntrance.direction == Enums.Direction.north)
            {
                angle = 0;

                newRoom.direction = Enums.Direction.north;

                x = oldExit.transform.position.x - newEntrance.transform.localPosition.x;
                z = oldExit.transform.position.z - newEntrance.transform.localPosition.z;
            } else if (newEntrance.direction == Enums.Direction.east)
            {
                angle = 270;

                newRoom.direction = Enums.Direction.west;

                x = oldExit.transform.position.x + newEntrance.transform.localPosition.z;
                z = oldExit.transform.position.z - newEntrance.transform.localPosition.x;
            } else if (newEntrance.direction == Enums.Direction.south)
            {
                angle = 180;

                newRoom.direction = Enums.Direction.south;

                x = oldExit.transform.position.x + newEntrance.transform.localPosition.x;
                z = oldExit.transform.position.z + newEntrance.transform.localPosition.z;
            } else if (newEntrance.direction == Enums.Direction.west)
            {
                angle = 90;

                newRoom.direction = Enums.Direction.east;

                x = oldExit.transform.position.x - newEntrance.transform.localPosition.z;
                z = oldExit.transform.position.z + newEntrance.transform.localPosition.x;
            }
        } else if (oldExit.GetDirection() == Enums.Direction.west)
        {
            if (newEntrance.direction == Enums.Direction.north)
            {
                angle = 90;

                newRoom.direction = Enums.Direction.east;

                x = oldExit.transform.position.x - newEntrance.transform.localPosition.z;
                z = oldExit.transform.position.z + newEntrance.transform.localPosition.x;
            } else if (newEntrance.direction == Enums.Direction.east)
            {
                angle = 0;

                newRoom.direction = Enums.Direction.north;

                x = oldExit.transform.position.x - newEntrance.transform.localPosition.x;
                z = oldExit.transform.position.z - newEntrance.transform.localPosition.z;
            } else if (newEntrance.direction == Enums.Direction.south)
            {
                angle = 270;

                newRoom.direction = Enums.Direction.west;

                x = oldExit.transform.position.x + newEntrance.transform.localPosition.z;
                z = oldExit.transform.position.z - newEntrance.transform.localPosition.x;
            } else if (newEntrance.direction == Enums.Direction.west)
            {
                angle = 180;

                newRoom.direction = Enums.Direction.south;

                x = oldExit.transform.position.x + newEntrance.transform.localPosition.x;
                z = oldExit.transform.position.z + newEntrance.transform.localPosition.z;
            }
        }

        newRoom.transform.localPosition = new Vector3(x, 0, z);
        newRoom.transform.localRotation = Quaternion.Euler(0, angle, 0);
    }

    /// <summary>
    /// Instantiates 30 room, 10 corridor and 10 corridor2 objects, inactive under roomPool and each
    /// given this generator and the player. A room instance becomes the starting room in the
    /// window's last slot, and roomAmount - 2 SelectFromPool calls follow. Start must create
    /// currentRooms first.
    /// </summary>
    public void CreatePool()
    {
        for (int i = 0; i < 30; i++)
        {
            GameObject obj = Instantiate(roomPrefab, roomPool);

            obj.SetActive(false);

            obj.GetComponent<Room>().generator = this;
            obj.GetComponent<Room>().player = player;
        }

        for (int i = 0; i < 10; i++)
        {
            GameObject obj = Instantiate(corridorPrefab, roomPool);

            obj.SetActive(false);

            obj.GetComponent<Room>().generator = this;
            obj.GetComponent<Room>().player = player;
        }

        for (int i = 0; i < 10; i++)
        {
            GameObject obj = Instantiate(corridor2Prefab, roomPool);

            obj.SetActive(false);

            obj.GetComponent<Room>().generator = this;
            obj.GetComponent<Room>().player = player;
        }

        // Child 0 is the first room instance made above, as long as roomPool started empty.
        Room starterRoom = roomPool.GetChild(0).GetComponent<Room>();

        starterRoom.gameObject.SetActive(true);

        starterRoom.NewExit();

        starterRoom.transform.parent = activeRooms;

        currentRooms[roomAmount - 1] = starterRoom;

        // With roomAmount 4 this runs twice: the first call leaves [null, null, starter, A] and
        // sets player.room to null, and the second gives [null, starter, A, B] with the player in
        // the starter room.
        for (int i = 0; i < roomAmount - 2; i++)
        {
            SelectFromPool();
	    }
    }

    public void SelectFromPool()
    {
        int ran = 0;

        Room room = null;

        // A boss needs a spawn point, so draws repeat until a room with at least one turns up; the
        // loop only ends once such a room is in the pool.
        if (summoned)
        {
            bool hasRoom = false;

            while(!hasRoom)
            {
                ran = Random.Range(0, roomPool.childCount);

                room = roomPool.GetChild(ran).gameObject.GetComponent<Room>();

                if (room.spawnpoints.Count > 0)
                {
                    hasRoom = true;
                }
            }
        } else
        {
            ran = Random.Range(0, roomPool.childCount);

            room = roomPool.GetChild(ran).gameObject.GetComponent<Room>();
        }

        // The entrance must be chosen before RotateAndPlace reads currentEntrance; the exit picked
        // below is where the following room will attach.
        room.NewEntrance();

        room.gameObject.SetActive(true);

        RotateAndPlace(currentRooms[roomAmount - 1].GetComponent<Room>(), room);

        room.transform.parent = activeRooms;

        room.NewExit();

        // Slot 0 stays null until the window has filled once, so nothing is returned early on.
        if (currentRooms[0] != null)
        {
            ResetToPool(currentRooms[0]);
        }

        // Shifts each filled slot down one and skips empty ones, so the partly filled window fills
        // from the end; the last slot keeps its old value until the next line.
        for (int i = 0;  i < roomAmount - 1; i++)
        {
            if (currentRooms[i + 1] != null)
            {
                currentRooms[i] = currentRooms[i + 1];
            }
        }

        currentRooms[roomAmount - 1] = room;

        // Index 1 is the player's room: one room behind it stays loaded and roomAmount - 2 are
        // ahead.
        player.room = currentRooms[1];

        if (summoned)
        {
            int ranPrefab = Random.Range(0, bossPrefabs.Count);

            GameObject prefab = bossPrefabs[ranPrefab];

            room.SpawnBoss(prefab, bossElement, bossLevel);

            summoned = false;
        } else
        {
            int ranPrefab = Random.Range(0, enemyPrefabs.Count);

            GameObject prefab = enemyPrefabs[ranPrefab];

            room.SpawnEnemies(prefab, 3);
        }
    }

    /// <summary>
    /// Clears the used flags on the room's entrances and spawn points so they can be picked again,
    /// then deactivates the room and moves it under roomPool, where SelectFromPool can draw it.
    /// </summary>
    public void ResetToPool(Room room)
    {
        foreach (Entrance ent in room.entrances)
        {
            ent.used = false;
        }

        foreach (SpawnPoint sp in room.spawnpoints)
        {
            sp.used = false;
        }

        room.gameObject.SetActive(false);

        room.transform.parent = roomPool;
    }

    /// <summary>
    /// Records a boss request instead of spawning: codes 0, 1 and 2 map to water, fire and
    /// lightning, and any other code leaves the previous bossElement in place.
    /// </summary>
    public void SpawnBoss(int element, int level)
    {
        switch (element)
        {
            case 0:
                bossElement = Enums.Element.water;
                break;
            case 1:
                bossElement = Enums.Element.fire;
                break;
            case 2:
                bossElement = Enums.Element.lightning;
                break;
        }

        bossLevel = level;
        summoned = true;
    }
}
