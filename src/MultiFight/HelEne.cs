/*
 * Second-team health bar for the multi-fight scene. Mau starts at the inspector mauMax, and the
 * bar width follows Mau divided by mauMax, floored at 0.
 */
using UnityEngine;

public class HelEne : MonoBehaviour
{
    public float mauMax;
    public float ma;
    public static float Mau;

    void Start()
    {       
        Mau = mauMax;
    }

    void Update()
    {
        ma = Mau;
        if (Mau >= 0)
        {
            this.transform.localScale = new Vector3(Mau / mauMax, 1, 1);
        }
        else
        {
            this.transform.localScale = new Vector3(0, 1, 1);
        }
    }
}
