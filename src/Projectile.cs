using UnityEngine;

public class Projectile : MonoBehaviour
{
    public float speed = 10f;
    public Transform target;
    public Entity sender;
    public float damage;

    private void Update()
    {
        // Turning toward the target every frame is what makes the projectile home; if the target
        // is destroyed first, the projectile goes with it.
        if (target == null)
        {
            Destroy(this.gameObject);
            return;
        }

        transform.LookAt(target);
        transform.position += transform.forward * speed * Time.deltaTime;
    }

    private void OnTriggerEnter(Collider other)
    {
        //If the trigger is the target
        if (other.transform.Equals(target))
        {
            //Target has player component
            if (target.GetComponent<Player>() != null)
            {
                // Damage is negated because ModifyHealth adds its amount; red marks damage taken
                // by a player, white marks damage to anything else.
                target.GetComponent<Health>().ModifyHealth(-damage, Color.red);
            }
            //Target has Enemy component
            else
            {
                target.GetComponent<Health>().ModifyHealth(-damage, Color.white);
            }
            Destroy(this.gameObject);
        }
    }
}
