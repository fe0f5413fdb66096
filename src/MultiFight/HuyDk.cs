/*
 * Destroys its own object once either multi-fight health value reaches zero.
 */
using UnityEngine;

public class HuyDk : MonoBehaviour
{
    void Update()
    {
        if (HelPla.Mau <= 0 || HelEne.Mau <= 0)
        {
            Destroy(this.gameObject);
        }
    }
}
