/*
 * Picks random fighters for two teams and saves each pick in PlayerPrefs as a 1-based value, so 0
 * can mean an empty slot. Image slots 0–2 and keys pla1, pla11, pla111 belong to the first team;
 * slots 3–5 and keys pla2, pla22, pla222 belong to the second. The fight scenes read these keys
 * back. Random1v1v fills one slot per team and clears the rest. Random3v3v fills all six.
 */
using UnityEngine;
using UnityEngine.UI;

public class Ran1dom : MonoBehaviour
{
    public Image[] ima;
    public int Max;
    /// <summary>
    /// Static, so it is shared by every instance. Only Random3v3v sets it to true, and each Start
    /// resets it to false.
    /// </summary>
    public static bool Ran;
    public GameObject Du;
    public GameObject danh;
    public Sprite[] spi;
    public int N1;   public int N11; public int N111;
    public int N2;   public int N22; public int N222;

    void Start()
    {
        Ran = false;
    }

    public void Random1v1v()
    {        
        RanPla1();
        RanPla2();
        // A stored 0 marks a slot as empty, and SelectPla2v2 and SelectWatch skip any slot holding
        // 0. Nulling the four sprites hides pictures left over from an earlier 3v3 pick.
        PlayerPrefs.SetInt("pla11", 0);     PlayerPrefs.SetInt("pla111", 0);
        PlayerPrefs.SetInt("pla22", 0);     PlayerPrefs.SetInt("pla222", 0);
        ima[1].sprite = null;     ima[2].sprite = null;     ima[4].sprite = null;     ima[5].sprite = null;
    }

    public void Random3v3v()
    {
        Ran = true;
        RanPla1();
        RanPla2();
        RanPla111();    RanPla11();
        RanPla22();     RanPla222();
    }

    public void RanPla1()
    {
        // The integer Random.Range excludes its upper bound, so N1 is 0..Max-1 and the saved value
        // is 1..Max. For example, N1 = 2 saves 3, which makes SelectPla2v2 spawn pla[2]. spi needs
        // at least Max sprites.
        N1 = Random.Range(0, Max);
        PlayerPrefs.SetInt("pla1", N1 + 1);
        ima[0].GetComponent<Image>().sprite = spi[N1];
        // Du and danh appear only after a first-team pick, and both modes make one.
        Du.SetActive(true);
        danh.SetActive(true);
    }

    public void RanPla11()
    {
        N11 = Random.Range(0, Max);
        PlayerPrefs.SetInt("pla11", N11 + 1);
        ima[1].GetComponent<Image>().sprite = spi[N11];
    }

    public void RanPla111()
    {
        N111 = Random.Range(0, Max);
        PlayerPrefs.SetInt("pla111", N111 + 1);
        ima[2].GetComponent<Image>().sprite = spi[N111];
    }

    public void RanPla2()
    {
        N2 = Random.Range(0, Max);
        PlayerPrefs.SetInt("pla2", N2 + 1);
        ima[3].GetComponent<Image>().sprite = spi[N2];
    }

    public void RanPla22()
    {
        N22 = Random.Range(0, Max);
        PlayerPrefs.SetInt("pla22", N22 + 1);
        ima[4].GetComponent<Image>().sprite = spi[N22];
    }

    public void RanPla222()
    {
        N222 = Random.Range(0, Max);
        PlayerPrefs.SetInt("pla222", N222 + 1);
        ima[5].GetComponent<Image>().sprite = spi[N222];
    }
}
