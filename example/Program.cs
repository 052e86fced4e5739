// The start: builds the calculator's scene, sends Start, prints the foes, then passes the user's clicks and typing on,
// a command a line from standard input, and prints what the screen then shows.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

// Sets up the scene and lists the foe options, then reads standard input one line at a time until
// it ends or Application.quitting fires. Each line is split into a command word and the rest as
// its argument. The command sets the matching control on the calculator that Scene wired up and
// echoes the new value. Only "sim" and "donthave" print results, through Print_Results.
Scene scene = new Scene();
scene.Start();
Cascadia_Empowered_Calc calc = scene.calc;
for (int i = 0; i < calc.foe_selection.options.Count; i++)
{
    Console.WriteLine($"foe {i}: {calc.foe_selection.options[i].text}");
}

bool quitting = false;
// The loop tests this flag before reading again, so a quit ends the run after the current command.
Application.quitting += () => quitting = true;
string line;
while (!quitting && (line = Console.ReadLine()) != null)
{
    // Splitting into at most two parts keeps spaces inside the argument; "weapon 2 Long Name"
    // gives "weapon" and "2 Long Name", which the weapon case splits again into field 2 and "Long
    // Name".
    string[] words = line.Trim().Split(' ', 2);
    string argument = words.Length > 1 ? words[1].Trim() : "";
    switch (words[0])
    {
        case "weapon":
            string[] field_and_name = argument.Split(' ', 2);
            // Field numbers are 1-based against the three weapon fields; a non-number or one
            // outside 1 to 3 throws here uncaught.
            TMP_InputField field = calc.weapon_selections[int.Parse(field_and_name[0]) - 1];
            field.text = field_and_name.Length > 1 ? field_and_name[1] : "";
            // Setting text on the stub field raises no event, so the colour check is called
            // directly; only exact green prints "green".
            field.gameObject.GetComponent<Weapon_Valid>().Change_Colour();
            Console.WriteLine($"weapon {field_and_name[0]}: {field.text} ({(field.gameObject.GetComponent<Image>().color.Equals(Color.green) ? "green" : "red")})");
            break;
        case "type":
            calc.weapon_type_input.value = int.Parse(argument);
            Console.WriteLine($"weapon type: {calc.weapon_type_input.options[calc.weapon_type_input.value].text}");
            break;
        case "foe":
            calc.foe_selection.value = int.Parse(argument);
            Console.WriteLine($"foe: {calc.foe_selection.options[calc.foe_selection.value].text}");
            break;
        case "capacity":
            Type_Into(calc.mod_capacity_input, "mod capacity", argument);
            break;
        case "slots":
            Type_Into(calc.mod_slots, "mod slots", argument);
            break;
        case "combo":
            Type_Into(calc.combo_input, "combo", argument);
            break;
        case "strip":
            Type_Into(calc.external_armour_strip, "armour strip", argument);
            break;
        case "conditional":
            // Any argument other than exactly "on" turns the toggle off.
            calc.conditional_mods.isOn = argument == "on";
            Console.WriteLine($"conditional mods: {argument}");
            break;
        case "all":
            calc.sim_all_bool.isOn = argument == "on";
            Console.WriteLine($"sim all: {argument}");
            break;
        case "sim":
            calc.Set_Mod_List();
            Print_Results();
            break;
        case "donthave":
            // N is 1-based over the rows currently under Text_Header, top to bottom.
            calc.Text_Header.transform.Cast<Transform>().ElementAt(int.Parse(argument) - 1).gameObject.GetComponent<Dont_Have>().no_mod();
            Print_Results();
            break;
        case "renew":
            scene.renew.Renew();
            Console.WriteLine("every mod is back");
            break;
        case "grab":
            scene.grab.Grab_Weapons_From_API();
            // The stub's Destroy only unparents, so Find on the canvas returns null once the
            // button is destroyed.
            Console.WriteLine(scene.canvas.transform.Find("Grab Weapons") == null ? "the grab button is gone" : "the grab button is still there");
            break;
        case "quit":
            scene.quit.quitt();
            break;
        default:
            Console.WriteLine("commands: weapon N NAME, type N, foe N, capacity V, slots V, combo V, strip V, conditional on|off, all on|off, sim, donthave N, renew, grab, quit");
            break;
    }
}

void Type_Into(TMP_InputField input, string label, string text)
{
    input.text = text;
    Console.WriteLine($"{label}: {input.text}");
}

void Print_Results()
{
    foreach (TMP_Text text in calc.Top_Values)
    {
        // Trimming trailing newlines keeps the output free of blank lines.
        Console.WriteLine(text.text.TrimEnd('\n'));
    }
    string[] rows = scene.Mod_Rows();
    for (int i = 0; i < rows.Length; i++)
    {
        Console.WriteLine($"row {i + 1}: {rows[i]}");
    }
}
