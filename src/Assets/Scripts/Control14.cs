/*
 * Relays UI input to a Blazee found in the scene. Each frame it shows or hides Chan depending on
 * whether time is paused. It also shows or hides b1, b2 and b3 by comparing the player's t1, t2
 * and t3 against max1, max2 and max3. Its public methods each call the matching Blazee method.
 */
using UnityEngine;
using UnityEngine.UI;
public class Control14 : MonoBehaviour
{
    public Blazee player;
    public GameObject b1, b2, b3, Chan;
    private float a, b ,c ,aMax,bMax,cMax;
    void Start()
    {
        // This runs once, so a Blazee must exist when the scene starts, because Update reads
        // player every frame.
        player  = FindObjectOfType<Blazee>();  
    }

    // Update is called once per frame
    void Update()
    {
        // A timeScale of zero hides Chan; any other value, including slowed time, shows it.
        if (Time.timeScale == 0)
        {
            Chan.SetActive(false);
        }
        else
        {
            Chan.SetActive(true);
        }
        // Each button shows as soon as its counter reaches its max, equality included.
        if (player.t1 >= player.max1)
        {
            b1.SetActive(true);
        }
        else
            b1.SetActive(false);

        if (player.t2 >= player.max2)
        {
            b2.SetActive(true);
        }
        else
            b2.SetActive(false);

        if (player.t3 >= player.max3)
        {
            b3.SetActive(true);
        }
        else
            b3.SetActive(false);
    }

    //Left
    public void cLeft()
    {
        player.Left();
    }

    //Right
    public void cRight()
    {
        player.Right();
    }

    //Thoi di
    public void cThoi()
    {
        player.Thooi();
    }

    //Nay
    public void dJumpp()
    {
        player.JuMp();
    }
    
    //Danh
    public void eAttackkkk()
    {
       player.ATTACKK();
    }

    //Tu hoi chieu
    public void fHoi()
    {
        player.HoiSkil();
    }

    //Thoi ko hoi nua
    public void gThoiHoi()
    {
        player.ThoiHoi();
    }

    //Phong skill1
    public void hSkill1()
    {
        player.Skill1();
    }   
    //Phong skill2

    public void iSkill2()
    {
        player.Skill2();
    }   
    //Phong skill3
    public void kSkill3()
    {
        player.Skill3();
    }
}
