/*
 * Drives the element selection panel. Update enables each element button only while the player
 * holds a positive count of that element. ChangeElement takes 0 for none, 1 water, 2 fire or 3
 * lightning, sets player.element and elementOn, shows only the matching outline, then calls
 * player.SwapParticles.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectSoul : MonoBehaviour
{
    //buttons
    public Button btnFire;
    public Button btnWater;
    public Button btnLightning;

    //Outlines
    public Outline fireOutline;
    public Outline waterOutline;
    public Outline lightningOutline;

    //To show currently selected element
    public Text elementWritten;

    //Currently selected element
    public int selectedElement = 0;

    public Player player;

    void Start()
    {
        
    }

    void Update()
    {
        // A count at zero or below disables the button, so an empty element can't be picked by
        // click.
        if (player.fireCount <= 0)
            btnFire.interactable = false;
        else
            btnFire.interactable = true;

        if (player.waterCount <= 0)
            btnWater.interactable = false;
        else
            btnWater.interactable = true;

        if (player.lightningCount <= 0)
            btnLightning.interactable = false;
        else
            btnLightning.interactable = true;
    }   

    public void ChangeElement(int element)
    {
        switch (element)
        {
            //none
            case 0:
                // Case 0 clears elementOn but leaves player.element as it was.
                player.elementOn = false;
                waterOutline.enabled = false;
                fireOutline.enabled = false;
                lightningOutline.enabled = false;
                break;
            //water
            case 1:
                // Picking the element already active, or one with no count left, falls back to
                // case 0, so a second click on the same element turns it off.
                if ((player.elementOn && player.element == Enums.Element.water) || (player.waterCount <= 0))
                    ChangeElement(0);
                else
                {
                    player.elementOn = true;
                    player.element = Enums.Element.water;
                    waterOutline.enabled = true;
                    fireOutline.enabled = false;
                    lightningOutline.enabled = false;
                }
                break;
            //fire
            case 2:
                if ((player.elementOn && player.element == Enums.Element.fire) || (player.fireCount <= 0))
                    ChangeElement(0);
                else
                {
                    player.elementOn = true;
                    player.element = Enums.Element.fire;
                    waterOutline.enabled = false;
                    fireOutline.enabled = true;
                    lightningOutline.enabled = false;
                }
                break;
            //lightning
            case 3:
                if ((player.elementOn && player.element == Enums.Element.lightning) || (player.lightningCount <= 0))
                    ChangeElement(0);
                else
                {
                    player.elementOn = true;
                    player.element = Enums.Element.lightning;
                    waterOutline.enabled = false;
                    fireOutline.enabled = false;
                    lightningOutline.enabled = true;
                }
                break;

        }
        // Runs after every branch, including the nested call to case 0, so a fallback calls
        // SwapParticles twice: once inside the nested call and once here.
        player.SwapParticles();
    }
}
