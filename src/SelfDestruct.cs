/*
 * Destroys its game object the set number of seconds after Start.
 */
using UnityEngine;

public class SelfDestruct : MonoBehaviour
{
    public float seconds;

    void Start()
    {
        Destroy(this.gameObject, seconds);
    }
}
