/*
 * Level-select screen. Each AdvN method saves N in the sprit key and then loads the scene named
 * ten. Vee loads the scene named Tro and saves nothing. SelecImp and chonBoss use sprit - 1 as an
 * array index. ResulImpos treats sprit + 1 as the level to unlock after a win.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class bangIm : MonoBehaviour
{
    public int N1;
    public string ten,Tro;

    void Start()
    {
        // Every time the scene starts, sprit goes back to 0, so it holds a level number only after
        // a button is pressed.
        N1 = 0;
        PlayerPrefs.SetInt("sprit", N1);
    }

    public void Vee()
    {
        // Writes nothing, so sprit keeps the 0 that Start stored unless a level was picked first.
        SceneManager.LoadScene(Tro);
    }

    public void Adv1()
    {
        // Level 1: SelecImp spawns ene[0], chonBoss shows anh[0], and a win raises tiep to 2.
        N1 = 1;
        PlayerPrefs.SetInt("sprit", N1);
        // The save happens before the load, so the next scene's Start reads the new level.
        SceneManager.LoadScene(ten);
    }

    public void Adv2()
    {
        // Level 2: a win stores 3, so TienLennn then activates but[0] to but[2].
        N1 = 2;
        PlayerPrefs.SetInt("sprit", N1);
        SceneManager.LoadScene(ten);
    }

    public void Adv3()
    {
        // The same pattern holds for every level. The stored number is the level, and arrays are
        // read at that number minus one.
        N1 = 3;
        PlayerPrefs.SetInt("sprit", N1);
        SceneManager.LoadScene(ten);
    }

    public void Adv4()
    {
        // Level 4 uses ene[3] and anh[3], and a win unlocks up to level 5.
        N1 = 4;
        PlayerPrefs.SetInt("sprit", N1);
        SceneManager.LoadScene(ten);
    }

    public void Adv5()
    {
        N1 = 5;
        PlayerPrefs.SetInt("sprit", N1);
        SceneManager.LoadScene(ten);
    }

    public void Adv6()
    {
        N1 = 6;
        PlayerPrefs.SetInt("sprit", N1);
        SceneManager.LoadScene(ten);
    }

    public void Adv7()
    {
        N1 = 7;
        PlayerPrefs.SetInt("sprit", N1);
        SceneManager.LoadScene(ten);
    }

    public void Adv8()
    {
        N1 = 8;
        PlayerPrefs.SetInt("sprit", N1);
        SceneManager.LoadScene(ten);
    }

    public void Adv9()
    {
        N1 = 9;
        PlayerPrefs.SetInt("sprit", N1);
        SceneManager.LoadScene(ten);
    }

    public void Adv10()
    {
        // Level 10 uses index 9, and a win stores 11 in tiep.
        N1 = 10;
        PlayerPrefs.SetInt("sprit", N1);
        SceneManager.LoadScene(ten);
    }

    public void Adv11()
    {
        N1 = 11;
        PlayerPrefs.SetInt("sprit", N1);
        SceneManager.LoadScene(ten);
    }

    public void Adv12()
    {
        N1 = 12;
        PlayerPrefs.SetInt("sprit", N1);
        SceneManager.LoadScene(ten);
    }

    public void Adv13()
    {
        N1 = 13;
        PlayerPrefs.SetInt("sprit", N1);
        SceneManager.LoadScene(ten);
    }

    public void Adv14()
    {
        N1 = 14;
        PlayerPrefs.SetInt("sprit", N1);
        SceneManager.LoadScene(ten);
    }

    public void Adv15()
    {
        N1 = 15;
        PlayerPrefs.SetInt("sprit", N1);
        SceneManager.LoadScene(ten);
    }

    public void Adv16()
    {
        N1 = 16;
        PlayerPrefs.SetInt("sprit", N1);
        SceneManager.LoadScene(ten);
    }

    public void Adv17()
    {
        N1 = 17;
        PlayerPrefs.SetInt("sprit", N1);
        SceneManager.LoadScene(ten);
    }

    public void Adv18()
    {
        N1 = 18;
        PlayerPrefs.SetInt("sprit", N1);
        SceneManager.LoadScene(ten);
    }

    public void Adv19()
    {
        N1 = 19;
        PlayerPrefs.SetInt("sprit", N1);
        SceneManager.LoadScene(ten);
    }

    public void Adv20()
    {
        N1 = 20;
        PlayerPrefs.SetInt("sprit", N1);
        SceneManager.LoadScene(ten);
    }

    public void Adv21()
    {
        N1 = 21;
        PlayerPrefs.SetInt("sprit", N1);
        SceneManager.LoadScene(ten);
    }

    public void Adv22()
    {
        // Level 22 uses ene[21] and anh[21].
        N1 = 22;
        PlayerPrefs.SetInt("sprit", N1);
        SceneManager.LoadScene(ten);
    }

    public void Adv23()
    {
        N1 = 23;
        PlayerPrefs.SetInt("sprit", N1);
        SceneManager.LoadScene(ten);
    }

    public void Adv24()
    {
        N1 = 24;
        PlayerPrefs.SetInt("sprit", N1);
        SceneManager.LoadScene(ten);
    }

    public void Adv25()
    {
        N1 = 25;
        PlayerPrefs.SetInt("sprit", N1);
        SceneManager.LoadScene(ten);
    }

    public void Adv26()
    {
        N1 = 26;
        PlayerPrefs.SetInt("sprit", N1);
        SceneManager.LoadScene(ten);
    }

    public void Adv27()
    {
        N1 = 27;
        PlayerPrefs.SetInt("sprit", N1);
        SceneManager.LoadScene(ten);
    }

    public void Adv28()
    {
        N1 = 28;
        PlayerPrefs.SetInt("sprit", N1);
        SceneManager.LoadScene(ten);
    }

    public void Adv29()
    {
        N1 = 29;
        PlayerPrefs.SetInt("sprit", N1);
        SceneManager.LoadScene(ten);
    }

    public void Adv30()
    {
        // Level 30: a win stores 31, so TienLennn needs at least 31 buttons.
        N1 = 30;
        PlayerPrefs.SetInt("sprit", N1);
        SceneManager.LoadScene(ten);
    }

    public void Adv31()
    {
        N1 = 31;
        PlayerPrefs.SetInt("sprit", N1);
        SceneManager.LoadScene(ten);
    }

    public void Adv32()
    {
        N1 = 32;
        PlayerPrefs.SetInt("sprit", N1);
        SceneManager.LoadScene(ten);
    }

    public void Adv33()
    {
        N1 = 33;
        PlayerPrefs.SetInt("sprit", N1);
        SceneManager.LoadScene(ten);
    }

    public void Adv34()
    {
        N1 = 34;
        PlayerPrefs.SetInt("sprit", N1);
        SceneManager.LoadScene(ten);
    }

    public void Adv35()
    {
        N1 = 35;
        PlayerPrefs.SetInt("sprit", N1);
        SceneManager.LoadScene(ten);
    }

    public void Adv36()
    {
        N1 = 36;
        PlayerPrefs.SetInt("sprit", N1);
        SceneManager.LoadScene(ten);
    }

    public void Adv37()
    {
        N1 = 37;
        PlayerPrefs.SetInt("sprit", N1);
        SceneManager.LoadScene(ten);
    }

    public void Adv38()
    {
        N1 = 38;
        PlayerPrefs.SetInt("sprit", N1);
        SceneManager.LoadScene(ten);
    }

    public void Adv39()
    {
        N1 = 39;
        PlayerPrefs.SetInt("sprit", N1);
        SceneManager.LoadScene(ten);
    }

    public void Adv40()
    {
        // Level 40 uses index 39, so ene and anh must reach that size.
        N1 = 40;
        PlayerPrefs.SetInt("sprit", N1);
        SceneManager.LoadScene(ten);
    }

    public void Adv41()
    {
        N1 = 41;
        PlayerPrefs.SetInt("sprit", N1);
        SceneManager.LoadScene(ten);
    }

    public void Adv42()
    {
        N1 = 42;
        PlayerPrefs.SetInt("sprit", N1);
        SceneManager.LoadScene(ten);
    }

    public void Adv43()
    {
        // Level 43 is the highest here. It needs 43 entries in ene and anh, and a win stores 44,
        // so TienLennn then activates 44 buttons.
        N1 = 43;
        PlayerPrefs.SetInt("sprit", N1);
        SceneManager.LoadScene(ten);
    }
}
