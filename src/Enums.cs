/*
 * Holds shared enums: four compass directions and three elements, whose declaration order matches
 * the 0, 1, 2 codes in SpawnBoss.
 */
using UnityEngine;

public class Enums : MonoBehaviour
{
    public enum Direction { north, east, south, west};
    public enum Element { water, fire, lightning};
}
