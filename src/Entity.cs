/*
 * Base for player and enemies: caches the CharacterController at Start, mirrors attacking into the
 * animator's Attacking flag each Update, and applies gravity in Movement; subclasses override the
 * rest and call these bases first.
 */
using UnityEngine;

public class Entity : MonoBehaviour
{
    public Enums.Element element;
    public int level;
    public Room room;
    public Health health;
    public float walkingSpeed = 6f;
    public float damage;
    protected CharacterController characterController;
    protected Vector3 target = Vector3.zero;
    public bool attacking;
    public float attackCooldown = 0.5f;
    protected float currentCooldown;
    public Animator animator;
    private Vector3 velocity;
    public float gravity = -9.81f;
    public Weapon weapon;
    public bool attackByAnimation;
    public Collider hitbox;

    public virtual void Start()
    {
        characterController = GetComponent<CharacterController>();
    }

    public virtual void Update()
    {
        animator.SetBool("Attacking", attacking);
    }
    public virtual void Attack()
    {

    }

    public virtual void Movement()
    {
        if (characterController.isGrounded)
        {
            velocity.y = 0;
        } else
        {
            // Only vertical speed accumulates: 0.5 s in the air at -9.81 gives about -4.9 units
            // per second, and landing resets it to 0.
            velocity.y += gravity * Time.deltaTime;
        }

        characterController.Move(velocity * Time.deltaTime);
    }

    public virtual void Rotation()
    {
        
    }

    public virtual void Die()
    {

    }
}
