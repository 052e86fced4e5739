/*
 * Saves the shown mod name as a PlayerPrefs flag, then destroys this object.
 */
using UnityEngine;
using TMPro;

public class Dont_Have : MonoBehaviour
{
    public TMP_Text mod_name;

    public void no_mod()
    {
        PlayerPrefs.SetInt(mod_name.text, 1);
        Destroy(gameObject);
    }
}
