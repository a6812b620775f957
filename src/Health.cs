/*
 * Tracks an entity's health, regenerating while enabled and calling Die on the Entity of the same
 * object once health reaches zero.
 */
using UnityEngine;

public class Health : MonoBehaviour
{
    public float maxHealth;
    public float currentHealth;
    public bool regenerate;
    public float regenerateCooldown;
    public GameObject hitPrefab;

    public void Update()
    {
        if (regenerate)
        {
            if (regenerateCooldown > 0)
            {
                regenerateCooldown -= Time.deltaTime;
            }

            if (regenerateCooldown <= 0)
            {
                ModifyHealth(1);

                // One point per 0.05 s, so about 20 health per second while regenerate stays on.
                regenerateCooldown = 0.05f;
            }
        }
    }

    public void ModifyHealth(float modifier)
    {
        currentHealth += modifier;

        // Die is called before clamping, on any change that leaves health at or below 0.
        if (currentHealth <= 0)
        {
            GetComponent<Entity>().Die();
        }

        if (currentHealth > maxHealth)
        {
            currentHealth = maxHealth;
        }
    }

    public void ModifyHealth(float modifier, Color hitColor)
    {
        if (modifier < 0)
        {
            GameObject hit = Instantiate(hitPrefab, transform.position, Quaternion.identity);

            hit.GetComponent<Hit>().text.color = hitColor;
            // Shows the signed amount, so a 4 point hit reads -4.
            hit.GetComponent<Hit>().text.text = modifier.ToString();
        }

        ModifyHealth(modifier);
    }
}
