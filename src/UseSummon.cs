/*
 * Runs the summoning panel. Each pink, green or cyan click spends one unit through currencyH and
 * counts it, up to a shared cap of three times player.level + 9, and Bar shows the counted total
 * against that cap. Summon derives an element from which colours were used and a level from how
 * many tokens, passes both to generation.SpawnBoss, then ResetValues zeroes the counters. Update
 * refreshes the remaining-currency labels and button states every frame.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UseSummon : MonoBehaviour
{
    //buttons
    public Button btnPink;
    public Button btnGreen;
    public Button btnCyan;
    public Button reset;
    public Button summon;

    //text
    public Text txtU;
    public Text txtM;
    public Text txtB;

    //handler
    public CurrencyHandler currencyH;

    //counters
    int pinkUsed = 0;
    int greenUsed = 0;
    int cyanUsed = 0;

    //Progress bar
    public Image summonFill;

    public Player player;
    public DungeonGeneration generation;
    void Start()
    {

        print(currencyH.HowMuchPink() + " and " + currencyH.HowMuchGreen() + " and " + currencyH.HowMuchCyan());
        btnPink.GetComponent<Button>().onClick.AddListener(AddPink);
        btnGreen.GetComponent<Button>().onClick.AddListener(AddGreen);
        btnCyan.GetComponent<Button>().onClick.AddListener(AddCyan);
        summon.GetComponent<Button>().onClick.AddListener(Summon);
        // Each label reads remaining currency over player.level + 9, so at level 1 a colour with 4
        // left shows 4/10.
        txtU.text = currencyH.HowMuchPink() + "/" + (player.level + 9);
        txtM.text = currencyH.HowMuchGreen() + "/" + (player.level + 9);
        txtB.text = currencyH.HowMuchCyan() + "/" + (player.level + 9);
        // Summon stays off until an Add method counts a token.
        summon.interactable = false;
    }

    private void Update()
    {
        // Labels are rewritten and buttons re-enabled each frame, so a button disabled by the cap
        // in an Add method turns back on next frame while its currency is above zero.
        UpdateValues();
        //Disable buttons if currency is 0
        if (currencyH.HowMuchPink() <= 0)
            btnPink.interactable = false;
        else
            btnPink.interactable = true;
        if (currencyH.HowMuchGreen() <= 0)
            btnGreen.interactable = false;
        else
            btnGreen.interactable = true;
        if (currencyH.HowMuchCyan() <= 0)
            btnCyan.interactable = false;
        else
            btnCyan.interactable = true;
    }

    private void UpdateValues()
    {
        txtU.text = currencyH.HowMuchPink() + "/" + (player.level + 9);
        txtM.text = currencyH.HowMuchGreen() + "/" + (player.level + 9);
        txtB.text = currencyH.HowMuchCyan() + "/" + (player.level + 9);
    }

    private void Bar()
    {
        // The cap is three times level + 9; at level 1 it is 30, so 12 tokens fill 12/30 = 0.4 of
        // the bar.
        float total = player.level + 9 + player.level + 9 + player.level + 9;
        float useFill = (pinkUsed + greenUsed + cyanUsed) / total;
        if (useFill > 1)
            useFill = 1;
        summonFill.fillAmount = useFill;
        UpdateValues();
    }
    private void AddPink()
    {
        // The check runs before the increment, so the total can reach the cap exactly; once at the
        // cap a click only disables all three buttons and spends nothing.
        if (pinkUsed + greenUsed + cyanUsed < player.level + 9 + player.level + 9 + player.level + 9)
        {
            pinkUsed += 1;

            //To remove currency
            currencyH.UseCurrency(1, 0, 0);
            if (currencyH.HowMuchPink() == 0)
            {
                btnPink.interactable = false; //disable button if empty
            }
            summon.interactable = true; //once this is used turn on the summon button
            Bar();
            return;
        }

        btnGreen.interactable = false;
        btnPink.interactable = false;
        btnCyan.interactable = false;
        return;
    }

    private void AddGreen()
    {
        if (pinkUsed + greenUsed + cyanUsed < player.level + 9 + player.level + 9 + player.level + 9)
        {
            greenUsed += 1;
            currencyH.UseCurrency(0, 1, 0);
            if (currencyH.HowMuchGreen() == 0)
            {
                btnGreen.interactable = false; //disable button if empty
            }
            txtM.text = "" + greenUsed;
            summon.interactable = true; //once this is used turn on the summon button
            Bar();
            return;
        }

        btnGreen.interactable = false;
        btnPink.interactable = false;
        btnCyan.interactable = false;
        return;
    }

    private void AddCyan()
    {
        if (pinkUsed + greenUsed + cyanUsed < player.level + 9 + player.level + 9 + player.level + 9)
        {
            cyanUsed += 1;
            currencyH.UseCurrency(0, 0, 1);
            if (currencyH.HowMuchCyan() == 0)
            {
                btnCyan.interactable = false; //disable button if empty
            }

            txtB.text = "" + cyanUsed;
            summon.interactable = true; //once this is used turn on the summon button
            Bar();
            return;
        }

        btnGreen.interactable = false;
        btnPink.interactable = false;
        btnCyan.interactable = false;
        return;
    }

    public void ResetValues()
    {
        // Only the counters are zeroed; currency already spent through UseCurrency is not added
        // back here.
        cyanUsed = 0;
        pinkUsed = 0;
        greenUsed = 0;
        if (currencyH.HowMuchPink() <= 0)
        {
            btnPink.interactable = false; //disable button if empty
        }
        if (currencyH.HowMuchGreen() <= 0)
        {
            btnGreen.interactable = false; //disable button if empty
        }
        if (currencyH.HowMuchCyan() <= 0)
        {
            btnCyan.interactable = false; //disable button if empty
        }
        summon.interactable = false; //if rest turn off the summon button
        Bar();
        return;
    }
    private void Summon()
    {
        // The summoned flag on generation is set before SpawnBoss runs.
        generation.summoned = true;
        int element;
        int randomE;
        // Two colours with the third unused give a one-in-two chance of that pair's element, since
        // Range(0, 4) returns 0 to 3: pink and cyan give 1, green and cyan 2, pink and green 3,
        // and otherwise 0.
        if (pinkUsed > 0 && greenUsed == 0 && cyanUsed > 0)
        {
            randomE = Random.Range(0, 4);
            if (randomE == 0 || randomE == 1)
                element = 1;
            else
                element = 0;
        }
        else if (pinkUsed == 0 && greenUsed > 0 && cyanUsed > 0)
        {
            randomE = Random.Range(0, 4);
            if (randomE == 0 || randomE == 1)
                element = 2;
            else
                element = 0;
        }
        else if (pinkUsed > 0 && greenUsed > 0 && cyanUsed == 0)
        {
            randomE = Random.Range(0, 4);
            if (randomE == 0 || randomE == 1)
                element = 3;
            else
                element = 0;
        }
        else
        {
            // Every other mix, including one colour alone or all three, picks 0, 1 or 2 with equal
            // chance; 3 is not reachable here.
            randomE = Random.Range(0, 3);
            element = randomE;
        }

        // Two pink and three cyan tokens give level 5.
        int levelUp = pinkUsed + greenUsed + cyanUsed; //Level determined by amount of token used

        Debug.Log(levelUp);

        generation.SpawnBoss(element, levelUp);
        ResetValues();
    }

}
