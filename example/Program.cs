// The host's part, which Unity's player plays for a real build: it loads scene 0, runs frames and
// takes typed commands, one a line, printing what the screen would show after each.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The builder is registered under index 0 before LoadScene asks for that index, so the load has
// something to build.
SceneManager.AddScene(0, GameStart.BuildScene);
SceneManager.LoadScene(0);

string line;

while ((line = Console.ReadLine()) != null)
{
    string command = line.Trim();
    // The button is looked up before the branches for every line. The match is on the exact
    // GameObject name, case included, and Array.Find gives null when no button matches.
    Button button = Array.Find(UnityEngine.Object.FindObjectsOfType<Button>(), b => b.gameObject.name == command);

    // A whole number of zero or more runs that many frames of 0.02 seconds. So "50" advances one
    // second, and "0" runs no frame but still prints the screen. A negative number falls through
    // to the other checks.
    if (int.TryParse(command, out int frames) && frames >= 0)
    {
        for (int i = 0; i < frames; i++)
        {
            Engine.RunFrame(0.02f);
        }
    }
    else if (command == "E" || command == "Space")
    {
        // The command text is itself the KeyCode name. The press is only queued: GetKeyDown sees
        // it during the next frame run, so a frame count must follow for it to take effect.
        Input.Press(Enum.Parse<KeyCode>(command));
    }
    else if (button != null)
    {
        button.Click();
    }
    else
    {
        Console.WriteLine($"Unknown command: {command}");
        // This skips Show, so an unknown line prints only this message.
        continue;
    }

    Show();
}

static void Show()
{
    // Show takes the first Player and the first UseSummon found, and indexing throws if the scene
    // has none.
    Player player = UnityEngine.Object.FindObjectsOfType<Player>()[0];
    CurrencyHandler currency = player.currency;
    UseSummon summon = UnityEngine.Object.FindObjectsOfType<UseSummon>()[0];
    SelectSoul soul = player.soulUI;
    List<string> buttons = new List<string>();

    foreach (Button button in UnityEngine.Object.FindObjectsOfType<Button>())
    {
        buttons.Add(button.gameObject.name + (button.interactable ? "" : "(off)"));
    }

    // If more than one outline is on, the first in the order Fire, Water, Lightning is the one
    // named.
    string outline = soul.fireOutline.enabled ? "Fire" : soul.waterOutline.enabled ? "Water" : soul.lightningOutline.enabled ? "Lightning" : "none";

    Console.WriteLine($"Level text {currency.levelText.text} | souls fire {currency.txtFire.text} water {currency.txtWater.text} lightning {currency.txtLightning.text} | crystals {summon.txtU.text} {summon.txtM.text} {summon.txtB.text} | summon fill {summon.summonFill.fillAmount:0.00}");
    Console.WriteLine($"Buttons: {string.Join(" ", buttons)} | soul outline {outline}");
    Console.WriteLine($"Player health {player.health.currentHealth:0.#}/{player.health.maxHealth} level {player.level} experience {player.experience}/{player.experienceNeeded} at {player.transform.position} in {(player.room == null ? "none" : player.room.gameObject.name + " " + player.room.transform.position)}");

    if (player.room != null)
    {
        foreach (Enemy enemy in player.room.enemies)
        {
            Console.WriteLine($"  {enemy.gameObject.name} {enemy.element} level {enemy.level} health {enemy.health.currentHealth:0.#}/{enemy.health.maxHealth}");
        }
    }
}
