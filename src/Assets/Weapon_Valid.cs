/*
 * Colours this input field's Image green when its text exactly matches a key in the calculator's
 * loaded weapon list, otherwise red.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class Weapon_Valid : MonoBehaviour
{
    public Cascadia_Empowered_Calc weapon_list_holder;
    public void Change_Colour()
    {
        if (!weapon_list_holder.the_weapon_list.Weapons.ContainsKey(gameObject.GetComponent<TMP_InputField>().text))
        {
            gameObject.GetComponent<Image>().color = Color.red;
        }
        else
        {
            gameObject.GetComponent<Image>().color = Color.green;
        }
    }
}
