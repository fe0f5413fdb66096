/*
 * Drives an enemy with a 2D Rigidbody and Animator, with the target object found by the "ene" tag.
 * Each frame Update advances the cooldown, rest and damage timers, then picks a random action
 * through Movve and turns the flags into Animator parameters through Aniim. The trigger callbacks
 * only raise flags such as hurt, hurt1, hurt2 and die and set a knockback velocity; Update then
 * counts those flags down and clears them. The skills are timed flags plus coroutines that spawn
 * projectile prefabs mirrored to the facing, and SS, set after a long enough rest, swaps in the
 * alternate prefabs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FreeP : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;
    /// <summary>
    /// Target object, looked up by the "ene" tag in Start and again in every frame where it is
    /// null; facing follows its x position.
    /// </summary>
    public GameObject plaa;
    //Chuyen dong nhan vat
    public float speed;
    public float jumpHigh;
    /// <summary>
    /// Original speed and jump values saved in Start, so the end of Skill3, which sets both to
    /// zero, can restore them.
    /// </summary>
    float speedGoc, jumpHighGoc;
    /// <summary>
    /// R and L are not read or written in the code shown.
    /// </summary>
    private bool R;
    private bool L;
    //Dang dung tren mat dat
    public bool ground;
    //Nhay cao
    public bool doubleJump;
    /// <summary>
    /// Centre of the ground check: a 0.1-radius circle here is tested against the layers in las
    /// each frame.
    /// </summary>
    public Transform ce;
    public LayerMask las;
    //Danh
    public bool att;
    public float attTimer;
    public float MaxAttTimer;
    /// <summary>
    /// Empowered state: set once St passes 1.5, and while set, SKK1 and SKK2 spawn skil11 and
    /// skil22 instead of skil1 and skil2.
    /// </summary>
    public bool SS;

    //Skill1
    public Transform ban;
    //Skill2
    public Transform cc;


    public GameObject skil1;
    public GameObject skil11;
    public GameObject skil2;
    public GameObject skil22;
    //Skill         
    public bool sk1;
    public bool sk2;
    public bool sk3;
    /// <summary>
    /// Seconds each skill flag has been active; Update clears sk1 after 1.3 s, sk2 after 0.7 s and
    /// sk3 after 3 s.
    /// </summary>
    public float demSkil1;
    public float demSkil2;
    public float demSkil3;
    /// <summary>
    /// St is the length of the current rest; it is zeroed in any frame where hoi is false, so only
    /// a rest lasting more than 1.5 s sets SS. HetS counts time spent in SS.
    /// </summary>
    public float St;
    public float HetS;
    //Thoi gian hoi skill
    public float t1;
    public float t2;
    public float t3;
    public float max1;
    public float max2;
    public float max3;
    //Bi tan cong
    public bool hurt;
    public bool hurt1;
    public bool hurt2;
    public float hu1;
    public float hu2;
    private float ht1;
    private float ht2;

    /// <summary>
    /// die is raised on a stun (a 1-in-8 roll or certain tags) and cleared when a damage state
    /// ends; chet is raised once HealthPla.Mau reaches zero and is never cleared here.
    /// </summary>
    public bool die;
    public bool chet;

    /// <summary>
    /// Startup delay: movement stays off until this passes 3 seconds after Start.
    /// </summary>
    public float demm;

    //Hoi skill
    public bool hoi;
    public float Hoii;
    private float hho;
    //Sight
    public Transform stat;
    public Transform attt;
    public bool sightAtt;
    public LayerMask mas;
    
    // Start is called before the first frame update
    void Start()
    {
        speedGoc = speed;
        jumpHighGoc = jumpHigh;
        demm = 0;
        plaa = GameObject.FindGameObjectWithTag("ene");
       
        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        // Re-find the target in case it was missing at Start or has since been destroyed.
        if (plaa == null)
        {
            plaa = GameObject.FindGameObjectWithTag("ene");
        }
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        // SS turns on once a rest has lasted more than 1.5 s, and it turns off only after 10 s in
        // SS with no rest and no skill running. HetS is zeroed every rest frame, so resting
        // extends SS.
        if (St > 1.5)
        {
            SS = true;
        }
        if (SS == true)
        {
            HetS += Time.deltaTime;
            if (HetS > 10 && hoi == false && sk1 == false && sk2 == false && sk3 == false)
            {
                SS = false;
                HetS = 0;
            }
           
        }

        //Hoi skill
        if (hoi == true)
        {
            // Ends the rest once Hoii reaches hho. With hho at 1.2 s, St only reaches 1.2, so SS
            // is not triggered.
            Hoii += Time.deltaTime;
            if (Hoii >= hho)
            {
                hoi = false;
                Hoii = 0;
            }

            HetS = 0;
            St += Time.deltaTime;
            // On top of the normal deltaTime added above, resting adds twice as much, so cooldowns
            // recover three times as fast. A 6 s cooldown is ready after 2 s of rest.
            t1 += 2 * Time.deltaTime;
            t2 += 2 * Time.deltaTime;
            t3 += 2 * Time.deltaTime;
        }
        else
        {
            Hoii = 0;
            St = 0;
        }
        if (demm < 3)
        {
            demm += Time.deltaTime;
        }
        Aniim();
        if (HealthPla.Mau <= 0)
        {
            chet = true;
        }
        //Boss di chuyen
        if (hurt == false && demm > 3 && chet == false && die == false &&sk1==false&&sk2==false&&sk3==false&&hoi==false)
        {

            Movve();
          
            
        }
        //Boss kiem tra xem co dang o tren mat dat khong
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        //Xoay nhan vat
        if (plaa != null && this.transform.position.x > plaa.transform.position.x)
        {
            // A new delayed flip starts every frame, so facing follows the target's side with
            // about a 0.5 s lag.
            StartCoroutine(XOOay1());

        }
        else if (plaa != null)
        {
            StartCoroutine(XOOay2());
        }
        //boss nhay
        if (ground)
        {
            doubleJump = false;
        }

        //KIEM TRA xem co nhin thay nguoi choi khi bi tan cong
        if (hurt == false && sk1 == false && sk2 == false && sk3 == false)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);

            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }

        

        // Seeing the target starts the basic attack and cancels any rest, which also zeroes St in
        // the next frame.
        if (sightAtt == true && hurt == false && sk1 == false && sk2 == false && sk3 == false && chet == false)
        {
            Attackk();
            hoi = false;
        }
        else
        {
            att = false;
        }

        //xu ly skill bi cam 1,2,3
        if (sk1 == true)
        {
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1.3f)
            {
                demSkil1 = 0;
                sk1 = false;
            }
        }
        else
        {
            demSkil1 = 0;
        }
        if (sk2 == true)
        {
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 0.7f)
            {
                demSkil2 = 0;
                sk2 = false;
            }
        }
        else
        {
            demSkil2 = 0;
        }
        if (sk3 == true)
        {
            // Skill3 has no coroutine; its effect is freezing speed and jumpHigh to zero for 3 s.
            // Knockback applied during that time uses these zeroed values.
            speed = 0;
            jumpHigh = 0;
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 3)
            {
                speed = speedGoc;
                jumpHigh = jumpHighGoc;
                demSkil3 = 0;
                sk3 = false;
            }
        }
        else
        {
            demSkil3 = 0;
        }


  
        // HealthPla.TruMau runs on every frame of the light damage state, not once per hit. When
        // hu1 runs out, hurt stays true only if a heavy damage state is still active.
        if (hurt1 == true)
        {
            hoi = false;
            HealthPla.TruMau();
            ht1 += Time.deltaTime;
            if (ht1 > hu1)
            {
                
                die = false;
                ht1 = 0;
                hurt = hurt2;
                hurt1 = false;
            }
        }
        // Mirrors the light damage block with HealthPla.TruNhiuMau and hu2; whichever state ends
        // last clears hurt.
        if (hurt2 == true)
        {
            //hoi
            hoi = false;
            HealthPla.TruNhiuMau();
            ht2 += Time.deltaTime;
            if (ht2 > hu2)
            {
                die = false;
                ht2 = 0;
                hurt = hurt1;
                 hurt2 = false;
            }
        }
      
    }
    /// <summary>
    /// Checks sk3 after the 0.5 s wait, so a flip queued before Skill3 started is still skipped if
    /// sk3 is now set. The sign of the 4.5 x-scale is the facing that Movve, Attackk and the
    /// projectiles read.
    /// </summary>
    IEnumerator XOOay1()
    {
        yield return new WaitForSeconds(.5f);
        if (sk3 == false)
        {
            this.transform.localScale = new Vector3((-4.5f), 4.5f, 1);
        }
    }
    IEnumerator XOOay2()
    {
        yield return new WaitForSeconds(.5f);
        if (sk3 == false)
        {
            this.transform.localScale = new Vector3((4.5f), 4.5f, 1);
        }
    }
    //Animation boss
    void Aniim()
    {
        myanim.SetBool("ground", ground);
        myanim.SetBool("att", att);
        myanim.SetBool("skil1", sk1);
        myanim.SetBool("skil2", sk2);
        myanim.SetBool("skil3", sk3);
        myanim.SetBool("hurt", hurt);
        myanim.SetBool("die", die);
        myanim.SetBool("chet", chet);
        myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
        //Hoi skill
        myanim.SetBool("hoi", hoi);
        myanim.SetBool("SS", SS);
    }
    //Di chuyen,danh ramdom
    void Movve()
    {
        // Int Range excludes the upper bound, so roll is 1 to 149. Values 1 to 10 walk forward (10
        // of 149 frames), 11 to 14 stop on the ground, and 20, 30, 40, 80 and 83 each pick one
        // action.
        int roll = Random.Range(1, 150);
        if (hurt == false)
        {
            if (roll >=1 && roll <= 10)
            {
                // Walks in the facing direction: a positive x-scale gives +speed, a negative one
                // gives -speed.
                if (this.transform.localScale.x > 0f)
                {
                    mybody.velocity = new Vector2(speed, mybody.velocity.y);

                }
                else
                {
                    mybody.velocity = new Vector2(-speed, mybody.velocity.y);
                }
            }
            if (roll > 10 && roll < 15 && ground == true)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);


            }
            if (roll == 80)
            {
                Jumpp();
            }
            // A rest can start only when the basic attack is not active.
            if (roll == 83 && att == false)
            {
                HoiSkil();
            }

            // Skill1 and Skill3 stop horizontal motion before casting. Skill2 keeps the current
            // velocity.
            if (roll == 20 && t1>=max1)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);


                Skill1();
            }
            if (roll == 30 && t2 >= max2)
            {


                Skill2();
            }
            if (roll == 40 && t3 >= max3)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);


                Skill3();
            }



        }
    }

    //Ham hoi mau va stamina
    public void HoiSkil()
    {
        // The rest lasts a random 1 to 3.5 s, so only rests longer than 1.5 s raise SS.
        hho = Random.Range(1f, 3.5f);
        hoi = true;
     
        
    }
    //Ham Nhay
    public void Jumpp()
    {
        // When grounded and doubleJump is clear, both branches set the same upward velocity. In
        // the air, one more jump is allowed until ground resets doubleJump in Update.
        if (ground == true)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);

        }
        if (doubleJump == false)
        {

            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;

        }
    }
    //Ham Danh
    //ban thuong
    public void Attackk()
    {
        // Each frame while the target is in sight, the enemy creeps toward its facing direction at
        // a quarter of speed. Update clears att when sight is lost.
        att=true;
        if (this.transform.localScale.x > 0f)
        {
            mybody.velocity = new Vector2(speed / 4, mybody.velocity.y);

        }
        else
        {
            mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y);
        }

       

    }

    public void Skill1()
    {
        // Skill1 is allowed only on the ground and when no other skill, rest or damage state is
        // active. Resetting t1 here starts its cooldown.
        if (hurt == false && sk3 == false && sk2 == false&&hoi==false&&ground==true)
        {
            t1 = 0;
            sk1 = true;
            StartCoroutine(SKK1());
            
        }
    }
    IEnumerator SKK1()
    {
        // Reads SS once when the coroutine starts. A normal cast fires five skil1 shots at 0.3,
        // 0.5, 0.7, 0.9 and 1.1 s, all inside the 1.3 s sk1 window. Any shot due while stunned or
        // hurt is skipped, not delayed.
        if (SS == false)
        {
            yield return new WaitForSeconds(0.3f);
            if (die == false && hurt == false)
            {
                GameObject BanC = Instantiate(skil1, ban.transform.position, Quaternion.identity);
                // When facing left, the projectile's own x-scale is negated, so it points the same
                // way as the enemy. Its y-scale is kept and its z-scale becomes 1.
                if (this.transform.localScale.x < 0f)
                {
                    float scaleX = BanC.transform.localScale.x;
                    scaleX = -scaleX;
                    BanC.transform.localScale = new Vector3(scaleX, BanC.transform.localScale.y, 1);
                }
            }
            
            yield return new WaitForSeconds(0.2f);
            if (die == false && hurt == false)
            {
                GameObject BanC = Instantiate(skil1, ban.transform.position, Quaternion.identity);
                if (this.transform.localScale.x < 0f)
                {
                    float scaleX = BanC.transform.localScale.x;
                    scaleX = -scaleX;
                    BanC.transform.localScale = new Vector3(scaleX, BanC.transform.localScale.y, 1);
                }
            }

            yield return new WaitForSeconds(0.2f);
            if (die == false && hurt == false)
            {
                GameObject BanC = Instantiate(skil1, ban.transform.position, Quaternion.identity);
                if (this.transform.localScale.x < 0f)
                {
                    float scaleX = BanC.transform.localScale.x;
                    scaleX = -scaleX;
                    BanC.transform.localScale = new Vector3(scaleX, BanC.transform.localScale.y, 1);
                }
            }
            yield return new WaitForSeconds(0.2f);
            if (die == false && hurt == false)
            {
                GameObject BanC = Instantiate(skil1, ban.transform.position, Quaternion.identity);
                if (this.transform.localScale.x < 0f)
                {
                    float scaleX = BanC.transform.localScale.x;
                    scaleX = -scaleX;
                    BanC.transform.localScale = new Vector3(scaleX, BanC.transform.localScale.y, 1);
                }
            }
            yield return new WaitForSeconds(0.2f);
            if (die == false && hurt == false)
            {
                GameObject BanC = Instantiate(skil1, ban.transform.position, Quaternion.identity);
                if (this.transform.localScale.x < 0f)
                {
                    float scaleX = BanC.transform.localScale.x;
                    scaleX = -scaleX;
                    BanC.transform.localScale = new Vector3(scaleX, BanC.transform.localScale.y, 1);
                }
            }


        }
        else
        {
            // The empowered cast fires only two skil11 shots, at 0.2 and 0.4 s, using the same
            // skip and mirroring rules.
            yield return new WaitForSeconds(0.2f);
            if (die == false && hurt == false)
            {
                GameObject BanC = Instantiate(skil11, ban.transform.position, Quaternion.identity);
                if (this.transform.localScale.x < 0f)
                {
                    float scaleX = BanC.transform.localScale.x;
                    scaleX = -scaleX;
                    BanC.transform.localScale = new Vector3(scaleX, BanC.transform.localScale.y, 1);
                }
            }
            yield return new WaitForSeconds(0.2f);
            if (die == false && hurt == false)
            {
                GameObject BanC = Instantiate(skil11, ban.transform.position, Quaternion.identity);
                if (this.transform.localScale.x < 0f)
                {
                    float scaleX = BanC.transform.localScale.x;
                    scaleX = -scaleX;
                    BanC.transform.localScale = new Vector3(scaleX, BanC.transform.localScale.y, 1);
                }
            }
        }
    }
    public void Skill2()
    {
        if (hurt == false && sk3 == false && sk1 == false&&hoi==false)
        {
            t2 = 0;
            sk2 = true;
            StartCoroutine(SKK2());
        }
    }
    /// <summary>
    /// Fires one projectile after 0.3 s, within the 0.7 s sk2 window. Unlike SKK1, it has no stun
    /// or hurt check. The normal shot spawns at cc; the empowered skil22 spawns at the enemy's own
    /// position.
    /// </summary>
    IEnumerator SKK2()
    {
        if (SS == false)
        {
            yield return new WaitForSeconds(0.3f);
            GameObject BanC = Instantiate(skil2, cc.transform.position, Quaternion.identity);
            if (this.transform.localScale.x < 0f)
            {
                float scaleX = BanC.transform.localScale.x;
                scaleX = -scaleX;
                BanC.transform.localScale = new Vector3(scaleX, BanC.transform.localScale.y, 1);
            }
        }
        else
        {
            yield return new WaitForSeconds(0.3f);
            GameObject BanC = Instantiate(skil22, this.transform.position, Quaternion.identity);
            if (this.transform.localScale.x < 0f)
            {
                float scaleX = BanC.transform.localScale.x;
                scaleX = -scaleX;
                BanC.transform.localScale = new Vector3(scaleX, BanC.transform.localScale.y, 1);
            }
        }

    }
    public void Skill3()
    {
        if (hurt == false && sk1 == false && sk2 == false&&hoi==false)
        {
            // Sets only the flag and the cooldown; Update applies and later reverts the speed and
            // jump freeze.
            t3 = 0;
            sk3 = true;

          
        }
    }
    /// <summary>
    /// Each tag raises hurt plus either hurt1 (light) or hurt2 (heavy). Knockback always points
    /// away from the collider: if the enemy is to the right of it, x velocity is positive.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        //Nhan damage
        if (col.tag == "danh")
        {
            // Only the "danh" tag plays the attached AudioSource.
            this.gameObject.GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            //Tinh xac suat bi choang
            int roll = Random.Range(1, 9);
            if (roll == 1)
            {
                die = true;
                if (this.transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed, jumpHigh);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, jumpHigh);
                }

            }
            else
            {
                if (this.transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed / 2, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2, 0);
                }
            }
        }
        if (col.tag == "da")
        {
            hurt = true;
            hurt1 = true;
            //Tinh xac suat bi choang
            int roll = Random.Range(1, 9);
            if (roll == 1)
            {
                die = true;
                if (this.transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed, jumpHigh);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, jumpHigh);
                }

            }
            else
            {
                if (this.transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed / 2, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2, 0);
                }
            }
        }
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            //Xac suat bi choang
            int roll = Random.Range(1, 9);
            if (roll == 1)
            {
                die = true;
                if (this.transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed, jumpHigh);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, jumpHigh);
                }

            }
            else
            {

                if (this.transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed / 2, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2, 0);
                }
            }
        }
        //ky nang nguoi choi
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        //Ky nang quai
        if (col.tag == "bay")
        {
            hurt = true;
            hurt1 = true;
            die = true;
            if (this.transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed, jumpHigh);
            }
            else
            {
                mybody.velocity = new Vector2(-speed, jumpHigh);
            }
        }

        if (col.tag == "kik")
        {
            hurt = true;
            hurt2 = true;
            die = true;
            if (this.transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed, jumpHigh);
            }
            else
            {
                mybody.velocity = new Vector2(-speed, jumpHigh);
            }
        }



    }
    /// <summary>
    /// Runs on every physics step while overlapping, so these flags keep being set for as long as
    /// contact lasts. After a damage timer ends, the next step starts it again.
    /// </summary>
    private void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        // "giu" holds the enemy in light damage without a stun or knockback.
        if (col.tag == "giu")
        {
            hurt = true;
            hurt1 = true;
        }
        if (col.tag == "len")
        {
            hurt = true;
            hurt1 = true;
            die = true;
            // "len" keeps setting an upward speed of twice jumpHigh and zeroes horizontal motion.
            mybody.velocity = new Vector2(0, jumpHigh * 2);
        }
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            // The 1-in-8 stun roll for "cau" is repeated on every step of contact, so long contact
            // makes a stun very likely.
            int roll = Random.Range(1, 9);
            if (roll == 1)
            {
                die = true;
                if (this.transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed, jumpHigh);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, jumpHigh);
                }

            }
            else
            {

                if (this.transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed / 2, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2, 0);
                }
            }
        }

    }
}
