/*
 * Closes the running application when its public method is invoked.
 */
using UnityEngine;

public class Quit : MonoBehaviour
{
    public void quitt()
    {
        Application.Quit();
    }
}
