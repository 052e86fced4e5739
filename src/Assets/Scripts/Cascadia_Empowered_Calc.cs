/*
 * Finds the mod set with the lowest kill time for the chosen weapons by brute force. Set_Mod_List
 * is the entry point: it loads the inputs into shared fields (capacity, armour strip, foe, mod
 * dictionary, key list, allowed weapon types) and then calls Perfect_Sim, which depends on that
 * setup. Perfect_Sim walks every mod-index combination per matching weapon, rejects invalid sets,
 * totals stats through Mod_Summary, scores them with DPS_Calculations and keeps the fastest kill,
 * shown in Top_Values and as stacked mod labels.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using System.Diagnostics;
using Debug = UnityEngine.Debug;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Cascadia_Empowered_Calc : MonoBehaviour
{
    public Slider loading_bar;
    public Weapon_Dictionary the_weapon_list;
    private Mod_Dictionary the_mod_list;
    List<string> keyList;
    private Stopwatch stopwatch = new Stopwatch();
    /// <summary>
    /// Set_Mod_List overwrites this on each run, falling back to 70, not 90, when the field does
    /// not parse.
    /// </summary>
    public int mod_capacity = 90;
    private Foe_Temps foe;
    List<string> weapon_types_to_compare;
    public TMP_InputField[] weapon_selections;
    public TMP_Dropdown weapon_type_input;
    public TMP_Dropdown foe_selection;
    public TMP_InputField mod_capacity_input;
    public TMP_InputField mod_slots;
    public TMP_InputField combo_input;
    public TMP_InputField external_armour_strip;
    public Toggle conditional_mods;
    public Toggle sim_all_bool;
    public TMP_Text[] Top_Values;
    private int[] top_mod_list;
    /// <summary>
    /// 10000 is the "nothing found yet" start value; Set_Mod_List resets it so an earlier run
    /// cannot block new results.
    /// </summary>
    private float top_kill_time = 10000f;
    private float external_strip;
    public GameObject mod_display;
    public GameObject Text_Header;
    List<string> high_recoil_pistols;

    void Start()
    {
        // Weapon data has to be loaded here before any sim or Weapon_Valid check reads
        // the_weapon_list.
        the_weapon_list = Load_File.Load_Weapons("weapon_data");
        foe_selection.ClearOptions();
        List<string> Foe_List = new List<string>();
        foreach (Foe_Temps i in Foe_Temps.foes)
        {
            // Option order mirrors Foe_Temps.foes, so Set_Mod_List uses the dropdown index
            // directly as the array index.
            Foe_List.Add(i.name + " - Level 400");
        }
        foe_selection.AddOptions(Foe_List);
        high_recoil_pistols = new List<string> { "Cestra", "Dual Cestra", "Secura Dual Cestra", "Kraken", "Kuva Kraken", "Lex", "Lex Prime", "Aklex", "Marelok", "Vaykor Marelok", "Pandero", "Pandero Prime", "Pyrana", "Pyrana Prime", "Quatz", "Seer", "Sicarus", "Sicarus Prime", "Zakti" };
    }

    /// <summary>
    /// Clears the old labels, then adds one label per mod index, stacked downward from y = 930 in
    /// steps of 100, so the third mod sits at 730; the names are also returned joined by newlines.
    /// </summary>
    private string Return_String_For_Debug(int[] index)
    {
        int y = 930;
        foreach (Transform child in Text_Header.transform)
        {
            Destroy(child.gameObject);
        }
        string final_result = "";
        foreach (int i in index)
        {
            final_result += keyList[i] + "\n";
            GameObject text_bit = Instantiate(mod_display, Text_Header.transform);
            text_bit.transform.SetParent(Text_Header.transform); // Set the header as the parent
            text_bit.transform.Find("Text (TMP)").gameObject.GetComponent<TMP_Text>().text = keyList[i];
            Vector3 newPosition = text_bit.transform.position;
            newPosition.y = y;
            text_bit.transform.position = newPosition;
            y -= 100;
        }
        return final_result;
    }

    public void Perfect_Sim(int size)
    {
        // Out-of-range sizes become 8, so both -1 and 12 give 8; 0 is kept and yields one empty
        // combination.
        if (size > 8 || size < 0)
        {
            size = 8;
        }
        bool high_recoil = false;
        foreach (var entry in the_weapon_list.Weapons)
        {
            // A weapon runs when its name exactly matches one of the three fields, or always with
            // sim-all on; it must still be of the selected class.
            if (entry.Key == weapon_selections[0].text || entry.Key == weapon_selections[1].text || entry.Key == weapon_selections[2].text || sim_all_bool.isOn)
            {
                if (weapon_types_to_compare.Contains(entry.Value.weapon_type))
                {
                    high_recoil = high_recoil_pistols.Contains(entry.Key);
                    if(entry.Value.weapon_type == "Melee")
                    {
                        // Writes the combo into the shared weapon entry itself, defaulting to 4,
                        // so later runs keep the last value set.
                        the_weapon_list.Weapons[entry.Key].combo = int.TryParse(combo_input.text, out int parsedInt) ? parsedInt : 4;
                    }
                    // Indices are picked in increasing order so each mod set is visited once; the
                    // bound leaves room for picks still needed: with 5 keys and depth 2, i runs 0
                    // to 3 so index 4 remains. A size above the key count processes nothing.
                    void Sim(int depth_to_go, int start, List<int> currentCombination)
                    {
                        if (depth_to_go == 0)
                        {
                            Process_Combination(currentCombination.ToArray());
                            return;
                        }
                        for (int i = start; i < keyList.Count - depth_to_go + 1; i++)
                        {
                            currentCombination.Add(i);
                            Sim(depth_to_go - 1, i + 1, currentCombination);
                            currentCombination.RemoveAt(currentCombination.Count - 1);
                        }
                    }

                    void Process_Combination(int[] index)
                    {
                        // Capacity is checked first as the cheapest rejection.
                        if (index.Sum(item => the_mod_list.mod_list[keyList[item]].ModCost) > mod_capacity)
                        {
                            return;
                        }
                        string[] combination = new string[index.Length];
                        
                        int j = 0;
                        foreach (int i in index)
                        {
                            combination[j] = keyList[i];
                            j++;
                        }
                        if (!conditional_mods.isOn)
                        {
                            foreach (string mod in combination)
                            {
                                if (the_mod_list.mod_list[mod].Effects.Any(effect => effect.Contains("Conditional") || effect.Contains("Kill")))
                                {
                                    return;
                                }
                            }
                        }
                        // Matching is by substring, so two mods whose names share a word from this
                        // list cannot be combined.
                        String[] unique_mods = new String[] { "Pressure", "Fury", "Steel", "Chamber", "Elementalist", "Hell", "Savvy", "Riven" };
                        foreach (string item in unique_mods)
                        {
                            if (combination.Count(mod => mod.Contains(item)) > 1)
                            {
                                return;
                            }
                        }
                        // "Primed X" together with a plain "X" rejects the set.
                        var primedMods = combination.Where(m => m.StartsWith("Primed"));
                        var notPrimedMods = combination.Except(primedMods).ToList();
                        foreach (var primedMod in primedMods)
                        {
                            string corresponding_mod = primedMod.Replace("Primed ", "");
                            if (notPrimedMods.Contains(corresponding_mod))
                            {
                                return;
                            }
                        }
                        string riven_name = combination.FirstOrDefault(name => name.Contains("Riven"));
                        if (riven_name != null)
                        {
                            // The riven's weapon part must appear in the weapon name; being a
                            // substring test, a riven for "Lex" also fits "Lex Prime".
                            riven_name = riven_name.Replace("Riven", "").Trim();
                            if (!entry.Key.Contains(riven_name))
                            {
                                return;
                            }
                        }
                        Weapon_Dictionary.WeaponStats mod_stats = Mod_Summary.Add_To_Mod_Stats(combination, the_mod_list, entry.Key);
                        float damage_result = DPS_Calculations.DPS_Calc(the_weapon_list.Weapons[entry.Key], mod_stats, foe, top_kill_time, external_strip, high_recoil);
                        // Ties keep the first set found; top_kill_time is not reset per weapon, so
                        // the winner is the best across all weapons run.
                        if (damage_result < top_kill_time)
                        {
                            // index comes fresh from ToArray, so later backtracking does not alter
                            // the stored result.
                            top_mod_list = index;
                            top_kill_time = damage_result;
                            Top_Values[0].text = "Best Weapon: " + entry.Key;
                            Top_Values[1].text = Return_String_For_Debug(top_mod_list);
                            Top_Values[2].text = "Takes " + top_kill_time + " Seconds to kill";
                        }
                    }

                    Sim(size, 0, new List<int>());
                }
            }
            
        }
    }

    public void Set_Mod_List()
    {
        loading_bar.value = 0;
        stopwatch.Reset();
        stopwatch.Start();
        Debug.Log(weapon_type_input.value);
        Debug.Log(weapon_selections[0].text);
        mod_capacity = int.TryParse(mod_capacity_input.text, out int parsedInt) ? parsedInt : 70;
        // A percent sign is trimmed and the number made a fraction: "25%" gives 0.25, unparsable
        // text gives 0.
        external_strip = float.TryParse(external_armour_strip.text.Trim('%'), out float parsedFloat) ? parsedFloat/100f : 0f;
        top_kill_time = 10000;
        foe = Foe_Temps.foes[foe_selection.value];
        // 0 rifle, 1 shotgun, 2 secondary kinds, 3 melee; any other value leaves the previously
        // loaded list in place.
        if (weapon_type_input.value == 1)
        {
            the_mod_list = Load_File.Load_Mods("Holder_Of_Shotgun_Mods");
            keyList = new List<string>(the_mod_list.mod_list.Keys);
            weapon_types_to_compare = new List<string>() { "Shotgun" };
        }
        else if (weapon_type_input.value == 0)
        {
            the_mod_list = Load_File.Load_Mods("Holder_Of_Rifle_Mods");
            keyList = new List<string>(the_mod_list.mod_list.Keys);
            weapon_types_to_compare = new List<string>() { "Rifle" };
        }
        else if (weapon_type_input.value == 2)
        {
            the_mod_list = Load_File.Load_Mods("Holder_Of_Secondary_Mods");
            keyList = new List<string>(the_mod_list.mod_list.Keys);
            weapon_types_to_compare = new List<string>() { "Pistol", "Dual Pistols", "Throwing", "Secondary" };
        }
        else if (weapon_type_input.value == 3)
        {
            the_mod_list = Load_File.Load_Mods("Holder_Of_Melee_Mods");
            keyList = new List<string>(the_mod_list.mod_list.Keys);
            weapon_types_to_compare = new List<string>() { "Melee" }; 
        }

        int mod_slots_parsed = int.TryParse(mod_slots.text, out int parsedValue) ? parsedValue : 7;
        Perfect_Sim(mod_slots_parsed);

        // The sim runs synchronously, so the bar jumps from 0 to 90 only after it finishes.
        loading_bar.value = 90;
        stopwatch.Stop();
        float elapsedInSeconds = stopwatch.ElapsedMilliseconds / 1000f;
        // Example: 125.5 s logs as 2 minutes and 5.50 seconds.
        if (elapsedInSeconds >= 60)
        {
            int minutes = (int)elapsedInSeconds / 60;
            float seconds = elapsedInSeconds % 60;
            Debug.Log($"It takes {minutes} minutes and {seconds:F2} seconds to sim");
        }
        else
        {
            Debug.Log($"It takes {elapsedInSeconds:F2} seconds to sim");
        }
    }
}
