/*
 * Destroys its own object as soon as either shared health value reaches zero.
 */
using UnityEngine;

public class HuyControl : MonoBehaviour
{
    void Update()
    {
        if (HealthPla.Mau <= 0 || HealthEne.Mau <= 0)
        {
            Destroy(this.gameObject);
        }
    } 
}
