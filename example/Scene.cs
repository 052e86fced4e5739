// The calculator's scene, built in code as the Unity editor holds it, its public fields wired as the inspector would;
// the example and the tests build it here.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Scene
{
    public GameObject canvas = new GameObject("Canvas");
    public Cascadia_Empowered_Calc calc;
    public Renew_Mods renew;
    public Quit quit;
    public Grab_Weapons grab;

    public Scene()
    {
        calc = Add<Cascadia_Empowered_Calc>("Calculator");
        calc.weapon_selections = new TMP_InputField[] { Add<TMP_InputField>("Weapon 1"), Add<TMP_InputField>("Weapon 2"), Add<TMP_InputField>("Weapon 3") };
        foreach (TMP_InputField weapon_field in calc.weapon_selections)
        {
            weapon_field.gameObject.AddComponent<Image>();
            weapon_field.gameObject.AddComponent<Weapon_Valid>().weapon_list_holder = calc;
        }
        calc.weapon_type_input = Add<TMP_Dropdown>("Weapon Type");
        calc.weapon_type_input.AddOptions(new List<string> { "Rifle", "Shotgun", "Secondary", "Melee" });
        calc.foe_selection = Add<TMP_Dropdown>("Foe");
        calc.mod_capacity_input = Add<TMP_InputField>("Mod Capacity");
        calc.mod_slots = Add<TMP_InputField>("Mod Slots");
        calc.combo_input = Add<TMP_InputField>("Combo");
        calc.external_armour_strip = Add<TMP_InputField>("Armour Strip");
        calc.conditional_mods = Add<Toggle>("Conditional Mods");
        calc.sim_all_bool = Add<Toggle>("Sim All");
        calc.loading_bar = Add<Slider>("Loading Bar");
        calc.Top_Values = new TMP_Text[] { Add<TextMeshProUGUI>("Best Weapon"), Add<TextMeshProUGUI>("Best Mods"), Add<TextMeshProUGUI>("Kill Time") };
        calc.Text_Header = Add("Text_Header");

        // The prefab of a mod row, outside the scene
        calc.mod_display = new GameObject("Mod Display");
        TMP_Text mod_text = new GameObject("Text (TMP)").AddComponent<TextMeshProUGUI>();
        mod_text.transform.SetParent(calc.mod_display.transform);
        calc.mod_display.AddComponent<Dont_Have>().mod_name = mod_text;

        renew = Add<Renew_Mods>("Renew Mods");
        quit = Add<Quit>("Quit");
        grab = Add<Grab_Weapons>("Grab Weapons");
        grab.button_to_destroy = grab.gameObject;
    }

    private GameObject Add(string name)
    {
        GameObject obj = new GameObject(name);
        obj.transform.SetParent(canvas.transform);
        return obj;
    }

    private T Add<T>(string name) where T : Component, new()
    {
        return Add(name).AddComponent<T>();
    }

    // The mod names that the rows under Text_Header show, top to bottom
    public string[] Mod_Rows()
    {
        return calc.Text_Header.transform.Cast<Transform>().Select(row => row.Find("Text (TMP)").gameObject.GetComponent<TMP_Text>().text).ToArray();
    }

    // Sends Start to every object of the scene, as the engine does when the scene loads
    public void Start()
    {
        foreach (Transform child in canvas.transform)
        {
            child.gameObject.SendMessage("Start");
        }
    }
}
