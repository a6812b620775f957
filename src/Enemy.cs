/*
 * Drives a hostile Entity: at Start its damage and health scale with level and, unless it is a
 * boss, it takes a random element that tints its material. Each frame it faces and walks toward
 * the player while they share a room, and attacks on a cooldown once the hitboxes are close. On
 * death it pays the player experience, crystals and souls and leaves its room's enemy list, which
 * Player.Attack depends on.
 */
using System.Collections.Generic;
using UnityEngine;

public class Enemy : Entity
{
    public SkinnedMeshRenderer meshRenderer;
    public GameObject soulFragmentPrefab;
    public int fragmentCount;
    public bool isBoss;
    public int changeMaterialIndex;
    public float scale;
    public bool isFlying;
    public GameObject visuals;

    public override void Start()
    {
        base.Start();

        // Both scale with level: level 4 gives 4 damage and 20 health.
        damage = level;

        health.maxHealth = 5 * level;
        health.currentHealth = health.maxHealth;

        // Bosses keep whatever element they already have.
        if (!isBoss)
        {
            switch (Random.Range(0, 3))
            {
                case 0:
                    element = Enums.Element.water;
                    break;
                case 1:
                    element = Enums.Element.fire;
                    break;
                case 2:
                    element = Enums.Element.lightning;
                    break;
            }
        }

        ChangeVisuals();
    }

    public void ChangeVisuals()
    {
        switch(element)
        {
            case Enums.Element.water:
                meshRenderer.materials[changeMaterialIndex].SetColor("_NewColor", Color.blue);
                break;
            case Enums.Element.fire:
                meshRenderer.materials[changeMaterialIndex].SetColor("_NewColor", Color.red);
                break;
            case Enums.Element.lightning:
                meshRenderer.materials[changeMaterialIndex].SetColor("_NewColor", Color.yellow);
                break;
        }

        if (isBoss)
        {
            // Integer division comes first: level 7 gives 7000 / 25 = 280, then 280 / 1000 + 1 =
            // 1.28, so size grows by about 0.04 per level.
            float newScale = Mathf.Floor(level * 1000 / 25) / 1000 + 1;

            transform.localScale = new Vector3(newScale, newScale, newScale);

            if (isFlying)
            {
                visuals.transform.localPosition = new Vector3(0, -0.3f, 0);
            }
        }
    }

    public override void Update()
    {
        base.Update();

        // The gap between bodies is taken from each hitbox's closest point to the other's
        // position; attacking needs the same room and a gap under the weapon's range plus 1.
        if (room.Equals(room.player.room) && Vector3.Distance(hitbox.bounds.ClosestPoint(room.player.transform.position), room.player.hitbox.bounds.ClosestPoint(transform.position)) < weapon.attackRange + 1f)
        {
            attacking = true;
        }
        else
        {
            attacking = false;
        }

        if (currentCooldown > 0)
        {
            currentCooldown -= Time.deltaTime;
        }

        // An animation-driven enemy never calls Attack here, so its hits must come from outside,
        // such as AnimationTimingHandler.Attack.
        if (!attacking)
        {
            Movement();
        }
        else
        {
            if (!attackByAnimation)
            {
                if (currentCooldown <= 0)
                {
                    Attack();

                    // The cooldown restarts only after a hit and ticks down every frame, attacking
                    // or not.
                    currentCooldown = attackCooldown;
                }
            }
        }

        Rotation();
    }

    public override void Movement()
    {
        base.Movement();

        if (room.Equals(room.player.room))
        {
            characterController.Move(transform.forward * Time.deltaTime * walkingSpeed);
        }
    }

    public override void Rotation()
    {
        if (room.Equals(room.player.room))
        {
            transform.LookAt(room.player.transform);

            // Zeroes the pitch so looking at the player never tilts the enemy.
            transform.rotation = Quaternion.Euler(0, transform.rotation.eulerAngles.y, transform.rotation.eulerAngles.z);
        }
    }

    public override void Attack()
    {
        base.Attack();

        // Melee damage goes straight to the player's health as a red hit; ranged weapons get the
        // player's transform, the damage and an element color instead.
        if (!weapon.spawnProjectile)
        {
            room.player.health.ModifyHealth(-damage, Color.red);
        } else
        {
            Color color = Color.white;

            switch (element)
            {
                case Enums.Element.water:
                    color = Color.blue;
                    break;
                case Enums.Element.fire:
                    color = Color.red;
                    break;
                case Enums.Element.lightning:
                    color = Color.yellow;
                    break;
            }

            weapon.Attack(room.player.transform, damage, color);
        }
    }

    public override void Die()
    {
        // Experience equals the enemy's level.
        room.player.AddExperience(level);

        // Leaving the list first lets Player.Attack see the count drop and step back its index.
        room.enemies.Remove(this);

        for (int i = 0; i < fragmentCount; i++)
        {
            int ranColor = Random.Range(0, 3);

            switch (ranColor)
            {
                case 0:
                    // Each crystal is capped at the player's level + 9: at level 3 a count of 11
                    // still rises to 12, then stops.
                    if (room.player.pinkCount < (room.player.level + 9))
                    {
                        room.player.pinkCount += 1;
                    }
                    break;
                case 1:
                    if (room.player.greenCount < (room.player.level + 9))
                    {
                        room.player.greenCount += 1;
                    }
                    break;
                case 2:
                    if (room.player.cyanCount < (room.player.level + 9))
                    {
                        room.player.cyanCount += 1;
                    }
                    break;
            }

            GameObject fragment = Instantiate(soulFragmentPrefab, transform.position, soulFragmentPrefab.transform.rotation);

            // Souls are not capped: each fragment adds one soul of the enemy's element and tints
            // the fragment's emission to match.
            switch (element)
            {
                case Enums.Element.water:
                    room.player.waterCount += 1;

                    fragment.GetComponent<ParticleSystemRenderer>().material.SetColor("_EmissionColor", Color.blue * 2.5f);
                    break;
                case Enums.Element.fire:
                    room.player.fireCount += 1;

                    fragment.GetComponent<ParticleSystemRenderer>().material.SetColor("_EmissionColor", Color.red * 2.5f);
                    break;
                case Enums.Element.lightning:
                    room.player.lightningCount += 1;

                    fragment.GetComponent<ParticleSystemRenderer>().material.SetColor("_EmissionColor", Color.yellow * 2.5f);
                    break;
            }
        }

        Destroy(gameObject);
    }
}
