using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class DungeonGenerationTests
{
    /// <summary>
    /// Side i gets Outward[i], Direction value i and a turn of 90 * i degrees about y, which in
    /// Unity's convention points its forward along Outward[i], out of the room.
    /// </summary>
    static readonly Vector3[] Outward = { new Vector3(0, 0, 1), new Vector3(1, 0, 0), new Vector3(0, 0, -1), new Vector3(-1, 0, 0) };

    /// <summary>
    /// A room turned a quarter turn per step of facing, with a doorway on each side, each turned to
    /// face out of the room.
    /// </summary>
    static Room MakeRoom(Enums.Direction facing, Vector3 position)
    {
        Room room = new GameObject("Room").AddComponent<Room>();
        room.direction = facing;
        room.entrances = new List<Entrance>();
        room.transform.position = position;
        room.transform.rotation = Quaternion.Euler(0, 90 * (int)facing, 0);

        for (int side = 0; side < 4; side++)
        {
            Entrance entrance = new GameObject("Entrance").AddComponent<Entrance>();
            entrance.transform.parent = room.transform;
            // The shift of (1, 0, 2) keeps the doorways off the room's centre; side 1, for
            // example, sits at (6, 0, 2). A placement that assumed centred doorways would leave a
            // gap.
            entrance.transform.localPosition = Outward[side] * 5 + new Vector3(1, 0, 2);
            entrance.transform.localRotation = Quaternion.Euler(0, 90 * side, 0);
            entrance.direction = (Enums.Direction)side;
            entrance.room = room;
            room.entrances.Add(entrance);
        }

        return room;
    }

    [Fact]
    public void RotateAndPlaceJoinsEveryExitToEveryEntrance()
    {
        DungeonGeneration generation = new GameObject("Generation").AddComponent<DungeonGeneration>();

        for (int exit = 0; exit < 4; exit++)
        {
            for (int entrance = 0; entrance < 4; entrance++)
            {
                Room oldRoom = MakeRoom(Enums.Direction.east, new Vector3(7, 0, -3));
                // Side (exit + 3) % 4 of a room facing east points in world direction exit, as the
                // assertion checks, so all four exit directions are tried.
                oldRoom.currentExit = oldRoom.entrances[(exit + 3) % 4];
                Room newRoom = MakeRoom(Enums.Direction.north, Vector3.zero);
                newRoom.currentEntrance = newRoom.entrances[entrance];

                Assert.Equal((Enums.Direction)exit, oldRoom.currentExit.GetDirection());
                generation.RotateAndPlace(oldRoom, newRoom);

                Transform from = oldRoom.currentExit.transform;
                Transform to = newRoom.currentEntrance.transform;
                // The joined doorways must share a point and face opposite ways, and the
                // entrance's world direction is the exit's turned two quarter turns.
                Assert.True(Vector3.Distance(from.position, to.position) < 0.001f, $"exit {exit}, entrance {entrance}");
                Assert.True(Vector3.Distance(from.forward, to.forward * -1) < 0.001f, $"exit {exit}, entrance {entrance}");
                Assert.Equal((Enums.Direction)((exit + 2) % 4), newRoom.currentEntrance.GetDirection());
            }
        }
    }

    [Fact]
    public void PlayerWalksOutOfEachClearedRoomAndTheOldestGoesBackToThePool()
    {
        Player player = Play.Load(1);
        DungeonGeneration generation = Play.Find<DungeonGeneration>();
        Room starter = player.room;
        // The player starts in index 1 of currentRooms, and indexes 2 and 3 lie ahead in walking
        // order.
        Room next = generation.currentRooms[2];
        Room newest = generation.currentRooms[3];

        Play.WalkOn();

        Assert.True(starter.currentExit.used);
        Assert.Same(next, player.room);
        Assert.True(player.toCenter);
        // Walking on appends a new room at index 3, and its entrance sits exactly on the old
        // newest room's exit.
        Assert.NotSame(newest, generation.currentRooms[3]);
        Assert.True(Vector3.Distance(newest.currentExit.transform.position, generation.currentRooms[3].currentEntrance.transform.position) < 0.001f);

        Play.Until(() => player.room != next, 3000);
        Assert.False(starter.gameObject.activeSelf);
        Play.Until(() => player.room != newest, 3000);

        // Two rooms behind the player now, next must be inactive, back under the pool, with every
        // doorway and spawn point unmarked for reuse.
        Assert.False(next.gameObject.activeSelf);
        Assert.Same(generation.roomPool, next.transform.parent);
        Assert.All(next.entrances, entrance => Assert.False(entrance.used));
        Assert.All(next.spawnpoints, point => Assert.False(point.used));
    }

    [Fact]
    public void NewRoomsGetEnemiesTwoLevelsBelowThePlayerOnTheirFreeSpawnPoints()
    {
        Player player = Play.Load(5, 0, 2);
        DungeonGeneration generation = Play.Find<DungeonGeneration>();
        Color[] colours = { Color.blue, Color.red, Color.yellow };

        // Rooms made at load hold level 1 enemies; raising the player to 7 makes the room appended
        // by walking on spawn level 5, two below.
        Assert.All(generation.currentRooms[3].enemies, enemy => Assert.Equal(1, enemy.level));
        player.level = 7;
        Play.WalkOn();
        Play.Frames(1);

        Assert.Equal(2, generation.currentRooms[3].enemies.Count);
        Assert.NotEqual(generation.currentRooms[3].enemies[0].element, generation.currentRooms[3].enemies[1].element);

        foreach (Enemy enemy in generation.currentRooms[3].enemies)
        {
            Assert.Equal(5, enemy.level);
            Assert.Equal(colours[(int)enemy.element], enemy.meshRenderer.materials[enemy.changeMaterialIndex].GetColor("_NewColor"));
        }
    }

    [Fact]
    public void EPicksANewExitThatIsNeverTheEntrance()
    {
        Play.Load(3, 0, 4);
        Room room = Play.WalkOn().room;
        HashSet<Entrance> exits = new HashSet<Entrance>();

        // Twenty presses of E, each followed by one frame, must never pick the entrance, and
        // exactly three distinct doorways must come up.
        for (int i = 0; i < 20; i++)
        {
            Input.Press(KeyCode.E);
            Play.Frames(1);
            Assert.NotSame(room.currentEntrance, room.currentExit);
            exits.Add(room.currentExit);
        }

        Assert.Equal(3, exits.Count);
    }
}
