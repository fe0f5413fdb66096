/*
 * Runs a 2D fighter that makes its own random choices. Each frame Update advances the cooldowns
 * t1–t3, builds and ends the SS state through hoi, and refreshes the ground and line-of-sight
 * casts. Once demm passes 3 seconds and no hurt, skill, hoi, die or chet flag blocks it, Movve
 * rolls a number that picks a walk, stop, jump, hoi or one of three skills. Skill methods set
 * sk1–sk3 and start the SKK1/SKK2 coroutines that spawn skil1/skil2 at ban, and Update times the
 * flags out. Trigger callbacks set hurt1/hurt2 and knockback, and Aniim copies the state into the
 * Animator.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class VegitoP : MonoBehaviour
{
    Rigidbody2D mybody;
    Animator myanim;
    /// <summary>
    /// Opponent, found by the tag "ene" in Start and again in any Update where it is null; only the
    /// facing logic reads it.
    /// </summary>
    public GameObject plaa;
    //di chuyen
    public float speed;//toc dog
    public float jumpHigh;//do cao nhay
    /// <summary>
    /// Filled in Start so that the sk3 branch of Update can put speed and jumpHigh back when sk3
    /// ends, since it zeroes both every frame.
    /// </summary>
    float speedGoc, jumpHighGoc;
    bool R;
    bool L;
    /// <summary>
    /// Rewritten every Update from an OverlapCircle of radius 0.1 at ce against las.
    /// </summary>
    public bool ground; //mat dat
    public bool doubleJump;
    public Transform ce;
    public LayerMask las;

    //danh thg
    public bool att;
    public float attTimer;
    public float MaxAttTimer;

    //sieu sayan
    public bool SS;

    //skill
    public Transform ban;
    public GameObject skil1;
    public GameObject skil2;
    public bool sk1;
    public bool sk2;
    public bool sk3;
    /// <summary>
    /// Seconds the matching skill flag has been on. sk1 and sk2 end once theirs passes 1.3 and sk3
    /// once its passes 3, and each is zeroed while its flag is off.
    /// </summary>
    public float demSkil1;
    public float demSkil2;
    public float demSkil3;
    /// <summary>
    /// St counts seconds of hoi and turns SS on above 1.5; HetS counts seconds of SS and is zeroed
    /// while hoi runs.
    /// </summary>
    public float St;
    public float HetS;

    /// <summary>
    /// Seconds since each skill last started, zeroed by Skill1–3; Movve allows a skill only when
    /// its timer has reached max1, max2 or max3.
    /// </summary>
    public float t1;
    public float t2;
    public float t3;

    public float max1;
    public float max2;
    public float max3;



    //bi danh
    public bool hurt;
    public bool hurt1;
    public bool hurt2;
    /// <summary>
    /// hu1 and hu2 are how long a hurt1 or hurt2 lasts; ht1 and ht2 count up toward them.
    /// </summary>
    public float hu1;
    public float hu2;
    float ht1;
    float ht2;
    /// <summary>
    /// die is cleared when a hurt timer ends, but chet, once set from HealthPla.Mau, is never
    /// cleared in this class.
    /// </summary>
    public bool die; //kieu bi tung len
    public bool chet;
    /// <summary>
    /// Counts up from 0 to just past 3 and then stops; Movve is not called until it passes 3, so
    /// the fighter makes no decisions for its first 3 seconds.
    /// </summary>
    public float demm;

    //hoi skill
    public bool hoi;
    /// <summary>
    /// Hoii counts seconds of hoi; hho is the random length HoiSkil picked for it.
    /// </summary>
    public float Hoii;
    float hho;


    //ai
    public Transform stat;
    public Transform attt;
    public bool sightAtt;
    public LayerMask mas;





    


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

    /// <summary>
    /// Order matters here. Timers and the SS logic run first, then Aniim pushes flags left from the
    /// previous frame. ground is refreshed only after Movve, so Movve and Jumpp see last frame's
    /// value.
    /// </summary>
    private void Update()
    {
       if(plaa == null)
        {
            plaa = GameObject.FindGameObjectWithTag("ene");
        }
        //cd
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;

        //dau truong

        if(St> 1.5f)
        {
            SS = true;
        }

        if(SS)
        {
            HetS+= Time.deltaTime;
            // SS lasts at least 10 seconds and is held past that while hoi or any skill is on;
            // because hoi zeroes HetS, the 10 seconds restart after each hoi.
            if(HetS > 10 && !hoi &&!sk1 && !sk2  &&!sk3)
            {
                SS = false;
                HetS = 0;
            }
        }


        if (hoi)
        {

            // hoi ends on its own once Hoii reaches hho, but the rest of this block still runs on
            // that last frame.
            Hoii += Time.deltaTime;

            if (Hoii >= hho)
            {
                hoi = false;
                Hoii = 0;
            }

                // During hoi the cooldowns gain three times real time, 1 above plus 2 here: one
                // second of hoi adds 3 to each of t1–t3.
                HetS = 0;
            St += Time.deltaTime;

            t1 += 2 * Time.deltaTime;
            t2 += 2 * Time.deltaTime;
            t3 += 2 * Time.deltaTime;
        }
        else
        {
            // St is lost whenever hoi stops, so SS needs one unbroken hoi longer than 1.5 seconds;
            // with hho drawn from 1 to 3.5, shorter draws never reach it.
            Hoii = 0;
            St = 0;
        }
       

        if(demm< 3)
        {
            demm += Time.deltaTime;
        }

        //ghep ani
        Aniim();

        //die
        if (HealthPla.Mau <= 0)
        {
            // Nothing in this class clears chet, so from here on Movve and Attackk are no longer
            // called.
            chet = true;
        }



            //ai

        // no danh
        if (!hurt && demm > 3 && !chet && !die && !sk1 && !sk2 && !sk3 && !hoi)
        {
            // Random decisions are made only here. Any hurt, die, chet, skill or hoi flag, or demm
            // at 3 or less, skips them for the frame.
            Movve();
        }

        // ground
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);


        //quay mat
        if (plaa != null && transform.position.x > plaa.transform.position.x)
        {
            // Every frame a new coroutine is started in one direction or the other, each applying
            // its flip 0.5 seconds later, so turning follows the opponent with a half-second lag.
            StartCoroutine(XOOay1());
        }
        else if (plaa != null)
        {
            StartCoroutine(XOOay2());

        }

        //doubleJ
        if (ground)
        {
            // Being grounded clears the air-jump flag so Jumpp can run its !doubleJump branch
            // again.
            doubleJump = false;
        }

        // ray
        if (!hurt && !sk1 && !sk2 && !sk3)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            // sightAtt is not refreshed while hurt or in a skill, so it keeps its last value until
            // those end.
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }

        //huong danh
        if (sightAtt && !hurt && !sk1 && !sk2 && !sk3 && !chet)
        {
            // Seeing the target cancels hoi in the same frame, and att stays true only on frames
            // with sight.
            Attackk();
            hoi = false;
        }
        else
        {
            att = false;

        }


            #region Skill

            //skill
            if (sk1 == true)
        {
            // The flags set by Skill1–3 are cleared purely by elapsed time here; sk1 and sk2 last
            // just over 1.3 seconds.
            demSkil1 += Time.deltaTime;

            if(demSkil1 > 1.3)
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

            if (demSkil2 > 1.3)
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
            // These are rewritten every frame of sk3, so any knockback from a hit taken during sk3
            // is built from zero speed and jumpHigh.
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

        #endregion


        //bi danh
        if (hurt1)
        {
            // While hurt1 holds, hoi is cancelled and HealthPla.TruMau is called every frame for
            // hu1 seconds.
            hoi = false;
            HealthPla.TruMau();
            ht1 += Time.deltaTime;
            if (ht1 > hu1)
            {
                die = false;
                ht1 = 0;
                // hurt stays true if a hurt2 is still running, so both timers must finish before
                // hurt clears.
                hurt = hurt2;
                hurt1 = false;
            }
        }
        if (hurt2)
        {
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
    //xoay qua lai
    IEnumerator XOOay1()
    {
        // Facing is skipped during sk3, which keeps the direction fixed for its 3 seconds.
        yield return new WaitForSeconds(0.5f);
        if (!sk3)
        {
            transform.localScale = new Vector3(-4.2f, 4.2f, 1);
        }

    }
    IEnumerator XOOay2()
    {
        yield return new WaitForSeconds(0.5f);
        if (!sk3)
        {
         
            transform.localScale = new Vector3(4.2f, 4.2f, 1);
        }

    }

    /// <summary>
    /// The speed parameter is the absolute horizontal velocity, so it is never negative whichever
    /// way the fighter moves.
    /// </summary>
    private void Aniim()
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
        myanim.SetBool("hoi",hoi);
        myanim.SetBool("SS", SS);

    }

    #region Move

    /// <summary>
    /// Random.Range with int bounds excludes 150, so roll is 1 to 149. Values 1–10 walk and 11–14
    /// stop when grounded. 80, 83, 20, 30 and 40 each trigger one action, about 0.7% per frame
    /// each.
    /// </summary>
    void Movve()
    {
       
            // di chuyen


          int roll =  Random.Range(1, 150);
    if(!hurt)
        {
            if (roll >= 1 && roll <= 10)
            {

                // Walks in the direction it faces, read from the sign of localScale.x that
                // XOOay1/XOOay2 set.
                if (this.transform.localScale.x > 0)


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


            // nhay
            if (roll == 80 )
            {
                Jumpp();
            }


            //Hoi sk
            if(roll== 83 && !att)
            {
                HoiSkil();
            }
            

            //attack
            if(roll == 20  && t1>=max1)
            {
                // Horizontal velocity is zeroed even if Skill1 then refuses, for example when not
                // grounded.
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill1();
            }

            if(roll== 30  && t2>= max2)
            {
                Skill2();
            }

            if(roll== 40  && t3 >= max3)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill3();
            }

        }

        


    }

    //hoi skill

    public void HoiSkil()
    {
        // Random.Range with float bounds can return any value from 1 to 3.5 inclusive.
        hho = Random.Range(1f, 3.5f);
        hoi = true;
    }
    //jump

    public void Jumpp()
    {
        // On the ground both branches run, because doubleJump was cleared there, so a grounded
        // jump also spends the air jump. A jump in the air works only after leaving a ledge
        // without jumping.
        if (ground)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }
        if (!doubleJump)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }


    // Attack
    public void Attackk()
    {
        // Lunges forward at a quarter of speed in the facing direction, on every frame that
        // sightAtt holds.
        att = true;

        if (this.transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed / 4, mybody.velocity.y);


        }
        else
        {
            mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y);
        }
    }

    //skill
    public void Skill1()
    {
        // Refused while hurt, during hoi or another skill, or in the air; t1 is reset and the
        // volley started only on success.
        if (!hurt && !sk3 && !sk2 && !hoi && ground)
        {
            
            t1 = 0;
            sk1 = true;
            StartCoroutine(SKK1());
        }
    }
    /// <summary>
    /// Fires five skil1 shots at 0.3, 0.5, 0.7, 0.9 and 1.1 seconds, inside the 1.3-second sk1
    /// window. A shot is skipped if die or hurt is on at that instant, but later ones still fire.
    /// </summary>
    IEnumerator SKK1()
    {
        yield return new WaitForSeconds(0.3f);
        if (!die && !hurt)
        {
            GameObject BanC = Instantiate(skil1, ban.transform.position, Quaternion.identity);

            // Mirrors the spawned object when this fighter faces left so it points the same way.
            if (this.transform.localScale.x < 0)
            {
                float scaleX = BanC.transform.localScale.x;
                scaleX = -scaleX;
                BanC.transform.localScale = new Vector3(scaleX, BanC.transform.localScale.y, 1);
            }
        }
        yield return new WaitForSeconds(0.2f);
        if (!die && !hurt)
        {
            GameObject BanC = Instantiate(skil1, ban.transform.position, Quaternion.identity);

            if (this.transform.localScale.x < 0)
            {
                float scaleX = BanC.transform.localScale.x;
                scaleX = -scaleX;
                BanC.transform.localScale = new Vector3(scaleX, BanC.transform.localScale.y, 1);
            }

        }
        yield return new WaitForSeconds(0.2f);
        if (!die && !hurt)
        {
            GameObject BanC = Instantiate(skil1, ban.transform.position, Quaternion.identity);

            if (this.transform.localScale.x < 0)
            {
                float scaleX = BanC.transform.localScale.x;
                scaleX = -scaleX;
                BanC.transform.localScale = new Vector3(scaleX, BanC.transform.localScale.y, 1);
            }

        }
        yield return new WaitForSeconds(0.2f);
        if (!die && !hurt)
        {
            GameObject BanC = Instantiate(skil1, ban.transform.position, Quaternion.identity);

            if (this.transform.localScale.x < 0)
            {
                float scaleX = BanC.transform.localScale.x;
                scaleX = -scaleX;
                BanC.transform.localScale = new Vector3(scaleX, BanC.transform.localScale.y, 1);
            }

        }
        yield return new WaitForSeconds(0.2f);
        if (!die && !hurt)
        {
            GameObject BanC = Instantiate(skil1, ban.transform.position, Quaternion.identity);

            if (this.transform.localScale.x < 0)
            {
                float scaleX = BanC.transform.localScale.x;
                scaleX = -scaleX;
                BanC.transform.localScale = new Vector3(scaleX, BanC.transform.localScale.y, 1);
            }

        }
    }
    public void Skill2()
    {
        if (!hurt && !sk3 && !sk1 && !hoi )
        {
           
            t2 = 0;
            sk2 = true;
            StartCoroutine(SKK2());
        }
    }
    IEnumerator SKK2()
    {
        // With SS on nothing is spawned, though sk2 still runs its 1.3 seconds.
        if (!SS)
        {
            yield return new WaitForSeconds(0.3f);

            GameObject BanC = Instantiate(skil2, ban.transform.position, Quaternion.identity);

            if (this.transform.localScale.x < 0)
            {
                float scaleX = BanC.transform.localScale.x;
                scaleX = -scaleX;
                BanC.transform.localScale = new Vector3(scaleX, BanC.transform.localScale.y, 1);
            }
        }
        else
        {
            yield return new WaitForSeconds(0);
        }
     

    }
    public void Skill3()
    {
        // Only sets the flag; the effect comes from Update freezing speed and jumpHigh and from
        // the Animator.
        if (!hurt && !sk1 && !sk2 && !hoi)
        {
          
            t3 = 0;
            sk3 = true;
        }
    }
    #endregion

    //touch
    private void OnTriggerEnter2D(Collider2D col)
    {
        // roll is 1 to 8. One hit in eight sets die and launches away from the collider at speed
        // and jumpHigh; the rest push away at half speed with vertical velocity zeroed.
        if (col.tag == "danh")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int roll = Random.Range(1, 9);

            if (roll == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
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

                if (transform.position.x > col.transform.position.x)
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
            int roll = Random.Range(1, 9);

            if (roll == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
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

                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed / 2, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2, 0);
                }

            }

        }
        // Works like "danh" and "da" but through hurt2, so HealthPla.TruNhiuMau is the call made
        // each frame.
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int roll = Random.Range(1, 9);

            if (roll == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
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

                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed / 2, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2, 0);
                }

            }

        }
        // Sets the hurt flags without changing velocity.
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;

        }
        // Always launches, away from the collider's x position.
        if (col.tag == "bay")
        {
            hurt = true;
            hurt1 = true;
            die = true;
            if (transform.position.x > col.transform.position.x )
            {
                mybody.velocity = new Vector2(speed , jumpHigh );
            }
            else
            {
                mybody.velocity = new Vector2(-speed , jumpHigh );
            }


        }
        if (col.tag == "kik")
        {
            hurt = true;
            hurt2 = true;
            die = true;
            if (transform.position.x > col.transform.position.x)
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
    /// Runs every physics step while overlapping, so these tags keep re-arming hurt1 or hurt2 even
    /// after their timers end. "cau" re-rolls its 1-in-8 launch each step, and "len" keeps the
    /// vertical speed at twice jumpHigh.
    /// </summary>
    private void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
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
            mybody.velocity = new Vector2(0, jumpHigh * 2);
        }
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int roll = Random.Range(1, 9);

            if (roll == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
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

                if (transform.position.x > col.transform.position.x)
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
