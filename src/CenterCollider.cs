/*
 * Once a player inside this trigger has a cleared room, ends its walk toward the center by
 * clearing toCenter.
 */
using UnityEngine;

public class CenterCollider : MonoBehaviour
{
    public void OnTriggerStay(Collider other)
    {
        if (other.tag.Equals("Player"))
        {
            if (other.GetComponent<Player>().room.cleared)
            {
                other.GetComponent<Player>().toCenter = false;
            }
        }
    }
}
