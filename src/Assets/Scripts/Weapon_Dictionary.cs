/*
 * Builds a name-keyed table of weapon stats from comma-separated text. The constructor splits the
 * text into lines, splits each data row on commas and hands the cells to WeaponStats. WeaponStats
 * parses the cells by fixed column position into numbers and a per-type damage map. Later lookups
 * go through the Weapons dictionary by the first cell of each row.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;


public class Weapon_Dictionary
{
    /// <summary>
    /// Keyed by the first column of each row; filled only by the string constructor.
    /// </summary>
    public Dictionary<string, WeaponStats> Weapons = new Dictionary<string, WeaponStats>();

    public Weapon_Dictionary(string fileString)
    {
        var lines = fileString.Split("\n");
        Debug.Log(lines[2]);
        Debug.Log(lines.Length);
        // Starts at 1 to skip the header line and stops before the last element, so the final line
        // of the text is never parsed.
        for (int i = 1; i < lines.Length-1; i++)
        {
            var row = lines[i].Split(',');
            // Rows with an empty first cell, such as blank lines, are skipped.
            if (row[0].Length > 0)
            {
                if (row[0] != "Grimoire")
                {
                    // Dictionary.Add throws ArgumentException if two rows share a name, which
                    // stops the whole load.
                    Weapons.Add(row[0], new WeaponStats(row));
                }
            }
        }
    }


    public class WeaponStats
    {
        public string Name;
        public string weapon_type;

        public float crit_chance;
        public float crit_power;

        public float attack_speed;
        public float multishot;
        public float magazine;
        public float reload;

        public float status;

        public string attack_type;
        public float combo;
        public float status_duration;
        public float status_damage;
        public float bane;
        public float punch_through;
        public float damage_boost;
        public float status_stack_damage;

        public Dictionary<string, float> damage = new Dictionary<string, float>();

        /// <summary>
        /// Expects at least 25 cells in the fixed column order. A missing cell throws
        /// IndexOutOfRangeException and a non-numeric cell in a numeric column throws
        /// FormatException, so one bad row aborts the whole table.
        /// </summary>
        public WeaponStats(string[] row)
        {
            Name = row[0];
            weapon_type = row[1];
            // Percent cells become fractions: "25%" trims to "25" and gives 0.25, while a plain
            // "0.25" would give 0.0025.
            crit_chance = float.Parse(row[2].TrimEnd('%'), CultureInfo.InvariantCulture) / 100;
            crit_power = float.Parse(row[3], CultureInfo.InvariantCulture);
            attack_speed = float.Parse(row[4], CultureInfo.InvariantCulture);
            multishot = float.Parse(row[5], CultureInfo.InvariantCulture);
            magazine = float.Parse(row[6], CultureInfo.InvariantCulture);
            reload = float.Parse(row[7], CultureInfo.InvariantCulture);
            status = float.Parse(row[8].TrimEnd('%'), CultureInfo.InvariantCulture) / 100;

            // Initialize the dictionary
            damage = new Dictionary<string, float>();

            // Add non-zero values to the dictionary with their corresponding names in English
            AddDamageIfNotZero("Impact", float.Parse(row[9], CultureInfo.InvariantCulture));
            AddDamageIfNotZero("Puncture", float.Parse(row[10], CultureInfo.InvariantCulture));
            AddDamageIfNotZero("Slash", float.Parse(row[11], CultureInfo.InvariantCulture));
            AddDamageIfNotZero("Heat", float.Parse(row[12], CultureInfo.InvariantCulture));
            AddDamageIfNotZero("Cold", float.Parse(row[13], CultureInfo.InvariantCulture));
            AddDamageIfNotZero("Electricity", float.Parse(row[14], CultureInfo.InvariantCulture));
            AddDamageIfNotZero("Toxin", float.Parse(row[15], CultureInfo.InvariantCulture));
            AddDamageIfNotZero("Gas", float.Parse(row[16], CultureInfo.InvariantCulture));
            AddDamageIfNotZero("Viral", float.Parse(row[17], CultureInfo.InvariantCulture));
            AddDamageIfNotZero("Corrosive", float.Parse(row[18], CultureInfo.InvariantCulture));
            AddDamageIfNotZero("Blast", float.Parse(row[19], CultureInfo.InvariantCulture));
            AddDamageIfNotZero("Magnetic", float.Parse(row[20], CultureInfo.InvariantCulture));
            AddDamageIfNotZero("Radiation", float.Parse(row[21], CultureInfo.InvariantCulture));
            AddDamageIfNotZero("TrueDamage", float.Parse(row[22], CultureInfo.InvariantCulture));
            AddDamageIfNotZero("VoidDamage", float.Parse(row[23], CultureInfo.InvariantCulture));

            // The last cell keeps the carriage return of CRLF text because lines are split only on
            // "\n", so it is trimmed here.
            attack_type = row[24].TrimEnd('\r', '\n');

            // Only nonzero damage types become keys, so a missing key means zero damage. Each key
            // is a distinct literal, so Add never collides.
            void AddDamageIfNotZero(string key, float value)
            {
                if (value != 0)
                {
                    damage.Add(key, value);
                }
            }            
        }

        /// <summary>
        /// Leaves numbers at zero, strings null and damage as the empty dictionary from its field
        /// initializer.
        /// </summary>
        public WeaponStats()
        {
        }
    }
}
