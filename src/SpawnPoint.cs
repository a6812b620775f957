/*
 * Holds the used flag Room.GetSpawn sets so later draws skip this point.
 */
using UnityEngine;

public class SpawnPoint : MonoBehaviour
{
    public bool used = false;

}
