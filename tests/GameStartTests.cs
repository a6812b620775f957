/*
 * Loads scene 0 with seed 1 and checks the dungeon after the first frame: pooled and active pieces
 * split into 30 rooms and 20 corridors, the player stands on current slot 1, and slots 2 and 3 are
 * active, joined exit to entrance and stocked with enemies.
 */
using UnityEngine;
using Xunit;

public class GameStartTests
{
    [Fact]
    public void SceneStartsWithThreeJoinedRoomsAndTheirEnemies()
    {
        Player player = Play.Load(1);
        DungeonGeneration generation = Play.Find<DungeonGeneration>();
        int rooms = 0;
        int corridors = 0;

        foreach (Transform holder in new[] { generation.roomPool, generation.activeRooms })
        {
            for (int i = 0; i < holder.childCount; i++)
            {
                // A piece counts as a room when it has any spawn point, otherwise as a corridor.
                if (holder.GetChild(i).GetComponent<Room>().spawnpoints.Count > 0)
                    rooms++;
                else
                    corridors++;
            }
        }

        Assert.Equal(30, rooms);
        Assert.Equal(20, corridors);
        Assert.Equal(3, generation.activeRooms.childCount);
        Assert.Null(generation.currentRooms[0]);
        Assert.Same(generation.currentRooms[1], player.room);
        Assert.Equal(0, Vector3.Distance(player.room.transform.position, player.transform.position));

        for (int i = 2; i < 4; i++)
        {
            Room room = generation.currentRooms[i];

            Assert.True(room.gameObject.activeInHierarchy);
            Assert.True(Vector3.Distance(generation.currentRooms[i - 1].currentExit.transform.position, room.currentEntrance.transform.position) < 0.001f);
            // Rooms must hold exactly 3 enemies; corridors none.
            Assert.Equal(room.spawnpoints.Count > 0 ? 3 : 0, room.enemies.Count);
        }
    }
}
