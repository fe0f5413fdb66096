/*
 * Looks up the QCfull instance, retrying every frame while none is found.
 */
using UnityEngine;

public class thoatTroLai : MonoBehaviour
{
    public QCfull adddd;
    void Start()
    {
        adddd = FindObjectOfType<QCfull>();

    }

    void Update()
    {
        if (adddd == null)
        {
            adddd = FindObjectOfType<QCfull>();
        }
    }

    /// <summary>
    /// Asks the found QCfull to show its interstitial if it has loaded.
    /// </summary>
    public void Thoat()
    {
        adddd.Show();
    }
}
