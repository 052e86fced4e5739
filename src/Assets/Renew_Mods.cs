/*
 * Erases every saved PlayerPrefs entry, clearing all stored flags together.
 */
using UnityEngine;

public class Renew_Mods : MonoBehaviour
{
    public void Renew()
    {
        PlayerPrefs.DeleteAll();
    }
}
