/*
 * Downloads a JSON array of weapons from a web API, parses it with Unity's JsonUtility into the
 * serializable Damage, Attack and Weapon classes, and writes one CSV row per selected attack into
 * the project's Resources folder. A UI button calls Grab_Weapons_From_API, which starts the
 * Call_Weapon_API coroutine. After a successful request, the coroutine wraps and parses the
 * response, passes the weapons to WriteToCSV, and then logs every weapon and attack. JsonUtility
 * fills fields only where their names match JSON keys exactly, so renaming a field silently leaves
 * it at its default value. WriteToCSV destroys the configured button once the file is written.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using TMPro;

/// <summary>
/// Each field holds one attack's damage of a single type. Types missing from the JSON stay 0, so
/// CombineAttacks and the CSV rows get 0 for them rather than failing.
/// </summary>
[Serializable]
public class Damage {
    public double impact;
    public double puncture;
    public double slash;
    public double heat;
    public double cold;
    public double electricity;
    public double toxin;
    public double gas;
    public double viral;
    public double corrosive;
    public double blast;
    public double magnetic;
    public double radiation;
    public double trueDamage;
    /// <summary>
    /// The @ prefix lets a C# keyword be a field name, so this field matches the JSON key "void".
    /// </summary>
    public double @void;

}

[Serializable]
public class Attack {
    public string name;
    public double status_chance;
    public Damage damage;
}

[Serializable]
public class Weapon {
    public string name;
    public string category;
    public string type;
    public double criticalChance;
    public double criticalMultiplier;
    public double fireRate;
    public int multishot;
    public int magazineSize;
    public double reloadTime;
    public string trigger;
    public List<Attack> attacks;
}

[Serializable]
public class WeaponList {
    /// <summary>
    /// JsonUtility cannot parse a top-level array, so the raw response is wrapped as an object
    /// whose only key matches this field's name.
    /// </summary>
    public Weapon[] weapons;
}

public class Grab_Weapons : MonoBehaviour {
    /// <summary>
    /// Call_Weapon_API expects this endpoint to return a bare JSON array, because the response is
    /// wrapped before parsing.
    /// </summary>
    private string url = "https://api.warframestat.us/weapons";

    public GameObject button_to_destroy;
    public void Grab_Weapons_From_API() {
	StartCoroutine(Call_Weapon_API());
    }

    /// <summary>
    /// Yielding on SendWebRequest suspends the coroutine until the response arrives, so the UI does
    /// not block while the download runs.
    /// </summary>
    IEnumerator Call_Weapon_API() {
	Debug.Log("Started");
	UnityWebRequest www = UnityWebRequest.Get(url);

	// Wait for the request to complete
	yield return www.SendWebRequest();

	// Print that the request is finished
	Debug.Log("finished");

	// Check for errors
	if (www.result == UnityWebRequest.Result.ConnectionError || www.result == UnityWebRequest.Result.ProtocolError) {
	    // On a connection or protocol failure, only the error is logged: no CSV is written and the
	    // button is not destroyed, so it can be pressed again.
	    Debug.LogError(www.error);
	}
	else {
	    // Parse and handle the response
	    string response = www.downloadHandler.text;
	    string wrappedJson = "{\"weapons\":" + response + "}";
	    WeaponList data = JsonUtility.FromJson<WeaponList>(wrappedJson);

	    //WriteToCSV
	    WriteToCSV(data.weapons);

	    // Print each weapon
	    foreach (Weapon weapon in data.weapons) {
		Debug.Log($"Name: {weapon.name}, Type: {weapon.type}, Crit Chance: {weapon.criticalChance}%, Crit Multiplier: {weapon.criticalMultiplier}, Fire Rate: {weapon.fireRate}, Multishot: {weapon.multishot}, Magazine Size: {weapon.magazineSize}, Reload Time: {weapon.reloadTime}");
		foreach (Attack attack in weapon.attacks) {
		    Debug.Log($"Attack: {attack.name}, Status Chance: {attack.status_chance}%");
		    Debug.Log($"Impact: {attack.damage.impact}, Puncture: {attack.damage.puncture}, Slash: {attack.damage.slash}, Heat: {attack.damage.heat}, Cold: {attack.damage.cold}, Electric: {attack.damage.electricity}, Toxin: {attack.damage.toxin}, Gas: {attack.damage.gas}, Viral: {attack.damage.viral}, Corrosive: {attack.damage.corrosive}, Blast: {attack.damage.blast}, Magnetic: {attack.damage.magnetic}, Radiation: {attack.damage.radiation}, True: {attack.damage.trueDamage}, Void: {attack.damage.@void}");
		}
	    }
	}
    }

    /// <summary>
    /// Writes a header row and then, for each weapon, only the attacks it selects. It finishes by
    /// destroying the button, so it must run after parsing has succeeded.
    /// </summary>
    private void WriteToCSV(Weapon[] weapons) {
	string path = "Assets/Resources/weapon_data.csv";
	// Passing false for append truncates any existing file, so each run replaces the previous data
	// instead of adding to it.
	using (StreamWriter writer = new StreamWriter(path, false)) {
	    writer.WriteLine("Name,Type,CritChance,CritMultiplier,FireRate,Multishot,MagazineSize,ReloadTime,StatusChance,Impact,Puncture,Slash,Heat,Cold,Electric,Toxin,Gas,Viral,Corrosive,Blast,Magnetic,Radiation,TrueDamage,VoidDamage,trigger");
	    foreach (Weapon weapon in weapons) {
		foreach (Attack attack in weapon.attacks) {
		    // combined starts with a null name, so the "Combined Attack" branches below match only
		    // when an impact attack was merged with its explosion.
		    Attack combined = new Attack();
		    if (attack.name == "Arrow Impact") {
			List<Attack> att1 = new List<Attack>();
			att1.Add(attack);
			// Find returns null when the weapon has no matching explosion attack. CombineAttacks
			// then returns an unnamed Attack, and no combined row is written for this weapon.
			att1.Add(weapon.attacks.Find(a => a.name == "Arrow Explosion"));
			    
			combined = CombineAttacks(att1);
		    }
		    else if (attack.name == "Projectile Impact") {
			List<Attack> att1 = new List<Attack>();
			att1.Add(attack);
			att1.Add(weapon.attacks.Find(a => a.name == "Projectile Explosion"));
			   
			combined = CombineAttacks(att1);
		    }

		    // Non-secondary weapons and throwing secondaries write weapon.type in the second
		    // column. Every other secondary writes weapon.category instead, so a secondary pistol
		    // is recorded as "Secondary".
		    if (weapon.category != "Secondary" || weapon.type == "Throwing") {
			// Only attacks with these four names are written directly, so a weapon that has two of
			// them, for example Normal Attack and Charged Shot, gets two rows. Critical chance is
			// multiplied by 100, but status chance is written unchanged.
			// FormattableString.Invariant always writes a period as the decimal separator, so
			// commas only ever separate columns.
			if (attack.name == "Normal Attack" || attack.name == "Charged Shot" || attack.name == "Unzoomed" || attack.name == "Beam") {
			    writer.WriteLine(FormattableString.Invariant($"{weapon.name},{weapon.type},{weapon.criticalChance * 100},{weapon.criticalMultiplier},{weapon.fireRate},{weapon.multishot},{weapon.magazineSize},{weapon.reloadTime},{attack.status_chance},{attack.damage.impact},{attack.damage.puncture},{attack.damage.slash},{attack.damage.heat},{attack.damage.cold},{attack.damage.electricity},{attack.damage.toxin},{attack.damage.gas},{attack.damage.viral},{attack.damage.corrosive},{attack.damage.blast},{attack.damage.magnetic},{attack.damage.radiation},{attack.damage.trueDamage},{attack.damage.@void},{weapon.trigger}"));
			}
			else if (combined.name == "Combined Attack") {
			    writer.WriteLine(FormattableString.Invariant($"{weapon.name},{weapon.type},{weapon.criticalChance * 100},{weapon.criticalMultiplier},{weapon.fireRate},{weapon.multishot},{weapon.magazineSize},{weapon.reloadTime},{combined.status_chance},{combined.damage.impact},{combined.damage.puncture},{combined.damage.slash},{combined.damage.heat},{combined.damage.cold},{combined.damage.electricity},{combined.damage.toxin},{combined.damage.gas},{combined.damage.viral},{combined.damage.corrosive},{combined.damage.blast},{combined.damage.magnetic},{combined.damage.radiation},{combined.damage.trueDamage},{combined.damage.@void},{weapon.trigger}"));
			}

		    }
		    else {
			if (attack.name == "Normal Attack" || attack.name == "Charged Shot" || attack.name == "Unzoomed" || attack.name == "Beam") {
			    writer.WriteLine(FormattableString.Invariant($"{weapon.name},{weapon.category},{weapon.criticalChance * 100},{weapon.criticalMultiplier},{weapon.fireRate},{weapon.multishot},{weapon.magazineSize},{weapon.reloadTime},{attack.status_chance},{attack.damage.impact},{attack.damage.puncture},{attack.damage.slash},{attack.damage.heat},{attack.damage.cold},{attack.damage.electricity},{attack.damage.toxin},{attack.damage.gas},{attack.damage.viral},{attack.damage.corrosive},{attack.damage.blast},{attack.damage.magnetic},{attack.damage.radiation},{attack.damage.trueDamage},{attack.damage.@void},{weapon.trigger}"));
			}
			else if (combined.name == "Combined Attack") {
			    writer.WriteLine(FormattableString.Invariant($"{weapon.name},{weapon.category},{weapon.criticalChance * 100},{weapon.criticalMultiplier},{weapon.fireRate},{weapon.multishot},{weapon.magazineSize},{weapon.reloadTime},{combined.status_chance},{combined.damage.impact},{combined.damage.puncture},{combined.damage.slash},{combined.damage.heat},{combined.damage.cold},{combined.damage.electricity},{combined.damage.toxin},{combined.damage.gas},{combined.damage.viral},{combined.damage.corrosive},{combined.damage.blast},{combined.damage.magnetic},{combined.damage.radiation},{combined.damage.trueDamage},{combined.damage.@void},{weapon.trigger}"));
			}
		    }
		}
	    }
	}
	Debug.Log($"Data written to {path}");

	// The button is destroyed only after the file has been closed, which prevents a second
	// download from starting once the data exists.
	Destroy(button_to_destroy);
    }

    /// <summary>
    /// Sums the status chance and every damage type of the first two list entries. For example,
    /// impact 10 with status 0.2 plus explosion 40 with status 0.1 gives impact 50 with status 0.3.
    /// If either entry is null, it returns an empty Attack whose null name keeps WriteToCSV from
    /// writing a row.
    /// </summary>
    private Attack CombineAttacks(List<Attack> attacks)
    {
        // Unpack attacks
        Attack arrowImpact = attacks[0];
        Attack arrowExplosion = attacks[1];

	if (arrowImpact == null || arrowExplosion == null) {return new Attack();}
        // Create the combined attack
        Attack combinedAttack = new Attack
        {
            name = "Combined Attack",
            status_chance = arrowImpact.status_chance + arrowExplosion.status_chance,
            damage = new Damage
            {
                impact = arrowImpact.damage.impact + arrowExplosion.damage.impact,
                puncture = arrowImpact.damage.puncture + arrowExplosion.damage.puncture,
                slash = arrowImpact.damage.slash + arrowExplosion.damage.slash,
                heat = arrowImpact.damage.heat + arrowExplosion.damage.heat,
                cold = arrowImpact.damage.cold + arrowExplosion.damage.cold,
                electricity = arrowImpact.damage.electricity + arrowExplosion.damage.electricity,
                toxin = arrowImpact.damage.toxin + arrowExplosion.damage.toxin,
                gas = arrowImpact.damage.gas + arrowExplosion.damage.gas,
                viral = arrowImpact.damage.viral + arrowExplosion.damage.viral,
                corrosive = arrowImpact.damage.corrosive + arrowExplosion.damage.corrosive,
                blast = arrowImpact.damage.blast + arrowExplosion.damage.blast,
                magnetic = arrowImpact.damage.magnetic + arrowExplosion.damage.magnetic,
                radiation = arrowImpact.damage.radiation + arrowExplosion.damage.radiation,
                trueDamage = arrowImpact.damage.trueDamage + arrowExplosion.damage.trueDamage,
                @void = arrowImpact.damage.@void + arrowExplosion.damage.@void
            }
        };

	return combinedAttack;
    }
}
