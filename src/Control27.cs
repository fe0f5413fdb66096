/*
 * Keeps the on-screen controls in step with a Vegitoo player found at start. Each frame it hides
 * Chan while the game is paused and shows each of b1, b2 and b3 only once the matching player
 * timer has reached its maximum. The remaining public methods each forward to one player action.
 */
using UnityEngine;
public class Control27 : MonoBehaviour
{
    public Vegitoo player;
    public GameObject b1, b2, b3,Chan;
    
    float a, b, c;

    float aMax, bMax, cMax;

    // Start is called before the first frame update
    void Start()
    {
        // Overwrites any Inspector value with the first active Vegitoo in the scene, which Update
        // then reads every frame.
        player = FindObjectOfType<Vegitoo>();
    }

    // Update is called once per frame
    void Update()
    {
        // A timeScale of exactly zero hides Chan; any other value, slowed time included, shows it.
        if(Time.timeScale == 0f)
        {
            Chan.SetActive(false);
        }
        else
        {
            Chan.SetActive(true);
        }

        // For example, with t1 = 4.9 and max1 = 5, b1 stays hidden; once t1 reaches 5, b1 is
        // shown.
        if(player.t1 >= player.max1)
        {
            b1.SetActive(true);
        }
        else
        {
            b1.SetActive(false);
        }

        if (player.t2 >= player.max2)
        {
            b2.SetActive(true);
        }
        else
        {
            b2.SetActive(false);
        }


        if (player.t3 >= player.max3)
        {
            b3.SetActive(true);
        }
        else
        {
            b3.SetActive(false);
        }



    }
    /// <summary>
    /// These methods take no arguments and return nothing, the shape a UI event can call.
    /// </summary>
    public void cLeft()
    {
        player.Left();
    }

    public void cRight()
    {
        player.Right();
    }
    public void cThoi()
    {
        player.Thooi();
    }
    public void dJumpp()
    {
        player.JuMp();
    }

    public void eAttackkkk()
    {
        player.ATTACKK();
    }

    public void fHoi()
    {
        player.HoiSkil();
    }

    public void gThoiHoi()
    {
        player.ThoiHoi();
    }

    public void hSkill1()
    {
        player.Skill1();
    }

    public void iSkill2()
    {
        player.Skill2();
    }
    public void kSkill3()
    {
        player.Skill3();
    }
}
