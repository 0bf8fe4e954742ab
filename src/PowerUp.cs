/*
 * Registry of power-up kinds, each a display name plus an identifier string; PowerWithIdentifier
 * scans AllPowers and returns the last entry whose identifier matches, or null when none does.
 */
using System.Collections.Generic;
using UnityEngine;

public class PowerUp {
    public string name;
    public string identifier;
    public static PowerUp GoldRush = new PowerUp("Gold Rush", "goldRush");

    public static List<PowerUp> AllPowers = new List<PowerUp>() { GoldRush, };

    public PowerUp(string name, string identifier) {
        this.name = name;
        this.identifier = identifier;
    }

    public static PowerUp PowerWithIdentifier(string identifier) {
        PowerUp returnPowerUp = null;
        foreach (var power in AllPowers) {
            if (power.identifier == identifier) {
                returnPowerUp = power;
            }
        }
        return returnPowerUp;
    }
}
