/*
 * Controls the player: it walks forward only toward a room center or, once the room is cleared,
 * toward its exit, turns toward the nearest enemy, and swings at enemies within weapon reach.
 * Souls and crystals are counted here and read by CurrencyHandler; an element can be switched on
 * to spend a soul per swing for a bonus against the weaker element. Entrance sets toCenter,
 * CenterCollider clears it, and the dungeon generator sets room.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Player : Entity
{
    public float rotationSpeed = 1f;
    public int experience;
    public int experienceNeeded = 5;
    public bool elementOn;

    public int waterCount;
    public int fireCount;
    public int lightningCount;
    public int pinkCount;
    public int greenCount;
    public int cyanCount;

    public List<ParticleSystem> swordParticles;

    public CurrencyHandler currency;

    public SelectSoul soulUI;

    [HideInInspector]
    public bool toCenter;

    public override void Update()
    {
        base.Update();

        // Regeneration runs only while not attacking; the flag read here is last frame's, since it
        // is recomputed further down.
        if (!attacking)
        {
            Movement();

            health.regenerate = true;
        } else
        {
            health.regenerate = false;
        }

        Rotation();

        attacking = false;

        for (int i = 0; i < room.enemies.Count; i++)
        {
            if (Vector3.Distance(hitbox.bounds.ClosestPoint(room.enemies[i].transform.position), room.enemies[i].hitbox.bounds.ClosestPoint(transform.position)) < weapon.attackRange)
            {
                attacking = true;
                break;
            }
            else
            {
                // Bosses count as in reach with 0.5 extra range.
                if (room.enemies[i].isBoss)
                {
                    if (Vector3.Distance(hitbox.bounds.ClosestPoint(room.enemies[i].transform.position), room.enemies[i].hitbox.bounds.ClosestPoint(transform.position)) < weapon.attackRange + 0.5f)
                    {
                        attacking = true;
                        break;
                    }
                }
            }
        }

        // Space turns the player to face the current exit at once.
        if (Input.GetKeyDown(KeyCode.Space))
        {
            Vector3 pos = room.currentExit.transform.position;

            pos.y = 0;

            transform.LookAt(pos);
        }
    }

    public override void Attack()
    {
        base.Attack();

        for (int i = 0; i < room.enemies.Count; i++)
        {
            // Base damage is damage times weapon.damage; an element bonus replaces it with damage
            // times 2, and either is multiplied by level. With damage 1, weapon 3 and level 2, a
            // plain hit deals 6 and a bonus hit 4.
            float damageToEntity = damage * weapon.damage;

            Color damageToColor = Color.white;

            if (Vector3.Distance(hitbox.bounds.ClosestPoint(room.enemies[i].transform.position), room.enemies[i].hitbox.bounds.ClosestPoint(transform.position)) < weapon.attackRange || ((room.enemies[i].isBoss) && (Vector3.Distance(hitbox.bounds.ClosestPoint(room.enemies[i].transform.position), room.enemies[i].hitbox.bounds.ClosestPoint(transform.position)) < weapon.attackRange + 0.5f)))
            {
                if (elementOn)
                {
                    // Water beats fire, fire beats lightning and lightning beats water, each only
                    // while the matching soul count is above 0.
                    if (room.enemies[i].element == Enums.Element.fire && element == Enums.Element.water && waterCount > 0)
                    {
                        damageToEntity = damage * 2;

                        damageToColor = Color.cyan;
                    } else if (room.enemies[i].element == Enums.Element.lightning && element == Enums.Element.fire && fireCount > 0)
                    {
                        damageToEntity = damage * 2;

                        damageToColor = new Color(1.0f, 0.5f, 0.0f, 1.0f);
                    } else if (room.enemies[i].element == Enums.Element.water && element == Enums.Element.lightning && lightningCount > 0)
                    {
                        damageToEntity = damage * 2;

                        damageToColor = Color.yellow;
                    }
                }
            }

            if (Vector3.Distance(hitbox.bounds.ClosestPoint(room.enemies[i].transform.position), room.enemies[i].hitbox.bounds.ClosestPoint(transform.position)) < weapon.attackRange || ((room.enemies[i].isBoss) && (Vector3.Distance(hitbox.bounds.ClosestPoint(room.enemies[i].transform.position), room.enemies[i].hitbox.bounds.ClosestPoint(transform.position)) < weapon.attackRange + 0.5f)))
            {
                int count = room.enemies.Count;

                room.enemies[i].health.ModifyHealth(-damageToEntity * level, damageToColor);

                // A killed enemy leaves the list, so the next one now stands at this index.
                if (room.enemies.Count < count)
                {
                    i--;
                }
            }
        }

        // One soul is spent per swing with the element on, whether or not anything was hit; at
        // zero the soul UI gets code 0, and with none left the element switches off and the sword
        // particles are hidden.
        if (elementOn)
        {
            if (element == Enums.Element.water && waterCount > 0)
            {
                waterCount -= 1;

                if (waterCount <= 0)
                {
                    soulUI.ChangeElement(0);
                }
            } else if (element == Enums.Element.fire && fireCount > 0)
            {
                fireCount -= 1;

                if (fireCount <= 0)
                {
                    soulUI.ChangeElement(0);
                }
            } else if (element == Enums.Element.lightning && lightningCount > 0)
            {
                lightningCount -= 1;

                if (lightningCount <= 0)
                {
                    soulUI.ChangeElement(0);
                }
            } else
            {
                elementOn = false;

                soulUI.ChangeElement(0);

                SwapParticles();
            }
        }
    }

    /// <summary>
    /// Levels up at most once per call and keeps the surplus; the need doubles each level as 5
    /// times 2^(level - 1), so 10 at level 2 and 20 at level 3. Level stops at 30 while experience
    /// keeps accumulating.
    /// </summary>
    public void AddExperience(int newExperience)
    {
        experience += newExperience;

        if (experience >= experienceNeeded)
        {
            if (level < 30)
            {
                experience -= experienceNeeded;

                level += 1;

                experienceNeeded = 5 * (int)(System.Math.Pow(2, (level - 1)));
            }
        }
    }

    public override void Movement()
    {
        base.Movement();

        // Walks only toward the center or through a cleared room; otherwise only gravity moves the
        // player.
        if (toCenter)
        {
            characterController.Move(transform.forward * Time.deltaTime * walkingSpeed);
        } else
        {
            if (room.cleared)
            {
                characterController.Move(transform.forward * Time.deltaTime * walkingSpeed);
            }
        }
    }

    public override void Rotation()
    {
        // Targets the nearest enemy and turns five times faster within 2 units; with no enemies it
        // targets the room center while toCenter holds, else the exit once the room is cleared.
        if (room.enemies.Count > 0)
        {
            float distance = 10000;

            for (int i = 0; i < room.enemies.Count; i++)
            {
                float current = Vector3.Distance(transform.position, room.enemies[i].transform.position);

                if (current < distance)
                {
                    target = room.enemies[i].transform.position - transform.position;

                    distance = current;
                }
            }

            if (distance < 2)
            {
                rotationSpeed = 5f;
            } else
            {
                rotationSpeed = 1f;
            }
        } else if (toCenter)
        {
            target = room.transform.position - transform.position;

            rotationSpeed = 1f;
        } else if (room.cleared)
        {
            target = room.currentExit.transform.position - transform.position;

            rotationSpeed = 1f;
        }

        // Flattened so the player only yaws; when no branch ran, the last target is kept.
        target.y = 0;

        Quaternion targetRotation = Quaternion.LookRotation(target);

        // The Slerp factor is deltaTime times rotationSpeed times 5, so at 60 fps and speed 1 it
        // closes about 8% of the remaining angle per frame.
        transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime * rotationSpeed * 5);
    }

    /// <summary>
    /// Any death reloads scene 0.
    /// </summary>
    public override void Die()
    {
        SceneManager.LoadScene(0);
    }

    /// <summary>
    /// Shows the sword particles tinted with the element's color while elementOn, and hides them
    /// otherwise.
    /// </summary>
    public void SwapParticles()
    {
        if (elementOn)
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

            foreach (ParticleSystem ps in swordParticles)
            {
                ps.gameObject.SetActive(true);

                ParticleSystem.MainModule mm = ps.main;

                mm.startColor = color;
            }
        } else
        {
            foreach (ParticleSystem ps in swordParticles)
            {
                ps.gameObject.SetActive(false);
            }
        }
    }
}
