/*
 * Marks a doorway of a room, turns its local direction into a world direction using the room's
 * facing, and advances the dungeon when the player walks through the room's chosen exit.
 */
using UnityEngine;

public class Entrance : MonoBehaviour
{
    public Room room;

    /// <summary>
    /// Set when the player passes through, so an exit fires once; ResetToPool clears it.
    /// </summary>
    public bool used;

    public Enums.Direction direction;

    /// <summary>
    /// Turns the local direction clockwise by the room's facing: north leaves it, east turns a
    /// quarter, south half and west three quarters. Example: in a room facing east, a local south
    /// doorway faces west. The north branch assigns instead of returning, and anything unmatched
    /// falls back to north.
    /// </summary>
    public Enums.Direction GetDirection()
    {
        Enums.Direction dir = Enums.Direction.north;
        if (room.direction == Enums.Direction.north)
        {
            if (direction == Enums.Direction.north)
            {
                dir = Enums.Direction.north;
            } else if (direction == Enums.Direction.east)
            {
                dir = Enums.Direction.east;
            } else if (direction == Enums.Direction.south)
            {
                dir = Enums.Direction.south;
            } else if (direction == Enums.Direction.west)
            {
                dir = Enums.Direction.west;
            }
        } else if (room.direction == Enums.Direction.east)
        {
            if (direction == Enums.Direction.north)
            {
                return Enums.Direction.east;
            }
            else if (direction == Enums.Direction.east)
            {
                return Enums.Direction.south;
            }
            else if (direction == Enums.Direction.south)
            {
                return Enums.Direction.west;
            }
            else if (direction == Enums.Direction.west)
            {
                return Enums.Direction.north;
            }
        } else if (room.direction == Enums.Direction.south)
        {
            if (direction == Enums.Direction.north)
            {
                return Enums.Direction.south;
            }
            else if (direction == Enums.Direction.east)
            {
                return Enums.Direction.west;
            }
            else if (direction == Enums.Direction.south)
            {
                return Enums.Direction.north;
            }
            else if (direction == Enums.Direction.west)
            {
                return Enums.Direction.east;
            }
        } else if (room.direction == Enums.Direction.west)
        {
            if (direction == Enums.Direction.north)
            {
                return Enums.Direction.west;
            }
            else if (direction == Enums.Direction.east)
            {
                return Enums.Direction.north;
            }
            else if (direction == Enums.Direction.south)
            {
                return Enums.Direction.east;
            }
            else if (direction == Enums.Direction.west)
            {
                return Enums.Direction.south;
            }
        }

        return dir;
    }

    /// <summary>
    /// Only the player entering the room's current exit triggers NextRoom, and only the first time;
    /// toCenter then starts the player's walk toward a room center, which CenterCollider ends.
    /// </summary>
    public void OnTriggerEnter(Collider other)
    {
        if (other.tag.Equals("Player"))
        {
            if (room.currentExit != null)
            {
                if (room.currentExit.Equals(this))
                {
                    if (!used)
                    {
                        used = true;

                        room.NextRoom();

                        room.player.toCenter = true;
                    }
                }
            }
        }
    }
}
