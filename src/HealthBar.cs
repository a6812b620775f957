/*
 * Shows a Health value on a slider whose maximum is read once at Start, holding a fixed world
 * rotation every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthBar : MonoBehaviour
{
    public Slider slider;
    public Health health;

    void Start()
    {
        slider.maxValue = health.maxHealth;
    }

    private void Update()
    {
        transform.rotation = Quaternion.Euler(-45, 45, 180);

        slider.value = health.currentHealth;
    }
}
