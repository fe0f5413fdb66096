/*
 * Counts time until stat becomes true. dem is shown while the count is between 1 and 2 seconds.
 * Past 2 seconds dem is hidden, stat is set to true, and k is reset.
 */
using UnityEngine;

public class GameMana : MonoBehaviour
{
    public static float k;
    public static bool stat;
    public GameObject dem;

    void Start()
    {
        stat = false;
        k = 0;
    }

    void Update()
    {
        // Once stat is true, k stays at 0, so dem does not show again until Start runs again.
        if(stat == false)
        {
            k += Time.deltaTime;
        }

        if(k > 1 && k < 2)
        {
            dem.SetActive(true);
        }

        if(k> 2)
        {
            dem.SetActive(false);
            stat = true;
            k = 0;
        }
    }
}
