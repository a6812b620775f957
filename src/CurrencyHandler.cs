/*
 * Copies the player's soul and crystal counts into its own fields every frame, shows the three
 * soul counts and the player's level as text, and spends crystals. The player's fields are the
 * real store: anything written only to this class's counts is overwritten on the next Update.
 */
using UnityEngine;
using UnityEngine.UI;

public class CurrencyHandler : MonoBehaviour
{
    public Text txtFire;
    public Text txtWater;
    public Text txtLightning;
    public int pinkCrystal = 0;
    public int greenCrystal = 0;
    public int cyanCrystal = 0;
    public int fireSoul = 0;
    public int waterSoul = 0;
    public int lightningSoul = 0;
    private float location;
    public Text levelText;
    public Player player;

    void Start()
    {
        UpdateCurrencies();
        location = transform.position.y;
    }

    private void Update()
    {
        levelText.text = player.level.ToString();

        waterSoul = player.waterCount;
        fireSoul = player.fireCount;
        lightningSoul = player.lightningCount;

        pinkCrystal = player.pinkCount;
        greenCrystal = player.greenCount;
        cyanCrystal = player.cyanCount;

        UpdateCurrencies();
    }

    public void UpdateCurrencies()
    {
        txtFire.text = "" + fireSoul;
        txtWater.text = "" + waterSoul;
        txtLightning.text = "" + lightningSoul;
    }

    public int HowMuchPink()
    {
        return pinkCrystal;
    }

    public int HowMuchGreen()
    {
        return greenCrystal;
    }

    public int HowMuchCyan()
    {
        return cyanCrystal;
    }

    /// <summary>
    /// Subtracts straight from the player's counts; the copies here, and so HowMuchPink and the
    /// others, only change after the next Update.
    /// </summary>
    public void UseCurrency(int costPink, int costGreen, int costCyan)
    {
        player.pinkCount -= costPink;
        player.greenCount -= costGreen;
        player.cyanCount -= costCyan;
    }
}
