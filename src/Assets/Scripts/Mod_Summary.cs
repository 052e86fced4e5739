/*
 * Folds a list of mod names into one WeaponStats by looking up each mod's effect names and values
 * and adding them into matching fields. Kill and Conditional variants feed the same fields as the
 * plain effect. After the loop, two overrides apply: any "Semi" mod zeroes attack speed, and the
 * weapon named Lesion gets fixed bonuses.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;
using System.Diagnostics;
using Debug = UnityEngine.Debug;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Mod_Summary : MonoBehaviour
{
    /// <summary>
    /// Effects[i] pairs with Values[i], so each mod's Values list must be at least as long as its
    /// Effects list; every name must be a key of mods.mod_list.
    /// </summary>
    public static Weapon_Dictionary.WeaponStats Add_To_Mod_Stats(string[] mod_names, Mod_Dictionary mods, string weapon_name)
    {
        Weapon_Dictionary.WeaponStats end_result = new Weapon_Dictionary.WeaponStats();

        foreach (string mod in mod_names)
        {
            List<string> Effects = mods.mod_list[mod].Effects;
            List<float> Value = mods.mod_list[mod].Values;

            for (int i = 0; i < Effects.Count; i++)
            {
                // Effects are matched by exact text; two mods with Crit Chance 1.2 and 0.6 give
                // 1.8. Any other text, such as "Conditional: Damage", reaches default and is
                // ignored.
                switch (Effects[i])
                {
                    case "Crit Chance":
                    case "Kill: Crit Chance":
                    case "Conditional: Crit Chance":
                        end_result.crit_chance += Value[i];
                        break;
                    case "Crit Damage":
                    case "Kill: Crit Damage":
                    case "Conditional: Crit Damage":
                        end_result.crit_power += Value[i];
                        break;
                    case "Status":
                    case "Kill: Status":
                    case "Conditional: Status":
                        end_result.status += Value[i];
                        break;
                    case "Status Stack Damage":
                    case "Kill: Status Stack Damage":
                    case "Conditional: Status Stack Damage":
                        end_result.status_stack_damage += Value[i];
                        break;
                    case "Damage":
                        end_result.damage_boost += Value[i];
                        break;
                    case "Combo Crit Chance":
                        end_result.combo += Value[i];
                        break;
                    case "Status Duration":
                        end_result.status_duration += Value[i];
                        break;
                    case "Fire Rate":
                    case "Kill: Fire Rate":
                    case "Conditional: Fire Rate":
                        end_result.attack_speed += Value[i];
                        break;
                    case "Multishot":
                    case "Kill: Multishot":
                    case "Conditional: Multishot":
                        end_result.multishot += Value[i];
                        break;
                    case "Magazine":
                        end_result.magazine += Value[i];
                        break;
                    case "Reload":
                        end_result.reload += Value[i];
                        break;
                    case "Bane":
                        end_result.bane += Value[i];
                        break;
                    case "Punch Through":
                        end_result.punch_through += Value[i];
                        break;

                    //specific damage increases are unique
                    case "Status Damage":
                        end_result.status_damage += Value[i];
                        break;
                    case "Impact": case "Puncture": case "Slash": case "Cold": case "Electricity": case "Heat": case
                         "Toxin": case "Blast": case "Corrosive": case "Gas": case "Magnetic": case "Radiation":
                         case "Viral":
                        end_result.damage[Effects[i]] = end_result.damage.GetValueOrDefault(Effects[i], 0) + Value[i];
                        break;
                    default:
                        // Ends this effect only; the loop goes on with the next one, same as break
                        // here.
                        continue;
                }
            }
        }

        // Runs after the loop, so a mod name containing "Semi" wipes out all fire rate added by
        // the other mods too.
        if (mod_names.Any(mod => mod.Contains("Semi")))
        {
            end_result.attack_speed = 0;
        }
        // Applied after the Semi check, so this 0.15 fire rate and 1.0 Toxin remain even alongside
        // a Semi mod.
        if(weapon_name == "Lesion")
        {
            end_result.attack_speed += 0.15f;
            end_result.damage["Toxin"]= end_result.damage.GetValueOrDefault("Toxin", 0) + 1f;
        }
        return end_result;
    }
}
