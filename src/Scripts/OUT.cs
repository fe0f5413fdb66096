/*
 * Quits the application on any frame where the Escape key is pressed.
 */
using UnityEngine;

public class OUT : MonoBehaviour
{
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }
}
