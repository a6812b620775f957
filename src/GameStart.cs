/*
 * Builds the whole of scene 0 in code. Hit text, soul fragment, projectile, rooms, corridors and
 * enemies are made as templates under an inactive holder, followed by the live player, camera,
 * dungeon generator and canvas UI, and each component's fields are joined to the objects it needs.
 * Make, Trigger, Label and MakeButton create named objects under a parent, and Body gives the
 * player and every enemy one shared set of parts, which MakeEnemy and AttackByClip extend. The
 * order matters: the hit template, the player and the templates exist before the fields that take
 * them are filled. The player, the currency handler and the soul selector point at one another,
 * and buttons get their listeners here since the host finds them only by name.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds scene 0 as the game's scene would: the templates, the player, the camera, the dungeon
/// generator and the UI, with their fields joined. Art stays blank.
/// </summary>
public static class GameStart
{
    /// <summary>
    /// Creates the objects of scene 0.
    /// </summary>
    public static void BuildScene()
    {
        // Templates sit under an inactive holder, so they never run and their clones are active.
        Transform templates = Make("Templates", null).transform;
        // activeInHierarchy checks parents, so switching off just the holder hides every template
        // below it from the frame loop, while each template keeps its own active flag true.
        templates.gameObject.SetActive(false);

        GameObject hit = Make("Hit", templates);
        // The Hit script's text field points at the Text on the same object.
        hit.AddComponent<Hit>().text = hit.AddComponent<Text>();
        hit.AddComponent<SelfDestruct>().seconds = 1;
        hit.AddComponent<UItoCamera>().rotation = new Vector3(45, 0, 0);

        GameObject soulFragment = Make("SoulFragment", templates);
        soulFragment.AddComponent<SoulFragment>();
        soulFragment.AddComponent<ParticleSystemRenderer>().materials = new[] { new Material() };
        soulFragment.AddComponent<SelfDestruct>().seconds = 2;

        GameObject projectile = Make("Projectile", templates);
        projectile.AddComponent<Projectile>();
        // This is a small trigger box, so the frame loop's trigger pass reports the projectile's
        // overlaps.
        Trigger(projectile, new Vector3(0.3f, 0.3f, 0.3f));
        projectile.AddComponent<MeshRenderer>().materials = new[] { new Material() };

        // The player has attack range 1, weapon damage 1 and health 30. With a null parent it sits
        // at the top level, outside the inactive holder, so it runs.
        Player player = Body<Player>("Player", null, hit, 1, 1, 30);
        player.gameObject.tag = "Player";
        player.level = 1;
        player.damage = 1;
        // The player's attack clip lasts half a second.
        AttackByClip(player, 0.5f);
        player.swordParticles = new List<ParticleSystem>();

        // Two sword particle children are made under the animator's "Model" object, and each
        // starts inactive.
        for (int i = 0; i < 2; i++)
        {
            GameObject sword = Make("SwordParticles", player.animator.transform);
            sword.SetActive(false);
            player.swordParticles.Add(sword.AddComponent<ParticleSystem>());
        }

        GameObject camera = Make("Main Camera", null);
        camera.transform.position = new Vector3(0, 10, -10);
        camera.AddComponent<FollowCamera>().target = player.transform;

        // The pool and active-room holders are top-level objects, so rooms placed under them are
        // not inside the inactive template holder.
        DungeonGeneration generation = Make("DungeonGeneration", null).AddComponent<DungeonGeneration>();
        generation.roomPool = Make("RoomPool", null).transform;
        generation.activeRooms = Make("ActiveRooms", null).transform;
        // Rooms have half length 10 with four spawn points and four doorways. Corridors have half
        // length 5 and no spawn points: Corridor runs north to south, and Corridor2 joins south to
        // east.
        generation.roomPrefab = MakeRoom("Room", templates, 10, 4, Enums.Direction.north, Enums.Direction.east, Enums.Direction.south, Enums.Direction.west);
        generation.corridorPrefab = MakeRoom("Corridor", templates, 5, 0, Enums.Direction.north, Enums.Direction.south);
        generation.corridor2Prefab = MakeRoom("Corridor2", templates, 5, 0, Enums.Direction.south, Enums.Direction.east);
        generation.player = player;

        // Melee enemies reach 0.5 and ranged ones 5.
        Enemy melee = MakeEnemy("MeleeEnemy", templates, hit, soulFragment, 0.5f);
        Enemy ranged = MakeEnemy("RangedEnemy", templates, hit, soulFragment, 5);
        ranged.weapon.spawnProjectile = true;
        ranged.weapon.projectile = projectile;
        ranged.weapon.shootingPoint = Make("ShootingPoint", ranged.transform).transform;
        // The ranged enemy shoots from 1 up and 0.6 forward of its origin, and it attacks through
        // a 1 second clip.
        ranged.weapon.shootingPoint.localPosition = new Vector3(0, 1, 0.6f);
        AttackByClip(ranged, 1);
        generation.enemyPrefabs = new List<GameObject> { melee.gameObject, ranged.gameObject };

        Enemy boss = MakeEnemy("Boss", templates, hit, soulFragment, 1);
        Enemy flyingBoss = MakeEnemy("FlyingBoss", templates, hit, soulFragment, 1);
        // The chained assignment sets isBoss on both bosses but isFlying on the flying boss alone.
        // A fragmentCount of 5 replaces the 2 set by MakeEnemy.
        boss.isBoss = flyingBoss.isBoss = flyingBoss.isFlying = true;
        boss.fragmentCount = flyingBoss.fragmentCount = 5;
        // The flying boss's visuals are the "Visuals" child that MakeEnemy gave its renderer.
        flyingBoss.visuals = flyingBoss.meshRenderer.gameObject;
        generation.bossPrefabs = new List<GameObject> { boss.gameObject, flyingBoss.gameObject };

        // The UI, with the wiring a scene keeps in its buttons' onClick lists.
        Transform canvas = Make("Canvas", null).transform;

        // The currency handler and the player keep references to each other.
        CurrencyHandler currency = canvas.gameObject.AddComponent<CurrencyHandler>();
        currency.txtFire = Label("FireSouls", canvas);
        currency.txtWater = Label("WaterSouls", canvas);
        currency.txtLightning = Label("LightningSouls", canvas);
        currency.levelText = Label("Level", canvas);
        currency.player = player;
        player.currency = currency;

        SelectSoul soul = Make("SelectSoul", canvas).AddComponent<SelectSoul>();
        // The lambdas read soul only when clicked, by which time it is assigned. Fire passes 2,
        // Water 1 and Lightning 3.
        soul.btnFire = MakeButton("Fire", canvas, () => soul.ChangeElement(2));
        soul.btnWater = MakeButton("Water", canvas, () => soul.ChangeElement(1));
        soul.btnLightning = MakeButton("Lightning", canvas, () => soul.ChangeElement(3));
        soul.fireOutline = soul.btnFire.gameObject.AddComponent<Outline>();
        soul.waterOutline = soul.btnWater.gameObject.AddComponent<Outline>();
        soul.lightningOutline = soul.btnLightning.gameObject.AddComponent<Outline>();
        // Each outline sits on its own button's object, and all three start off, so the host
        // reports "none" until one is turned on.
        soul.fireOutline.enabled = soul.waterOutline.enabled = soul.lightningOutline.enabled = false;
        soul.elementWritten = Label("Element", canvas);
        soul.player = player;
        player.soulUI = soul;

        UseSummon summon = Make("UseSummon", canvas).AddComponent<UseSummon>();
        // MakeButton adds no listener for null, so Pink, Green, Cyan and Summon get none from this
        // method.
        summon.btnPink = MakeButton("Pink", canvas, null);
        summon.btnGreen = MakeButton("Green", canvas, null);
        summon.btnCyan = MakeButton("Cyan", canvas, null);
        // ResetValues is bound to this summon instance as the Reset button's listener.
        summon.reset = MakeButton("Reset", canvas, summon.ResetValues);
        summon.summon = MakeButton("Summon", canvas, null);
        // txtU, txtM and txtB are the Pink, Green and Cyan crystal labels, in that order.
        summon.txtU = Label("PinkCrystals", canvas);
        summon.txtM = Label("GreenCrystals", canvas);
        summon.txtB = Label("CyanCrystals", canvas);
        summon.summonFill = Make("SummonFill", canvas).AddComponent<Image>();
        // The summon fill starts empty.
        summon.summonFill.fillAmount = 0;
        summon.currencyH = currency;
        summon.player = player;
        summon.generation = generation;

        GameObject panel = Make("Panel", canvas);
        panel.AddComponent<Animator>();
        HideUI hide = panel.AddComponent<HideUI>();
        hide.upArrow = Make("UpArrow", panel.transform);
        hide.downArrow = Make("DownArrow", panel.transform);
        // The Hide button is not kept. Only its listener and its name reach it.
        MakeButton("Hide", canvas, hide.HidePanel);

        UIWheel wheel = Make("UIWheel", canvas).AddComponent<UIWheel>();
        wheel.wheel = Make("Wheel", wheel.transform);
        MakeButton("Summoning", canvas, wheel.Summoning);
        MakeButton("Elements", canvas, wheel.Elements);
        MakeButton("Weapon", canvas, wheel.Weapon);
    }

    static GameObject Make(string name, Transform parent)
    {
        GameObject obj = new GameObject(name);
        obj.transform.parent = parent;
        return obj;
    }

    static void Trigger(GameObject obj, Vector3 size)
    {
        BoxCollider box = obj.AddComponent<BoxCollider>();
        box.size = size;
        // The trigger pass pairs colliders only when at least one of them is a trigger, so this
        // flag is what lets these boxes raise trigger messages.
        box.isTrigger = true;
    }

    static Text Label(string name, Transform parent)
    {
        return Make(name, parent).AddComponent<Text>();
    }

    static Button MakeButton(string name, Transform parent, System.Action onClick)
    {
        Button button = Make(name, parent).AddComponent<Button>();

        // A null onClick leaves the button with no listener instead of adding a null one.
        if (onClick != null)
        {
            button.onClick.AddListener(onClick);
        }

        return button;
    }

    /// <summary>
    /// A room or corridor of the given half length, with a doorway at the middle of each named
    /// side and spawn points half way out on its diagonals.
    /// </summary>
    static GameObject MakeRoom(string name, Transform parent, float half, int spawnPoints, params Enums.Direction[] doorways)
    {
        GameObject obj = Make(name, parent);
        Room room = obj.AddComponent<Room>();
        // Each room gets fresh lists, which the loops below fill.
        room.entrances = new List<Entrance>();
        room.spawnpoints = new List<SpawnPoint>();
        room.enemies = new List<Enemy>();
        room.enemyParent = Make("Enemies", obj.transform).transform;

        GameObject center = Make("Center", obj.transform);
        center.AddComponent<CenterCollider>();
        // A 2 by 2 by 2 trigger with a CenterCollider marks the room's middle.
        Trigger(center, new Vector3(2, 2, 2));

        foreach (Enums.Direction direction in doorways)
        {
            // The enum's name is joined to "Entrance", so north gives "northEntrance".
            GameObject doorway = Make(direction + "Entrance", obj.transform);
            // The forward offset (0, 0, half) is turned by 90 degrees per step of the direction's
            // value. With half 10, value 1 gives (10, 0, 0) and value 2 gives (0, 0, -10).
            doorway.transform.localPosition = Quaternion.Euler(0, 90 * (int)direction, 0) * new Vector3(0, 0, half);
            Trigger(doorway, new Vector3(3, 2, 3));

            Entrance entrance = doorway.AddComponent<Entrance>();
            entrance.direction = direction;
            entrance.room = room;
            room.entrances.Add(entrance);
        }

        for (int i = 0; i < spawnPoints; i++)
        {
            GameObject point = Make("SpawnPoint", obj.transform);
            // Spawn point i is turned 90i + 45 degrees and placed at half / 2. With half 10, i = 0
            // gives about (3.54, 0, 3.54) and i = 1 gives about (3.54, 0, -3.54).
            point.transform.localPosition = Quaternion.Euler(0, 90 * i + 45, 0) * new Vector3(0, 0, half / 2);
            room.spawnpoints.Add(point.AddComponent<SpawnPoint>());
        }

        return obj;
    }

    /// <summary>
    /// An entity with its hitbox, health, weapon, an animator on a child and a health bar.
    /// </summary>
    static T Body<T>(string name, Transform parent, GameObject hit, float attackRange, float weaponDamage, float health) where T : Entity, new()
    {
        GameObject obj = Make(name, parent);
        T entity = obj.AddComponent<T>();

        CharacterController hitbox = obj.AddComponent<CharacterController>();
        // A capsule of height 2 centred 1 up spans y 0 to 2 above the object's origin.
        hitbox.center = new Vector3(0, 1, 0);
        hitbox.height = 2;
        hitbox.radius = 0.5f;
        entity.hitbox = hitbox;

        entity.health = obj.AddComponent<Health>();
        // Health starts full: current and maximum are both set to the given value.
        entity.health.maxHealth = entity.health.currentHealth = health;
        entity.health.hitPrefab = hit;

        entity.weapon = obj.AddComponent<Weapon>();
        entity.weapon.attackRange = attackRange;
        entity.weapon.damage = weaponDamage;

        // The animator lives on the child "Model", not on the entity's own object, which
        // AttackByClip relies on.
        entity.animator = Make("Model", obj.transform).AddComponent<Animator>();

        GameObject bar = Make("HealthBar", obj.transform);
        // The health bar is placed 2.5 up, above the 2 tall hitbox.
        bar.transform.localPosition = new Vector3(0, 2.5f, 0);
        HealthBar healthBar = bar.AddComponent<HealthBar>();
        healthBar.slider = bar.AddComponent<Slider>();
        healthBar.health = entity.health;

        return entity;
    }

    static Enemy MakeEnemy(string name, Transform parent, GameObject hit, GameObject soulFragment, float attackRange)
    {
        // Every enemy gets weapon damage 1 and health 5, and only its attack range varies.
        Enemy enemy = Body<Enemy>(name, parent, hit, attackRange, 1, 5);
        enemy.walkingSpeed = 2;
        enemy.attackCooldown = 1;
        enemy.fragmentCount = 2;
        enemy.soulFragmentPrefab = soulFragment;
        enemy.meshRenderer = Make("Visuals", enemy.transform).AddComponent<SkinnedMeshRenderer>();
        // There are two blank materials, and changeMaterialIndex 1 points at the second.
        enemy.meshRenderer.materials = new[] { new Material(), new Material() };
        enemy.changeMaterialIndex = 1;
        return enemy;
    }

    /// <summary>
    /// Gives the animator a looping attack clip whose event calls Attack while "Attacking" is true.
    /// </summary>
    static void AttackByClip(Entity entity, float length)
    {
        entity.attackByAnimation = true;
        entity.animator.SetClip("Attacking", length, "Attack");
        // The frame loop sends an animation event only to scripts on the animator's own object,
        // the "Model" child, so the handler is added there rather than on the entity.
        entity.animator.gameObject.AddComponent<AnimationTimingHandler>();
    }
}
