/*
 * Drives the UI through Play: loads a seeded scene, sets player fields or clicks buttons found by
 * name, runs a frame where needed, then checks texts, fills, interactable flags, wheel rotations
 * and the summoned boss.
 */
using UnityEngine;
using Xunit;

public class UiTests
{
    [Fact]
    public void CurrencyTextsShowThePlayersSoulsAndLevel()
    {
        Player player = Play.Load(11);
        player.fireCount = 1;
        player.waterCount = 2;
        player.lightningCount = 3;
        player.level = 4;

        // The frame runs before the check, so the texts are read after an update.
        Play.Frames(1);

        CurrencyHandler currency = player.currency;
        Assert.Equal(new[] { "1", "2", "3", "4" }, new[] { currency.txtFire.text, currency.txtWater.text, currency.txtLightning.text, currency.levelText.text });
    }

    [Fact]
    public void SpentCrystalsFillTheSummonAndCallABossIntoTheNextRoom()
    {
        Player player = Play.Load(12);
        UseSummon summon = Play.Find<UseSummon>();
        DungeonGeneration generation = Play.Find<DungeonGeneration>();
        player.pinkCount = 5;
        player.greenCount = 1;
        player.cyanCount = 1;
        Play.Frames(1);
        Assert.False(summon.summon.interactable);

        Play.Button("Pink").Click();
        Play.Button("Pink").Click();
        Play.Button("Cyan").Click();
        Play.Frames(1);

        // Each click spends one crystal: pink 5-2=3, green untouched, cyan 1-1=0.
        Assert.Equal((3, 1, 0), (player.pinkCount, player.greenCount, player.cyanCount));
        Assert.Equal(new[] { "3/10", "1/10", "0/10" }, new[] { summon.txtU.text, summon.txtM.text, summon.txtB.text });
        // Three crystals spent give a fill of 3/30 = 0.1.
        Assert.Equal(3f / 30, summon.summonFill.fillAmount, 0.0001f);
        Assert.True(summon.summon.interactable);
        // With no cyan left, its button is disabled.
        Assert.False(Play.Button("Cyan").interactable);

        // Reset is checked without a frame: fill and Summon change at once.
        Play.Button("Reset").Click();
        Assert.False(summon.summon.interactable);
        Assert.Equal(0, summon.summonFill.fillAmount);

        Play.Button("Pink").Click();
        Play.Button("Green").Click();
        Play.Button("Summon").Click();
        // Summon sets bossLevel at once, but the boss shows up only in slot 3 after the player
        // walks into the next room.
        Assert.Equal(2, generation.bossLevel);
        Play.WalkOn();
        Play.Frames(1);

        Room room = generation.currentRooms[3];
        Enemy boss = Assert.Single(room.enemies);
        Assert.True(boss.isBoss);
        Assert.NotEmpty(room.spawnpoints);
        Assert.Equal(2, boss.level);
        // A level 2 boss is expected at 10 max health and 1.08 scale, carrying the stored element,
        // and summoned is cleared once it spawns.
        Assert.Equal(10, boss.health.maxHealth);
        Assert.Equal(1.08f, boss.transform.localScale.x, 0.0001f);
        Assert.Equal(generation.bossElement, boss.element);
        Assert.False(generation.summoned);
    }

    [Fact]
    public void HideWheelAndHealthBarFollowTheirControls()
    {
        Player player = Play.Load(13);

        Play.Button("Hide").Click();
        Assert.True(Play.Find<HideUI>().animator.GetBool("ToggleUI"));

        Transform wheel = Play.Find<UIWheel>().wheel.transform;
        Play.Button("Summoning").Click();
        Assert.Equal(270, wheel.rotation.eulerAngles.z, 0.01f);
        Play.Button("Weapon").Click();
        Assert.Equal(90, wheel.rotation.eulerAngles.z, 0.01f);
        Play.Button("Elements").Click();
        Assert.Equal(0, wheel.rotation.eulerAngles.z, 0.01f);

        player.health.currentHealth = 20;
        player.health.regenerateCooldown = 1000;
        Play.Frames(1);
        // The player's bar is picked from all health bars by its health component.
        UnityEngine.UI.Slider slider = System.Array.Find(Object.FindObjectsOfType<HealthBar>(), bar => bar.health == player.health).slider;
        Assert.Equal((30, 20), (slider.maxValue, slider.value));
    }
}
