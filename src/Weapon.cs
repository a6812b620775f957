/*
 * Attack spawns the projectile prefab at shootingPoint aimed at target, sets its damage to weapon
 * damage times entityDamage (4 × 1.5 = 6), and tints its emission by color × 2.5; the prefab needs
 * Projectile and MeshRenderer components.
 */
using UnityEngine;

public class Weapon : MonoBehaviour
{
    public float attackRange;
    public float damage;
    public Transform shootingPoint;
    public bool spawnProjectile;
    public GameObject projectile;
    /// <summary>
    /// Basic attack
    /// </summary>
    /// <param name="target"></param>
    /// <param name="entityDamage"></param>
    public void Attack(Transform target, float entityDamage, Color color)
    {
        GameObject bullet = Instantiate(projectile, shootingPoint.position, shootingPoint.rotation);
        bullet.GetComponent<Projectile>().target = target;
        bullet.GetComponent<Projectile>().damage = damage * entityDamage;
        bullet.GetComponent<MeshRenderer>().material.SetColor("_EmissionColor", color * 2.5f);
    }
}
