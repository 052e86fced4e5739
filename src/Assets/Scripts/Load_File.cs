/*
 * Loads text assets from Unity's Resources folder and turns a comma-separated mod table into a
 * name-keyed dictionary. All parsing happens in the Mod_Dictionary constructor.
 */
using System.Collections.Generic;
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.Networking;
using TMPro;

public class Load_File : MonoBehaviour
{
    public static Weapon_Dictionary Load_Weapons(string file_name)
    {
        // Resources.Load returns null for a missing asset, so reading .text then throws.
        return new Weapon_Dictionary(Resources.Load<TextAsset>(file_name).text);
    }

    public static Mod_Dictionary Load_Mods(string file_name)
    {
        return new Mod_Dictionary(Resources.Load<TextAsset>(file_name).text);
    }
}

public class Mod_Dictionary
{
    public Dictionary<string, ModDetails> mod_list = new Dictionary<string, ModDetails>();
    public Mod_Dictionary(string file_string)
    {
        string[] lines = file_string.Split('\n');
        // Starts at 1 to skip the header row and stops before the last line, which is never
        // parsed.
        for (int i = 1; i < lines.Length - 1; i++)
        {
            string[] values = lines[i].Split(',');
            // Skips a row whose first column is already a PlayerPrefs key or is at most one
            // character long.
            if (!PlayerPrefs.HasKey(values[0]) && values[0].Length > 1)
            {
                List<string> effects = new List<string>();
                List<float> values_to_modify = new List<float>();
                // Columns 1, 3 and 5 name effects, and columns 2, 4 and 6 hold their values. An
                // empty effect column skips its pair, which keeps Effects and Values
                // index-aligned: "A,B,0.5,,,,,10" gives Effects [B], Values [0.5] and cost 10.
                if (!String.IsNullOrEmpty(values[1]))
                {
                    effects.Add(values[1]);
                    values_to_modify.Add(float.Parse(values[2], CultureInfo.InvariantCulture));
                }
                if (!String.IsNullOrEmpty(values[3]))
                {
                    effects.Add(values[3]);
                    values_to_modify.Add(float.Parse(values[4], CultureInfo.InvariantCulture));
                }
                if (!String.IsNullOrEmpty(values[5]))
                {
                    effects.Add(values[5]);
                    values_to_modify.Add(float.Parse(values[6], CultureInfo.InvariantCulture));
                }
                // Add throws on a repeated name. Column 7 is parsed with the current culture,
                // unlike the floats.
                mod_list.Add(values[0], new ModDetails(effects, values_to_modify, int.Parse(values[7])));
            }
        }
    }

    public class ModDetails
    {
        public List<string> Effects;
        public List<float> Values;
        public int ModCost;

        public ModDetails(List<string> effects, List<float> values, int modCost)
        {
            Effects = effects;
            Values = values;
            ModCost = modCost;
        }
    }
}
