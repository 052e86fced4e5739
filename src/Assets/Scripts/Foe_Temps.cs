/*
 * Holds a fixed catalog of enemy templates, each with a name, armour, health, shields,
 * per-damage-type multipliers and two precomputed ratios. The constructor is private, so the only
 * instances are those built inside the static foes list, and callers read entries from that list.
 */
using System.Collections.Generic;
using UnityEngine;

public class Foe_Temps
{
    public string name;
    public int armour;
    public int health;
    public int shields;
    public float health_percent;
    public float shields_percent;
    /// <summary>
    /// Keyed by damage-type name; the constructor replaces this empty initial dictionary with the
    /// one it is given.
    /// </summary>
    public Dictionary<string, float> damage_taken_modifiers = new Dictionary<string, float>();
    private Foe_Temps(Dictionary<string, float> weakness, string name, int HP, int shields, int armor = 0)
    {
        this.name = name;
        damage_taken_modifiers = weakness;
        armour = armor;
        health = HP;
        this.shields = shields;
        // The float cast avoids integer division. With 32628 HP and 22868 shields (total 55496)
        // this is about 0.588, and with zero shields it is 1. If HP and shields were both 0, this
        // would be 0/0 and give NaN.
        health_percent = (float)HP / (HP + shields);
        // The shield share is also divided by 0.75, so the two ratios need not sum to 1: the same
        // 22868/55496 ≈ 0.412 becomes about 0.549. With zero shields it is 0.
        shields_percent = (float)shields / (HP + shields) / .75f;
    }
    /// <summary>
    /// Entries that omit the fifth argument get armour 0.
    /// </summary>
    public static List<Foe_Temps> foes = new List<Foe_Temps>()
    {
        new Foe_Temps(new Dictionary<string, float> { { "Electricity", 1.5f }, { "Radiation", 1.5f }, { "Viral", .5f } }, "Murmur Bone Widow", 818487, 0, 2700),
        new Foe_Temps(new Dictionary<string, float> { { "Electricity", 1.5f }, { "Radiation", 1.5f }, { "Viral", .5f } }, "Murmur The Fragmented", 10769575, 0),
        new Foe_Temps(new Dictionary<string, float> { { "Electricity", 1.5f }, { "Radiation", 1.5f }, { "Viral", .5f } }, "Murmur Dog (Rogue Arcocanid)", 17231, 0, 2700),
        new Foe_Temps(new Dictionary<string, float> { { "Gas", 1.5f }, { "Magnetic", 1.5f }, { "Cold", .5f } }, "TechRot Standin", 17231, 0, 2700),

        new Foe_Temps(new Dictionary<string, float> { { "Puncture", 1.5f }, { "Magnetic", 1.5f } }, "Corpus Crewman", 32628, 22868),
        new Foe_Temps(new Dictionary<string, float> { { "Puncture", 1.5f }, { "Magnetic", 1.5f } }, "Corpus Moa", 21752, 28585),
        new Foe_Temps(new Dictionary<string, float> { { "Electricity", 1.5f }, { "Magnetic", 1.5f }, { "Blast", .5f } }, "Corpus Amalgam Moa", 181270, 57170),

        new Foe_Temps(new Dictionary<string, float> { { "Impact", 1.5f }, { "Corrosive", 1.5f } }, "Grineer Heavy Gunner", 237442, 0, 2700),
        new Foe_Temps(new Dictionary<string, float> { { "Impact", 1.5f }, { "Corrosive", 1.5f }, { "Heat", .5f } }, "Kuva Grineer Kuva Guardian", 320644, 0, 2700),

        new Foe_Temps(new Dictionary<string, float> { { "Blast", 1.5f }, { "Gas", 1.5f }, { "Viral", .5f } }, "Deimous Ancient Healer", 480781, 0, 2700),

        new Foe_Temps(new Dictionary<string, float> { { "Slash", 1.5f }, { "Heat", 1.5f } }, "Infested Charger", 96156, 0),

        new Foe_Temps(new Dictionary<string, float> { { "Puncture", 1.5f }, { "Viral", 1.5f }, { "Radiation", .5f } }, "Corrupted Heavy Gunner", 449672, 0, 2700),

        new Foe_Temps(new Dictionary<string, float> { { "Radiation", 1.5f }, { "Cold", 1.5f }, { "Corrosive", .5f } }, "Sentient Aerolyst", 430783, 0, 2700),
        new Foe_Temps(new Dictionary<string, float> { { "Radiation", 1.5f }, { "Cold", 1.5f }, { "Corrosive", .5f } }, "Narmer Heavy Gunner", 64617, 0, 2700),
        new Foe_Temps(new Dictionary<string, float> { { "Radiation", 1.5f }, { "Cold", 1.5f }, { "Corrosive", .5f } }, "Narmer Crewman", 21539, 26932),
    };
}
