/*
 * Shows the picture for the chosen level, anh[sprit - 1], which needs sprit to be at least 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class chonBoss : MonoBehaviour
{
    public Sprite[] anh;
    public int n;
    public Image im;
    void Start()
    {
        n = PlayerPrefs.GetInt("sprit");
        im.sprite = anh[n-1];
    }
}
