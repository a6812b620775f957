using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class DungeonGenerationTests
{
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
                oldRoom.currentExit = oldRoom.entrances[(exit + 3) % 4];
                Room newRoom = MakeRoom(Enums.Direction.north, Vector3.zero);
                newRoom.currentEntrance = newRoom.entrances[entrance];

                Assert.Equal((Enums.Direction)exit, oldRoom.currentExit.GetDirection());
                generation.RotateAndPlace(oldRoom, newRoom);

                Transform from = oldRoom.currentExit.transform;
                Transform to = newRoom.currentEntrance.transform;
                Assert.True(Vector3.Distance(from.position, to.position) < 0.001f, $"exit {exit}, entrance {entrance}");
                Assert.True(Vector3.Distance(from.forward, to.forward * -1) < 0.001f, $"exit {exit}, entrance {entrance}");
                Assert.Equal((Enums.Direction)((exit + 2) % 4), newRoom.currentEntrance.GetDirection());
            }
        }
    }
}
