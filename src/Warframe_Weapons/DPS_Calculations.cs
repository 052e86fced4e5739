using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class DPS_Calculations : MonoBehaviour {

    //Calculates what the total DPS will be based on character mod stats, weapon stats, and weapon mods. Also takes into account foe stats, but the end of the DPS function is to get fastest kill time based on foes as well
    public static float DPS_Calc(Weapon_Dictionary.WeaponStats _weapon_stats, Weapon_Dictionary.WeaponStats total_mod_values, Foe_Temps foe, float fastest_kill_time, float external_armour_strip, bool recoil_issue = false) {
	//Items to be printed out:
	bool print_stuff = false;

	float modded_status_per_second;
	float modded_flat_damage;
	float modded_multishot;
	float modded_attacks_per_second;
	float modded_status_duration;

	Dictionary<string, float> damage_details;
	float base_damage;

	float damage_time_console;

	float flat_damage_percent_boost;
	float status_damage_percent_boost;

	string[] damage_types = new string[] {"Impact", "Puncture", "Slash", "Cold", "Electricity", "Heat", "Toxin", "Blast", "Corrosive", "Gas", "Magnetic", "Radiation", "Viral"};

	// Must run before weapon_damage(), which reads base_damage when it converts elemental mod
	// percentages into flat damage.
	base_damage = _weapon_stats.damage.Sum(x => x.Value);
	//Damage Details is a dictionary with balanced out types, e.g. Slash:50, Heat:25, etc. We do not double count the Slash damage, i.e. if Blast = Heat + Fire, Fire doesn't appear in the dictionary
	damage_details = weapon_damage();
	// An empty result means either a physical type failed the 20% check or no damage type was
	// found. Returning a large time ranks the build as slow. It also stops modded_flat_damage,
	// which divides every per-type fraction below, from being a sum over nothing.
	if (damage_details.Count == 0) {
	    return 10000f;
	}

	string status_1 = "nothing";
	string status_2 = "nothing";

	float first_second_of_damage = 0f;
	float seventh_second_of_damage = 0f;

	// Combining moves damage between keys without changing the total, so this sum and the
	// type/modded_flat_damage fractions stay valid after combination.
	modded_flat_damage = damage_details.Sum(x => x.Value);	

	flat_damage_percent_boost = total_mod_values.damage_boost; 
	status_damage_percent_boost = total_mod_values.status_stack_damage;

	//AttackSpeedModded = BaseASpeed * (1 + Attack Speed + Steel Fiber(0-0.2) + Animal instinct + Pistoleer + Reflex Sights)
	//Currently does not take into account Protea Passive
	modded_attacks_per_second = _weapon_stats.attack_speed * (1 + total_mod_values.attack_speed);
	//Honestly, this is a hot fix, until I find a way to account for how guns deal with recoil
	if (recoil_issue) {
	    // With this flag the attack-speed mods are ignored and the unmodded rate is used.
	    modded_attacks_per_second = _weapon_stats.attack_speed;
	}

	//Account for Magazine and Reload, weighted summation of 1/Attacks Per Second with the amount of Reload Time
	if (_weapon_stats.magazine != 0) {
	    // Seconds needed to empty the magazine. With 30 rounds, no magazine mod and 10 attacks/s,
	    // that is 3 s. A 2 s reload with no reload mod gives an effective rate of 10 × 3 / (3 + 2)
	    // = 6 attacks/s.
	    float magazine = _weapon_stats.magazine * (1 + total_mod_values.magazine) / modded_attacks_per_second;
	    // Reload mods divide the time: with +0.5, a 2 s reload becomes 2 / 1.5 ≈ 1.33 s.
	    float reload = _weapon_stats.reload / (1 + total_mod_values.reload);
	    modded_attacks_per_second = modded_attacks_per_second * ((magazine) / (magazine + reload));
	}

	//Modded Multishot = BaseMShot * (1 + Multishot)
	modded_multishot = _weapon_stats.multishot * (1 + total_mod_values.multishot);
	//Enforce MShot Min
	modded_multishot = modded_multishot > 1f ? modded_multishot : 1f;


	//Modded Status Rating = BaseStatusRating * (1 + Status Chance) * Modded Attacks per Second * Modded Multishot
	modded_status_per_second = _weapon_stats.status * (1 + total_mod_values.status) * modded_attacks_per_second * modded_multishot;
	//If melee weapon consider combo
	if (_weapon_stats.weapon_type == "Melee") {
	    // Melee status rate is scaled by combo.
	    modded_status_per_second *= _weapon_stats.combo;
	}

	//Status Duration
	modded_status_duration = 1f + 1f * total_mod_values.status_duration;

	//Calculation of Base Damage
	//Boom == Ammo Numerical Benefit Modifier
	float boom = 0f;
	//Do not include throwing weapons, i.e. no ammo
	if (_weapon_stats.weapon_type != "Throwing" && total_mod_values.damage.ContainsKey("Boom")) {
	    boom = (200) * modded_attacks_per_second * modded_multishot * (1 + total_mod_values.bane);
	}

	//Elemental Damage Combinations
	//Create a copy version of the Damage Dictionary for Elemental Combinations
	//Not a great name, but it is elemental after the combinations are made
	Dictionary<string, float> elemental_damage_details = new Dictionary<string, float>(damage_details);
	// Taken before combination. Because combining keeps the total, this value is the same for
	// every candidate.
	float damage_second_1 = modded_flat_damage;

	//Elemental Damage Combinations
	//Check for how many elements there are, and if there are more than 1 element, then find the best combination, else skip
	string[] elements_to_combine = new string[] {"Cold", "Electricity", "Heat", "Toxin"}.Where(element => damage_details.Keys.ToArray().Contains(element)).ToArray();
	if (elements_to_combine.Length > 1) {
	    //Loop through combinations
	    float TTK_to_kill = (foe.health / Armour_Effect_calc(foe.armour, external_armour_strip) + (foe.shields / 0.25f)) / (damage_second_1 * global_multipliers(0));
	    float best_result = 0f;
	    // Holds the reference only.
	    Dictionary<string, float> best_details = elemental_damage_details;

	    for (int i = 0; i < elements_to_combine.Length; i++) {
		for (int j = i + 1; j < elements_to_combine.Length; j++) {
		    // Fresh copy every pass, so removals from the previous candidate do not carry over and
		    // the dictionary kept in best_details is never changed afterwards.
		    elemental_damage_details = new Dictionary<string, float>(damage_details);
		    string s1 = "";
		    string s2 = "";

		    // Indices 0 to 3 not used by this pair, so with four elements each pass also merges
		    // the other pair. With Cold, Electricity, Heat, Toxin and i=0, j=1, Cold+Electricity
		    // gives Magnetic and the unused 2, 3 give Heat+Toxin as Gas.
		    int[] unusedArray = new HashSet<int>(new int[]{0, 1, 2, 3}).Except(new HashSet<int>{i, j}).ToArray();
		    // With two or three elements the unused indices can point past the end of the array.
		    // Setting both to 0 makes the unused-pair checks compare element 0 with itself, which
		    // never matches two different names.
		    if (elements_to_combine.Length <= 3) {
			unusedArray[0] = 0;
			unusedArray[1] = 0; 
		    }

		    // Each block accepts its pair either as (i, j) or as the unused pair, in either order.
		    // At most two blocks fire per pass, and s1 and s2 record their names in firing order.
		    if ((elements_to_combine[i] == "Cold" && elements_to_combine[j] == "Heat") || (elements_to_combine[i] == "Heat" && elements_to_combine[j] == "Cold") || (elements_to_combine[unusedArray[0]] == "Cold" && elements_to_combine[unusedArray[1]] == "Heat") || (elements_to_combine[unusedArray[1]] == "Cold" && elements_to_combine[unusedArray[0]] == "Heat")) {
				float current_value;
				// The existing amount is read from damage_details, the uncombined set, so damage
				// the weapon already has of the combined type is added to rather than replaced.
				if (damage_details.TryGetValue("Blast", out current_value)) {
				    elemental_damage_details["Blast"] = current_value + elemental_damage_details["Cold"] + elemental_damage_details["Heat"];
				}
				else {
				    elemental_damage_details.Add("Blast", elemental_damage_details["Cold"] + elemental_damage_details["Heat"]);
				}
				elemental_damage_details.Remove("Cold");
				elemental_damage_details.Remove("Heat");
				if (s1.Length > 0) {
				    s2 = "Blast";
				}
				else {
				    s1 = "Blast";
				}
		    }
		    if ((elements_to_combine[i] == "Electricity" && elements_to_combine[j] == "Toxin") || (elements_to_combine[i] == "Toxin" && elements_to_combine[j] == "Electricity") || (elements_to_combine[unusedArray[0]] == "Electricity" && elements_to_combine[unusedArray[1]] == "Toxin") || (elements_to_combine[unusedArray[1]] == "Electricity" && elements_to_combine[unusedArray[0]] == "Toxin")) {
				float current_value;
				if (damage_details.TryGetValue("Corrosive", out current_value)) {
				    elemental_damage_details["Corrosive"] = current_value + elemental_damage_details["Electricity"] + elemental_damage_details["Toxin"];
				}
				else {
				    elemental_damage_details.Add("Corrosive", elemental_damage_details["Electricity"] + elemental_damage_details["Toxin"]);
				}
				elemental_damage_details.Remove("Electricity");
				elemental_damage_details.Remove("Toxin");
				if (s1.Length > 0) {
				    s2 = "Corrosive";
				}
				else {
				    s1 = "Corrosive";
				}
		    }
		    if ((elements_to_combine[i] == "Heat" && elements_to_combine[j] == "Toxin") || (elements_to_combine[i] == "Toxin" && elements_to_combine[j] == "Heat") || (elements_to_combine[unusedArray[0]] == "Heat" && elements_to_combine[unusedArray[1]] == "Toxin") || (elements_to_combine[unusedArray[1]] == "Heat" && elements_to_combine[unusedArray[0]] == "Toxin")) {
				float current_value;
				if (damage_details.TryGetValue("Gas", out current_value)) {
				    elemental_damage_details["Gas"] = current_value + elemental_damage_details["Heat"] + elemental_damage_details["Toxin"];
				}
				else {
				    elemental_damage_details.Add("Gas", elemental_damage_details["Heat"] + elemental_damage_details["Toxin"]);
				}
				elemental_damage_details.Remove("Heat");
				elemental_damage_details.Remove("Toxin");
				if (s1.Length > 0) {
				    s2 = "Gas";
				}
				else {
				    s1 = "Gas";
				}
		    }
		    if ((elements_to_combine[i] == "Cold" && elements_to_combine[j] == "Electricity") || (elements_to_combine[i] == "Electricity" && elements_to_combine[j] == "Cold") || (elements_to_combine[unusedArray[0]] == "Cold" && elements_to_combine[unusedArray[1]] == "Electricity") || (elements_to_combine[unusedArray[1]] == "Cold" && elements_to_combine[unusedArray[0]] == "Electricity")) {
				float current_value;
				if (damage_details.TryGetValue("Magnetic", out current_value)) {
				    elemental_damage_details["Magnetic"] = current_value + elemental_damage_details["Cold"] + elemental_damage_details["Electricity"];
				}
				else {
				    elemental_damage_details.Add("Magnetic", elemental_damage_details["Cold"] + elemental_damage_details["Electricity"]);
				}
				elemental_damage_details.Remove("Cold");
				elemental_damage_details.Remove("Electricity");
				if (s1.Length > 0) {
				    s2 = "Magnetic";
				}
				else {
				    s1 = "Magnetic";
				}
		    }
		    if ((elements_to_combine[i] == "Heat" && elements_to_combine[j] == "Electricity") || (elements_to_combine[i] == "Electricity" && elements_to_combine[j] == "Heat") || (elements_to_combine[unusedArray[0]] == "Heat" && elements_to_combine[unusedArray[1]] == "Electricity") || (elements_to_combine[unusedArray[1]] == "Heat" && elements_to_combine[unusedArray[0]] == "Electricity")) {
				float current_value;
				if (damage_details.TryGetValue("Radiation", out current_value)) {
				    elemental_damage_details["Radiation"] = current_value + elemental_damage_details["Heat"] + elemental_damage_details["Electricity"];
				}
				else {
				    elemental_damage_details.Add("Radiation", elemental_damage_details["Heat"] + elemental_damage_details["Electricity"]);
				}
				elemental_damage_details.Remove("Heat");
				elemental_damage_details.Remove("Electricity");
				if (s1.Length > 0) {
				    s2 = "Radiation";
				}
				else {
				    s1 = "Radiation";
				}
		    }
		    if ((elements_to_combine[i] == "Cold" && elements_to_combine[j] == "Toxin") || (elements_to_combine[i] == "Toxin" && elements_to_combine[j] == "Cold") || (elements_to_combine[unusedArray[0]] == "Cold" && elements_to_combine[unusedArray[1]] == "Toxin") || (elements_to_combine[unusedArray[1]] == "Cold" && elements_to_combine[unusedArray[0]] == "Toxin")) {
				float current_value;
				if (damage_details.TryGetValue("Viral", out current_value)) {
				    elemental_damage_details["Viral"] = current_value + elemental_damage_details["Cold"] + elemental_damage_details["Toxin"];
				}
				else {
				    elemental_damage_details.Add("Viral", elemental_damage_details["Cold"] + elemental_damage_details["Toxin"]);
				}
				elemental_damage_details.Remove("Cold");
				elemental_damage_details.Remove("Toxin");
				if (s1.Length > 0) {
				    s2 = "Viral";
				}
				else {
				    s1 = "Viral";
				}
		    }

		    // elemental_dot_damage, weakness_bonus and global_multipliers read the captured
		    // elemental_damage_details variable, so they score the candidate just built. The score
		    // uses the DoT and armour strip reached at the estimated kill time.
		    float total_damage = (elemental_dot_damage(TTK_to_kill) + damage_second_1 + weakness_bonus()) * global_multipliers(0.0f) * Armour_Effect_calc(foe.armour, corrosive_armour_effect(TTK_to_kill));
		    if (total_damage > best_result) {
			best_result = total_damage;
			best_details = elemental_damage_details;
			status_1 = s1;
			status_2 = s2;
		    }
		}
	    }
	    // From here on every local function sees the chosen combination. If no candidate scored
	    // above 0, this is still the uncombined copy and both status names stay "nothing".
	    elemental_damage_details = best_details;
	}

	//Summing everything, excluding Damage Time Cascadia
	damage_second_1 += weakness_bonus();

	//Agrow exception
	//Not sure if the Slash DoT thing is on the wiki, but it's part of the game
	if (_weapon_stats.weapon_type == "Melee") {
	    // Multiplies melee damage by 4.6 in total: 100 becomes 100 + 100 × 3.6 = 460.
	    damage_second_1 += 0.15f * damage_second_1 * 4 * 6;
	}


	//Loops through the foe health
	float damage_second = 0f;
	// Shields and health form one pool, and each second's damage is taken from both together.
	float foe_health = foe.health + foe.shields;

	//Foundation of how much "Initial Damage" is dealt
	float slash_damage;
	//Slash damage has no bearing on initial damage, so we don't need to declare a new variable to even temporarily modify it
	damage_details.TryGetValue("Slash", out slash_damage);
	while (foe_health > 0) {
	    float damage_second_2 = damage_second_1;
	    // DoT, armour strip and stacks are evaluated at the elapsed time before this second is
	    // added.
	    damage_second_2 += elemental_dot_damage(damage_second);

	    //Armour Effect
	    damage_second_2 *= Armour_Effect_calc(foe.armour, corrosive_armour_effect(damage_second));

	    //Slash Calculation
	    if (slash_damage > 0) {
		// Slash DoT is divided by multishot and attack rate because global_multipliers at the end
		// of the second multiplies both back in.
		damage_second_2 += (base_damage) * Damage_Type_Effects.Slash_Effect(modded_status_per_second, slash_damage/modded_flat_damage, damage_second, modded_status_duration) / modded_multishot / modded_attacks_per_second; 
	    }
	    //Expected Damage = Base Damage * (1 + Critical Chance(1 + melee combo z) + Puncture Damage) * Damage Time * (1 + Condition Overload) * (1 + Elemental Damage Bonuses)
	    damage_second_2 *= global_multipliers(damage_second);
	    // Added after every multiplier, so this amount is not scaled by armour, crits or damage
	    // boosts.
	    damage_second_2 += boom;

	    damage_second += 1f;
	    foe_health -= damage_second_2;
	    if (foe_health < 0) {
		// Shortens the last second to the part actually needed. With 300 damage that second and
		// 100 health left, health ends at -200 and the time drops by 200/300, so about a third of
		// the second is counted.
		damage_second += foe_health / damage_second_2;
	    }

	    // After 7 × status duration seconds, the remaining health is extrapolated at the current
	    // per-second damage instead of stepping further. Melee also waits until the combo counter
	    // reaches the 12 cap used in global_multipliers.
	    if (damage_second > 7 * modded_status_duration) {
		if (!(_weapon_stats.weapon_type == "Melee") || _weapon_stats.combo * damage_second * modded_attacks_per_second / 20f >= 12) {
		    damage_second += foe_health / damage_second_2;
		    foe_health = 0;
		}
	    }


	    // damage_second grows by exactly 1 per step until the last step, so these float
	    // comparisons catch the 1st and 7th full seconds. The values are only used in the log.
	    if (damage_second == 1) {
		first_second_of_damage = damage_second_2;
	    }
	    if (damage_second == 7) {
		seventh_second_of_damage = damage_second_2;
	    }
	}

	//Logic Checker
	//Bug met: DoT ticks with damage, and with enough multishot/attack speed, can overshoot the 7 second limit, which means the damage "lingers" that one more second
	//I already make sure that multishot/attack speed isn't too high, but I think it's still possible to overshoot the limit
	//EDIT: Found a way to reduce by confining status DoT. Issue might still be persistent, but it is very rare
	damage_time_console = damage_second;

	// Kill through headshot check
	//Crit Chance increased if melee, but nothing costs * 0
	if (damage_time_console < fastest_kill_time && print_stuff) {
	    float armour_effect = Armour_Effect_calc(foe.armour, corrosive_armour_effect(0));
	    float status = _weapon_stats.status * (1 + total_mod_values.status);
	    float crit_chance = _weapon_stats.crit_chance * (1 + total_mod_values.crit_chance + total_mod_values.combo * Mathf.Clamp(_weapon_stats.combo * damage_second * modded_attacks_per_second / 20, 0, 12)) + Damage_Type_Effects.Puncture_Effect(modded_status_per_second, ((damage_details.TryGetValue("Puncture", out float result)) ? result : 0) / modded_flat_damage, damage_second, modded_status_duration);
	    float crit_multi = _weapon_stats.crit_power * (1 + total_mod_values.crit_power);
	    float total_crit = 1 + (_weapon_stats.crit_chance * (1 + total_mod_values.crit_chance + total_mod_values.combo * Mathf.Clamp(_weapon_stats.combo * damage_second * modded_attacks_per_second / 20, 0, 12)) + Damage_Type_Effects.Puncture_Effect(modded_status_per_second, ((damage_details.TryGetValue("Puncture", out float result1)) ? result1 : 0) / modded_flat_damage, damage_second, modded_status_duration)) * (_weapon_stats.crit_power * (1 + total_mod_values.crit_power));
	    float damage_boost = flat_damage_boost(damage_second);

	    //Slash Damage
	    float slash_damage_percent = 0f;
	    float slash_damage_add = 0f;

	    if (slash_damage > 0) {
		slash_damage_add = (_weapon_stats.damage.Sum(x => x.Value)) * Damage_Type_Effects.Slash_Effect(modded_status_per_second, slash_damage / modded_flat_damage, damage_second, modded_status_duration) / modded_multishot / modded_attacks_per_second; 
		slash_damage_percent = slash_damage_add / (_weapon_stats.damage.Sum(x => x.Value));
	    }

	    //Other DoT Damage Before Boosts
	    float other_dot_damage = elemental_dot_damage(damage_second);

	    List<string> vlist = new List<string>();
	    List<float> flist = new List<float>();

	    foreach (KeyValuePair<string, float> it in damage_details) {
		vlist.Add(it.Key);
		flist.Add(it.Value);
	    }
	    // Pads to five entries because the log reads indices 0 to 4. Types beyond the fifth are
	    // not printed.
	    while (vlist.Count < 5) {
		vlist.Add("null");
		flist.Add(0);
	    }

	    Debug.Log("All Info\n" + "Weapon&Mod Stats\n" + "Weapon Name " + _weapon_stats.Name + "\nAttack Speed Reloaded: " + modded_attacks_per_second.ToString() + "\nStatus: " + status.ToString() + "\nStatus Per Second: " + modded_status_per_second.ToString() + "\n\nDamage Boost: " + damage_boost.ToString() + "\nCrit Chance: " + crit_chance.ToString() + "\nCrit Multi: " + crit_multi.ToString() + "\nCrit Power: " + total_crit.ToString() + "\nMultishot: " + modded_multishot.ToString() + "\n\nKill Time: " + fastest_kill_time.ToString() + "\n\nStatus Type 1: " + status_1 + "\nStatus Type 2: " + status_2 + "\n\nDamage Before Boosts: " + damage_second_1.ToString() + "\nSlash DoT Damage Before Boosts: " + slash_damage_add.ToString() + "\nOther DoT Damage Before Boosts: " + other_dot_damage.ToString() + "\n\nArmour Damage Multiplier: " + armour_effect.ToString() + "\nFirst Second of Damage: " + first_second_of_damage.ToString() + "\nSevanth Second of Damage: " + seventh_second_of_damage.ToString() + "\nTime to Kill: " + damage_time_console.ToString() + "\n\n" + " Specific Damage\n" + "Base Damage: " + base_damage.ToString() + "\n" + " Slash Damage: " + slash_damage.ToString() + "\n" + " Slash Percentage: " + (slash_damage / modded_flat_damage).ToString() + "\n" + " Slash Magnitude: " + slash_damage_percent.ToString() + "\n\n" + vlist[0] + ": " + flist[0].ToString() + "\n" + vlist[1] + ": " + flist[1].ToString() + "\n" + vlist[2] + ": " + flist[2].ToString() + "\n" + vlist[3] + ": " + flist[3].ToString() + "\n" + vlist[4] + ": " + flist[4].ToString() + "\n");
	}
	// Kill time in seconds, and it may be fractional.
	return damage_time_console;

	//Builds the modded damage per type; physical types below 20% of the base damage make the build invalid
	Dictionary<string, float> weapon_damage() {
	    // Modded physical types scale the weapon's own value. Modded elementals add base_damage ×
	    // mod on top of any innate amount, and unmodded types keep their innate value. With base
	    // 100, a +0.9 Heat mod and no innate Heat gives 90. A modded physical type at or below 20
	    // of base 100 empties the whole result.
	    Dictionary<string, float> details = new Dictionary<string, float>();
	    foreach (string type in damage_types) {
		if (total_mod_values.damage.TryGetValue(type, out float mod_value)) {
		    if (type == "Impact" || type == "Puncture" || type == "Slash") {
			if (!_weapon_stats.damage.TryGetValue(type, out float physical_damage) || physical_damage <= 0.2 * base_damage) {
			    return new Dictionary<string, float>();
			}
			details.Add(type, physical_damage * (1f + mod_value));
		    }
		    else if (_weapon_stats.damage.TryGetValue(type, out float elemental_damage)) {
			details.Add(type, elemental_damage + base_damage * mod_value);
		    }
		    else {
			details.Add(type, base_damage * mod_value);
		    }
		}
		else if (_weapon_stats.damage.TryGetValue(type, out float unmodded_damage)) {
		    details.Add(type, unmodded_damage);
		}
	    }
	    return details;
	}

	//Damage over time from the elemental status effects at the given second
	float elemental_dot_damage(float second) {
	    // Cold, Corrosive, Magnetic, Viral and Radiation add no DoT here.
	    string[] dot_types = new string[] {"Electricity", "Heat", "Toxin", "Gas", "Blast"};
	    float dot_damage = 0f;
	    foreach (string dot_type in dot_types) {
		if (elemental_damage_details.TryGetValue(dot_type, out float type_damage)) {
		    float effect = Damage_Type_Effects.Elemental_Damage_Effect(modded_status_per_second, type_damage / modded_flat_damage, second, modded_status_duration);
		    // Gas and Blast get no per-type boost from total_mod_values.damage.
		    if (dot_type == "Gas" || dot_type == "Blast") {
			dot_damage += base_damage * effect;
		    }
		    else {
			float type_boost = total_mod_values.damage.TryGetValue(dot_type, out float boost_value) ? 1f + boost_value : 1f;
			dot_damage += base_damage * type_boost * effect;
		    }
		}
	    }
	    // Divided out because every caller multiplies this by global_multipliers, which applies
	    // multishot and attack rate again. DoT scales through modded_status_per_second instead.
	    dot_damage /= modded_multishot;
	    dot_damage /= modded_attacks_per_second;
	    dot_damage *= 1f + total_mod_values.bane;
	    dot_damage *= 1f + total_mod_values.status_damage;
	    return dot_damage;
	}

	//Multishot, attack speed, crits, damage boosts, faction bane, melee combo and magnetic/viral
	float global_multipliers(float second = 0f) {
	    float multiplier = 1f;
	    multiplier *= modded_multishot;
	    multiplier *= modded_attacks_per_second;
	    // Crit factor is 1 + crit chance × crit power. With 0.3 chance, power 2 and no mods, combo
	    // or Puncture, that is 1.6. The combo counter is combo × seconds × attack rate / 20, kept
	    // between 0 and 12: combo 1 at 2 attacks/s for 60 s gives 6.
	    multiplier *= 1f + (_weapon_stats.crit_chance * (1f + total_mod_values.crit_chance + total_mod_values.combo * Mathf.Clamp(_weapon_stats.combo * second * modded_attacks_per_second / 20f, 0f, 12f)) + Damage_Type_Effects.Puncture_Effect(modded_status_per_second, (damage_details.TryGetValue("Puncture", out float puncture_damage) ? puncture_damage : 0f) / modded_flat_damage, second, modded_status_duration)) * (_weapon_stats.crit_power * (1f + total_mod_values.crit_power));
	    multiplier *= flat_damage_boost(second);
	    multiplier *= 1f + total_mod_values.bane;
	    // Weapons with combo 0 skip both combo factors.
	    if (_weapon_stats.combo > 0f) {
		multiplier *= _weapon_stats.combo;
		multiplier *= 1f + 0.25f * total_mod_values.combo * Mathf.Clamp(_weapon_stats.combo * second * modded_attacks_per_second / 20f, 0f, 12f);
	    }
	    multiplier *= magnetic_viral_multiplier(second);
	    return multiplier;
	}

	//Magnetic boosts damage to shields, Viral boosts damage to health
	float magnetic_viral_multiplier(float second = 0f) {
	    float multiplier = 1f;
	    if (elemental_damage_details.TryGetValue("Magnetic", out float magnetic_damage)) {
		// Magnetic is weighted by the foe's shield share and Viral by its health share.
		multiplier += Damage_Type_Effects.Magnetic_Viral_Effect(modded_status_per_second, magnetic_damage / modded_flat_damage, second, modded_status_duration) * foe.shields_percent;
	    }
	    if (elemental_damage_details.TryGetValue("Viral", out float viral_damage)) {
		multiplier += Damage_Type_Effects.Magnetic_Viral_Effect(modded_status_per_second, viral_damage / modded_flat_damage, second, modded_status_duration) * foe.health_percent;
	    }
	    return multiplier;
	}

	//Armour stripped by external sources, Heat and Corrosive
	float corrosive_armour_effect(float second) {
	    // The sum is used as the fraction of armour removed. Heat only counts if it survived
	    // combination.
	    float strip = external_armour_strip;
	    if (elemental_damage_details.TryGetValue("Heat", out float heat_damage)) {
		strip += Damage_Type_Effects.Heat_Armour_Effect(modded_status_per_second, heat_damage / modded_flat_damage, second, modded_status_duration);
	    }
	    if (elemental_damage_details.TryGetValue("Corrosive", out float corrosive_damage)) {
		strip += Damage_Type_Effects.Corrosive_Effect(modded_status_per_second, corrosive_damage / modded_flat_damage, second, modded_status_duration);
	    }
	    return strip;
	}

	//Extra damage from the foe's damage type weaknesses and resistances
	float weakness_bonus() {
	    float bonus = 0f;
	    foreach (string type_name in damage_types) {
		if (elemental_damage_details.TryGetValue(type_name, out float type_value) && foe.damage_taken_modifiers.TryGetValue(type_name, out float taken_modifier)) {
		    // A 1.5 modifier on 100 Slash adds 50, and a 0.5 modifier subtracts 50. Only types
		    // present in both dictionaries count.
		    bonus += type_value * (taken_modifier - 1f);
		}
	    }
	    return bonus;
	}

	//Flat damage boost plus stacking status damage boost
	float flat_damage_boost(float second = 0f) {
	    // Status stacks are status per second × elapsed time × duration, kept between 0 and 6. At
	    // 2 status/s, duration 1, second 2, that is 4 stacks.
	    return 1f + flat_damage_percent_boost + status_damage_percent_boost * Mathf.Clamp(modded_status_per_second * second * modded_status_duration, 0f, 6f);
	}
    }

    /// <summary>
    /// Reduction is a fraction of armour removed, and the clamp keeps the result between 0.1 and 1.
    /// With 300 armour and no reduction: 1 - 0.9 × sqrt(300/2700) = 0.7. A reduction of 1 or more
    /// gives 1.
    /// </summary>
    public static float Armour_Effect_calc (float armour, float reduction) {
	armour -= armour * reduction;
	armour = Mathf.Clamp(armour, 0f, 2700f);
	return 1f - 0.90f * Mathf.Sqrt(armour / 2700); 
    }


}
