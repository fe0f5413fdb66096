/*
 * Loads how many levels are unlocked from tiep, defaulting to 1, and turns on that many level
 * buttons.
 */
using UnityEngine;

public class TienLennn : MonoBehaviour
{
    public static int Len;
    public GameObject[] but;
    public float l;

    void Start()
    {
        if(PlayerPrefs.HasKey("tiep"))
        {
            Len = PlayerPrefs.GetInt("tiep");
        }
        else
        {
            Len = 1;
        }            
        
        // For example, Len 3 activates but[0] to but[2]. but needs at least Len entries.
        for(int a =0; a < Len; a++)
        {
            but[a].SetActive(true);
        }
    }

    void Update()
    {
        l = Len;
    }
}
