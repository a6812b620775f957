/*
 * Fight tests: each test loads a numbered scene, adjusts health, damage or levels, steps frames
 * and checks movement, hits, popups, experience, souls, death and element buttons. Beside is the
 * shared setup that puts a room's enemies next to the player.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class FightTests
{
    /// <summary>
    /// Walks the player into the next room and stands its enemies beside him, with a lot of health
    /// and no damage.
    /// </summary>
    static List<Enemy> Beside()
    {
        Player player = Play.WalkOn();

        for (int i = 0; i < player.room.enemies.Count; i++)
        {
            Enemy enemy = player.room.enemies[i];
            // The first enemy goes 1.5 to +x and every later one to -x, so a third enemy would
            // share a spot with the second.
            enemy.transform.position = player.transform.position + new Vector3(i == 0 ? 1.5f : -1.5f, 0, 0);
            enemy.damage = 0;
            enemy.health.maxHealth = enemy.health.currentHealth = 100;
        }

        Play.Frames(1);
        // This is the room's own list, from which killed enemies drop out; callers that index it
        // across kills copy it first.
        return player.room.enemies;
    }

    [Fact]
    public void MeleeEnemyClosesInAndHitsOnceEachCooldownButNotFromAnotherRoom()
    {
        Player player = Play.Load(3, 0, 1);
        DungeonGeneration generation = Play.Find<DungeonGeneration>();
        // With zero player damage the enemy stays alive, and the long regeneration cooldown keeps
        // the player's health from climbing back, so each drop is exactly one hit.
        player.damage = 0;
        player.health.regenerateCooldown = 1000;
        Enemy enemy = generation.currentRooms[2].enemies[0];
        Enemy other = generation.currentRooms[3].enemies[0];
        Play.WalkOn();
        Play.Frames(1);

        float distance = Vector3.Distance(enemy.transform.position, player.transform.position);
        // A point that far along the enemy's forward lands on the player, so the enemy faces him;
        // one frame later it must be at least 0.03 closer.
        Assert.True(Vector3.Distance(enemy.transform.position + enemy.transform.forward * distance, player.transform.position) < 0.01f);
        Vector3 start = enemy.transform.position;
        Play.Frames(1);
        Assert.True(Vector3.Distance(enemy.transform.position, player.transform.position) < Vector3.Distance(start, player.transform.position) - 0.03f);

        Play.Until(() => enemy.attacking, 500);
        // Placed 1.5 away, the same gap Beside uses, other must still neither move nor attack,
        // since it belongs to a different room.
        Vector3 otherPosition = other.transform.position = player.transform.position + new Vector3(0, 0, -1.5f);
        List<int> hits = new List<int>();

        for (int frame = 0; frame < 160; frame++)
        {
            float health = player.health.currentHealth;
            Play.Frames(1);

            if (player.health.currentHealth < health)
            {
                Assert.Equal(health - enemy.damage, player.health.currentHealth);
                Assert.Contains("-1", Play.Popups(Color.red));
                hits.Add(frame);
            }
        }

        // Exactly three hits land in 160 frames, 50 or 51 frames apart.
        Assert.Equal(3, hits.Count);
        Assert.InRange(hits[1] - hits[0], 50, 51);
        Assert.InRange(hits[2] - hits[1], 50, 51);
        Assert.True(Vector3.Distance(otherPosition, other.transform.position) < 0.001f);
        Assert.False(other.attacking);
    }

    [Fact]
    public void RangedEnemysProjectileHurtsThePlayerWhenItReachesHim()
    {
        Player player = Play.Load(4, 1, 1);
        player.damage = 0;
        player.health.regenerateCooldown = 1000;
        Play.WalkOn();

        Play.Until(() => Object.FindObjectsOfType<Projectile>().Length > 0, 500);
        Projectile projectile = Play.Find<Projectile>();
        float health = player.health.currentHealth;
        float distance = float.MaxValue;

        // While the projectile exists, it must get strictly nearer every frame and leave the
        // player's health untouched; the damage lands only as it disappears.
        for (int i = 0; i < 100 && Object.FindObjectsOfType<Projectile>().Length > 0; i++)
        {
            Assert.True(Vector3.Distance(projectile.transform.position, player.transform.position) < distance);
            distance = Vector3.Distance(projectile.transform.position, player.transform.position);
            Assert.Equal(health, player.health.currentHealth);
            Play.Frames(1);
        }

        Assert.Empty(Object.FindObjectsOfType<Projectile>());
        Assert.Equal(health - projectile.damage, player.health.currentHealth);
        Assert.Contains("-1", Play.Popups(Color.red));
    }

    [Fact]
    public void PlayerStopsAndHitsEachEnemyInRangeEachLoopThenRegenerates()
    {
        Player player = Play.Load(5, 0, 2);
        // At level 3, each hit takes 3 from both enemies in the same frame, and each enemy shows a
        // white -3 popup.
        player.level = 3;
        List<Enemy> enemies = Beside();
        player.health.currentHealth = 10;
        Vector3 position = player.transform.position;
        List<int> hits = new List<int>();

        for (int frame = 0; frame < 60; frame++)
        {
            Play.Frames(1);

            if (enemies[0].health.currentHealth < 100 - 3 * hits.Count)
            {
                hits.Add(frame);
                Assert.Equal(enemies[0].health.currentHealth, enemies[1].health.currentHealth);
                Assert.Equal(2 * hits.Count, Play.Popups(Color.white).FindAll(text => text == "-3").Count);
            }
        }

        Assert.Equal(100 - 3 * hits.Count, enemies[0].health.currentHealth);
        Assert.Equal(2, hits.Count);
        // The hits come 25 frames apart, the player never moves, and his 10 health does not
        // regenerate mid-fight.
        Assert.Equal(25, hits[1] - hits[0]);
        Assert.Equal(position, player.transform.position);
        Assert.Equal(10, player.health.currentHealth);

        enemies[0].health.currentHealth = enemies[1].health.currentHealth = 1;
        // Both enemies die within 30 frames. After 100 more, no white popup remains and the
        // player's health is back at its maximum.
        Play.Until(() => enemies.Count == 0, 30);
        Play.Frames(100);
        Assert.Empty(Play.Popups(Color.white));
        Assert.Equal(player.health.maxHealth, player.health.currentHealth);
    }

    [Fact]
    public void KilledEnemiesPayOutAndTheClearedRoomLetsThePlayerOn()
    {
        Player player = Play.Load(6, 0, 2);
        // The list is copied because kills remove enemies from the room's list and would shift the
        // indexes.
        List<Enemy> enemies = new List<Enemy>(Beside());
        Room room = player.room;
        // A need of 100 stops the 4 experience from a level 4 kill from raising the level.
        player.experienceNeeded = 100;
        enemies[0].level = 4;
        enemies[0].health.currentHealth = 1;

        Play.Until(() => room.enemies.Count == 1, 100);

        Assert.DoesNotContain(enemies[0], Object.FindObjectsOfType<Enemy>());
        Assert.Equal(4, player.experience);
        // One kill gives two souls among pink, green and cyan, and two of the enemy's element. It
        // leaves two fragments in the scene and sets the particle emission to the element colour
        // times 2.5.
        Assert.Equal(2, player.pinkCount + player.greenCount + player.cyanCount);
        Assert.Equal(2, new[] { player.waterCount, player.fireCount, player.lightningCount }[(int)enemies[0].element]);
        Assert.Equal(2, player.waterCount + player.fireCount + player.lightningCount);
        Assert.Equal(2, Object.FindObjectsOfType<SoulFragment>().Length);
        Color colour = new[] { Color.blue, Color.red, Color.yellow }[(int)enemies[0].element] * 2.5f;
        Assert.Equal(colour, Play.Find<ParticleSystemRenderer>().material.GetColor("_EmissionColor"));

        player.pinkCount = player.greenCount = player.cyanCount = 10;
        enemies[1].health.currentHealth = 1;
        Play.Until(() => room.enemies.Count == 0, 100);
        Play.Frames(1);

        // With pink, green and cyan at 10 each, the second kill leaves their sum at 30; the
        // cleared room then lets the player walk on.
        Assert.Equal(30, player.pinkCount + player.greenCount + player.cyanCount);
        Assert.True(room.cleared);
        Play.Until(() => player.room != room, 1000);
    }

    [Fact]
    public void AddExperienceGainsOneLevelACallDoublingTheNeedUpToThirty()
    {
        Player player = Play.Load(7);

        // Traced: 25 gives level 2 with 20 left and a need of 10, so the need was 5. Adding 0
        // spends 10 for level 3, leaving 10 and a need of 20. Adding 9 more falls short.
        player.AddExperience(25);
        Assert.Equal((2, 20, 10), (player.level, player.experience, player.experienceNeeded));
        player.AddExperience(0);
        Assert.Equal((3, 10, 20), (player.level, player.experience, player.experienceNeeded));
        player.AddExperience(9);
        Assert.Equal(3, player.level);

        player.level = 30;
        player.AddExperience(1000000);
        Assert.Equal(30, player.level);
    }

    [Fact]
    public void PlayerAtZeroHealthStartsAgainAtLevelOneInAFreshStarterRoom()
    {
        Player player = Play.Load(8, 0, 4);
        player.level = 5;
        player.health.currentHealth = 1;
        // Health cannot recover here, so the wait ends only when a new Player object replaces this
        // one.
        player.health.regenerateCooldown = 1000;

        Play.Until(() => Play.Find<Player>() != player, 1000);
        Play.Frames(1);

        Player fresh = Play.Find<Player>();
        Assert.Equal(1, fresh.level);
        Assert.Equal(fresh.health.maxHealth, fresh.health.currentHealth);
        Assert.Same(Play.Find<DungeonGeneration>().currentRooms[1], fresh.room);
        Assert.Empty(fresh.room.enemies);
        Assert.Equal(Vector3.zero, fresh.transform.position);
    }

    [Fact]
    public void WaterSoulTogglesAndDoublesHitsOnFireUntilTheLastSoul()
    {
        Player player = Play.Load(9, 0, 1);
        Play.Frames(1);
        UnityEngine.UI.Button water = Play.Button("Water");

        Assert.False(water.interactable);
        water.Click();
        Assert.False(player.elementOn);

        // Two souls and a frame enable the button. The first click turns water on with only its
        // outline and blue sword particles, the second turns it all off, and the third turns it
        // back on.
        player.waterCount = 2;
        Play.Frames(1);
        water.Click();
        Assert.True(player.elementOn && player.soulUI.waterOutline.enabled && !player.soulUI.fireOutline.enabled && !player.soulUI.lightningOutline.enabled);
        Assert.All(player.swordParticles, ps => Assert.True(ps.gameObject.activeSelf && ps.main.startColor.Equals(Color.blue)));
        water.Click();
        Assert.False(player.elementOn || player.soulUI.waterOutline.enabled);
        Assert.All(player.swordParticles, ps => Assert.False(ps.gameObject.activeSelf));
        water.Click();

        player.level = 2;
        player.damage = 3;
        Enemy enemy = Beside()[0];
        enemy.element = Enums.Element.fire;

        Play.Until(() => enemy.health.currentHealth < 100, 100);
        // 3 * 2 * 2 is damage 3 times level 2, doubled for water against fire, shown as a cyan
        // -12; each such hit spends one water soul.
        Assert.Equal(100 - 3 * 2 * 2, enemy.health.currentHealth);
        Assert.Contains("-12", Play.Popups(Color.cyan));
        Assert.Equal(1, player.waterCount);

        Play.Until(() => player.waterCount == 0, 100);
        Assert.False(player.elementOn || player.soulUI.waterOutline.enabled);
        Assert.All(player.swordParticles, ps => Assert.False(ps.gameObject.activeSelf));
    }

    [Fact]
    public void SpaceFacesTheExitOfARoomAwayFromTheOrigin()
    {
        Play.Load(10, 0, 4);
        Player player = Play.WalkOn();
        Room room = player.room;

        Input.Press(KeyCode.Space);
        Play.Frames(1);

        Vector3 exit = room.currentExit.transform.position;
        float distance = Vector3.Distance(exit, player.transform.position);
        // Because the room lies more than 10 from the origin, the point ahead of the player lands
        // on the exit only if Space faces the exit's world position.
        Assert.True(Vector3.Distance(room.transform.position, Vector3.zero) > 10);
        Assert.True(Vector3.Distance(player.transform.position + player.transform.forward * distance, exit) < 0.01f);
    }
}
