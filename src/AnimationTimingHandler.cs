/*
 * Relays Attack calls to the Entity on this object or a parent, found once at Start.
 */
using UnityEngine;

public class AnimationTimingHandler : MonoBehaviour
{
    private Entity entity;

    public void Start()
    {
        entity = GetComponentInParent<Entity>();
    }

    public void Attack()
    {
        entity.Attack();
    }
}
