/*
 * Runs a 2D boss enemy. Each frame it finds the object tagged "pla", advances cooldown timers and
 * waits out a 3 second startup. Once the boss is free of hits, skills, rest and knockdown, Movve
 * rolls a random action: walk, stop, jump, rest or one of three skills. Facing flips toward the
 * target after a half-second delay, and a linecast from stat to attt starts a slow forward attack.
 * Trigger callbacks set hurt flags and knockback by collider tag. Update then keeps calling
 * HealthEne's methods until hu1 or hu2 seconds pass, and Aniim mirrors every flag into the
 * Animator.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class BlazzE : MonoBehaviour
{
    Rigidbody2D mybody;
    Animator myanim;
    public GameObject plaa;//mục tiêu + invorid
    public float speed;
    public float jumpHigh;//lực nhảy
    /// <summary>
    /// Captured in Start so that Skill3, which zeroes speed and jumpHigh for its duration, can put
    /// the inspector values back afterwards.
    /// </summary>
    float speedGoc, jumpHighGoc;
    bool R;
    bool L;
    public bool ground;
    public bool doubleJump;//check nhảy 2 lần
    public Transform ce;
    public LayerMask las;
    //kiểm tra tiếp xúc
    public bool att;
    public float attTimer;
    public float MaxAttTimer;
    //Đánh
    public Transform ban;
    public Transform cc;
    public GameObject skil1;
    public GameObject skil2;
    /// <summary>
    /// Each flag stays true while its skill runs, and Update clears it after 1 s (sk1), 0.7 s (sk2)
    /// or 3 s (sk3). While any of them is set, Movve, the attack linecast and the other skills are
    /// blocked.
    /// </summary>
    public bool sk1;//kiếm tra
    public bool sk2;
    public bool sk3;
    /// <summary>
    /// Elapsed-time counters for the sk1 to sk3 durations, held at 0 whenever their flag is off.
    /// </summary>
    public float demSkil1;
    public float demSkil2;
    public float demSkil3;//gioi han
    /// <summary>
    /// Time since each skill last started, reset by Skill1 to Skill3 and compared with max1 to max3
    /// in Movve, so the code uses max1 to max3 as cooldowns.
    /// </summary>
    public float t1; public float t2; public float t3;//bo dem
    public float max1; public float max2; public float max3;//skil dung bao lau
    /// <summary>
    /// The boss is flagged hurt if either hit kind is active: hurt1 runs for hu1 seconds and hurt2
    /// for hu2, timed by ht1 and ht2.
    /// </summary>
    public bool hurt;//check trúng chiêu
    public bool hurt1;
    public bool hurt2;
    public float hu1; public float hu2;
    float ht1; float ht2;
    /// <summary>
    /// die is a knockdown that is cleared when either hurt timer expires. chet is set once
    /// HealthEne.Mau drops to 0 or below and is never cleared here.
    /// </summary>
    public bool die;//check nhào
    public bool chet;//check chet
    /// <summary>
    /// Startup delay: movement only begins once demm passes 3 seconds.
    /// </summary>
    public float demm;
    /// <summary>
    /// Rest state lasting hho seconds, picked randomly between 1 and 3 by HoiSkil. It is cancelled
    /// early by an attack or a hit.
    /// </summary>
    public bool hoi;
    public float Hoii;
    float hho;
    
    public Transform stat;
    public Transform attt;
    public bool sightAtt;
    public LayerMask mas;

    void Start()
    {
        speedGoc = speed;
        jumpHighGoc = jumpHigh;
        demm = 0;
        plaa = GameObject.FindGameObjectWithTag("pla");
        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
    }
    void Update()
    {
        // Looks the target up again whenever the reference is missing, so the rest of the frame
        // only guards against null.
        if (plaa == null)
        {
            plaa = GameObject.FindGameObjectWithTag("pla");
        }
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        if (hoi == true)
        {
            Hoii += Time.deltaTime;
            if(Hoii >= hho)
            {
                hoi = false;
                Hoii = 0;
            }
            // On top of the normal increment, so cooldowns run at triple speed while resting.
            // Example: a max1 of 6 is reached after 2 seconds of rest.
            t1 += 2 * Time.deltaTime;
            t2 += 2 * Time.deltaTime;
            t3 += 2 * Time.deltaTime;
        }
        else
        {
            Hoii = 0;
        }
        // demm stops growing just past 3, which is enough for the strict > 3 test below.
        if (demm < 3)
        //thời gian nạp
        {
            demm += Time.deltaTime;
        }
        Aniim();
        if(HealthEne.Mau <= 0)
        {
            chet = true;
        }
        // Random behaviour only runs when the boss is not hurt, fully loaded, alive, upright, not
        // using a skill and not resting.
        if (!hurt && demm > 3 && !chet && !die && !sk1 && !sk2 && !sk3&&!hoi)
        //di chuyển
        {
            Movve();
        }
        // Ground is sampled after Movve, so Movve and its jump logic see the previous frame's
        // value.
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
         // A new coroutine starts every frame, and each applies its own flip 0.5 s later. Facing
         // therefore follows the side the target was on half a second earlier, and it always
         // forces a scale magnitude of 4.2.
         if(plaa != null && this.transform.position.x>plaa.transform.position.x)//Quay đầu
         {
            StartCoroutine(XOOay1());
         }
         else if (plaa != null) 
         {
            StartCoroutine(XOOay2());
         }
        
        // Touching ground re-arms the extra air jump used by Jumpp.
        if (ground == true)
        {
            doubleJump = false;
        }
        //check hit
        if(!hurt && !sk1 && !sk2 && !sk3)
        {
            // The linecast is only refreshed while free of hits and skills, so sightAtt keeps its
            // last value otherwise. The check below repeats those conditions before acting on it.
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }
       
        // Seeing the target through mas overrides rest: the boss advances slowly, and att stays
        // true for as long as the line hits.
        if (sightAtt == true && hurt == false && sk1 == false && sk2 == false && sk3 == false && chet == false)
        {
            Attackk();
            hoi = false;
        }
        else
        {
            att = false;
        }
        //sk1
        if (sk1 == true)
        {
            // SKK1 spawns five shots over 0.3 + 4 × 0.2 = 1.1 s, so the last shot spawns after sk1
            // has already cleared at 1 s.
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1)
            {
                demSkil1 = 0;
                sk1 = false;
            }
        }
        else
        {
            demSkil1 = 0;
        }
        //sk2
        if(sk2 == true)
        {
            demSkil2 += Time.deltaTime;
            if(demSkil2 > 0.7f)
            {
                demSkil2 = 0;
                sk2 = false;
            }
        }
        else
        {
            demSkil2 = 0;
        }
        //sk3
        if (sk3 == true)
        {
            // Movement and jump force are zeroed every frame for 3 s. XOOay1 and XOOay2 also skip
            // flipping while sk3 holds, so the boss stays frozen and facing one way.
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
        
        //điều khiển thời gian bị đánh 
        if (hurt1 == true)
        {
            // HealthEne.TruMau is called once per frame for as long as hurt1 lasts, so the number
            // of calls depends on frame rate as well as hu1.
            hoi = false;
            HealthEne.TruMau();
            ht1 += Time.deltaTime;
            if (ht1 > hu1)
            {
                die = false;
                ht1 = 0;
                // hurt passes to the other hit kind's flag, so the boss stays hurt if a hurt2 hit
                // is still running.
                hurt = hurt2;
                hurt1 = false;
            }
        }
        // Mirrors the hurt1 block with hu2 and HealthEne.TruNhiuMau. Both blocks can run in the
        // same frame.
        if (hurt2 == true)
        {
            hoi = false;
            HealthEne.TruNhiuMau();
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
    /// Faces left after the delay unless Skill3 is active when the wait ends.
    /// </summary>
    IEnumerator XOOay1()//quay đầu
    {
        yield return new WaitForSeconds(0.5f);
        if(!sk3)
        this.transform.localScale = new Vector3(-4.2f, 4.2f, 1);
    }
    IEnumerator XOOay2()//quay đầu
    {
        yield return new WaitForSeconds(0.5f);
        if (!sk3)
            this.transform.localScale = new Vector3(4.2f, 4.2f, 1);
    }
    /// <summary>
    /// The parameter names must match the Animator controller. speed uses the absolute horizontal
    /// velocity, so walking either way reads the same.
    /// </summary>
    void Aniim()//liên kết animator
    {
        myanim.SetBool("ground", ground);
        myanim.SetBool("att", att);
        myanim.SetBool("skil1",sk1);
        myanim.SetBool("skil2", sk2);
        myanim.SetBool("skil3", sk3);
        myanim.SetBool("hurt", hurt);
        myanim.SetBool("die",die);
        myanim.SetBool("chet",chet);
        myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
        myanim.SetBool("hoi",hoi);
    }
    /// <summary>
    /// Random.Range with ints excludes the upper bound, giving 1 to 149. Per frame: 1 to 10 walks,
    /// 11 to 14 stops when grounded, 80 jumps, 83 rests, and 20, 30 and 40 try skills 1 to 3 once
    /// their cooldowns are met. Each single value has a 1/149 chance.
    /// </summary>
    void Movve()//thay vì nhấn di chuyển -> cho quái di chuyển linh tinh
    {
        int roll = Random.Range(1, 150);//random số chiêu thức
        if (!hurt)
        {
            if (roll >= 1 && roll <= 10)//di chuyển
            {
                // The sign of localScale.x, set by the flip coroutines, gives the facing direction
                // used for walking, attacks and projectiles.
                if (this.transform.localScale.x > 0)
                {
                    mybody.velocity = new Vector2( speed, mybody.velocity.y);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, mybody.velocity.y);
                }
            }
            
            if(roll > 10 && roll < 15 && ground)//10và 15 là đứng im
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            }
            if (roll == 80)
            {
                Jumpp();
            }
            if (roll == 83&&!att)//Hôi sức
            {
                HoiSkil();
            }
            if (roll == 20 && !att && t1 >= max1)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill1();
            }
            if (roll == 30 && t2 >= max2)
            {
                Skill2();
            }
            if (roll == 40 && !att && t3 >= max3)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill3();
            }
        }
        
    }
    /// <summary>
    /// Random.Range with floats includes both ends, so a rest lasts between 1 and 3 seconds.
    /// </summary>
    public void HoiSkil()
    {
        hho = Random.Range(1.0f,3.0f);
        hoi = true;
    }
    /// <summary>
    /// When grounded, doubleJump has just been cleared, so both branches fire with the same
    /// velocity and the air jump is marked used. In the air, a second jump happens only if that
    /// mark is still clear.
    /// </summary>
    public void Jumpp()//nhảy
    {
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
    /// <summary>
    /// Pushes forward at a quarter of speed. For example, a speed of 8 gives 2 units/s toward the
    /// facing side.
    /// </summary>
    public void Attackk()//tấn công
    {
        att = true;
        if (this.transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed / 4, mybody.velocity.y);
        }
        else
        {
            mybody.velocity =new Vector2( -speed / 4, mybody.velocity.y);
        }
    }
    /// <summary>
    /// Starts only on the ground and when no other skill, hit or rest is active. The cooldown
    /// restarts only if it actually fires.
    /// </summary>
    public void Skill1()//skil1
    {
        if (!hurt && !sk3 && !sk2&&!hoi)
        if (ground == true)
        {
            t1 = 0;
            sk1 = true;
            StartCoroutine(SKK1());
        }
    }
    /// <summary>
    /// After a 0.3 s wind-up, five shots are spawned at ban, 0.2 s apart, each moving 30 units/s on
    /// the facing side. A shot is skipped if the boss is knocked down or hurt at that moment, but
    /// the sequence continues.
    /// </summary>
    IEnumerator SKK1()
    {
        yield return new WaitForSeconds(0.3f);
        if (!die && !hurt)
        {
            GameObject BanC;
            BanC = Instantiate(skil1, ban.transform.position, Quaternion.identity);
            if (this.transform.localScale.x > 0)
            {
                BanC.GetComponent<Rigidbody2D>().velocity = new Vector2(30, 0);
            }
            else
            {
                float scaleX;
                scaleX = BanC.transform.localScale.x;
                scaleX = -scaleX;
                // The projectile's own sprite is mirrored so it points left along with its
                // negative velocity.
                BanC.transform.localScale = new Vector3(scaleX, BanC.transform.localScale.y, 1);
                BanC.GetComponent<Rigidbody2D>().velocity = new Vector2(-30, 0);
            }
        }
        yield return new WaitForSeconds(0.2f);
        if (!die&&!hurt)
        {
            GameObject BanC;
            BanC = Instantiate(skil1, ban.transform.position, Quaternion.identity);
            if (this.transform.localScale.x > 0)
            {
                BanC.GetComponent<Rigidbody2D>().velocity = new Vector2(30, 0);
            }
            else
            {
                float scaleX;
                scaleX = BanC.transform.localScale.x;
                scaleX = -scaleX;
                BanC.transform.localScale = new Vector3(scaleX, BanC.transform.localScale.y, 1);
                BanC.GetComponent<Rigidbody2D>().velocity = new Vector2(-30, 0);
            }
        }
        yield return new WaitForSeconds(0.2f);
        if (!die && !hurt)
        {
            GameObject BanC;
            BanC = Instantiate(skil1, ban.transform.position, Quaternion.identity);
            if (this.transform.localScale.x > 0)
            {
                BanC.GetComponent<Rigidbody2D>().velocity = new Vector2(30, 0);
            }
            else
            {
                float scaleX;
                scaleX = BanC.transform.localScale.x;
                scaleX = -scaleX;
                BanC.transform.localScale = new Vector3(scaleX, BanC.transform.localScale.y, 1);
                BanC.GetComponent<Rigidbody2D>().velocity = new Vector2(-30, 0);
            }
        }
        yield return new WaitForSeconds(0.2f);
        if (!die && !hurt)
        {
            GameObject BanC;
            BanC = Instantiate(skil1, ban.transform.position, Quaternion.identity);
            if (this.transform.localScale.x > 0)
            {
                BanC.GetComponent<Rigidbody2D>().velocity = new Vector2(30, 0);
            }
            else
            {
                float scaleX;
                scaleX = BanC.transform.localScale.x;
                scaleX = -scaleX;
                BanC.transform.localScale = new Vector3(scaleX, BanC.transform.localScale.y, 1);
                BanC.GetComponent<Rigidbody2D>().velocity = new Vector2(-30, 0);
            }
        }
        yield return new WaitForSeconds(0.2f);
        if (!die && !hurt)
        {
            GameObject BanC;
            BanC = Instantiate(skil1, ban.transform.position, Quaternion.identity);
            if (this.transform.localScale.x > 0)
            {
                BanC.GetComponent<Rigidbody2D>().velocity = new Vector2(30, 0);
            }
            else
            {
                float scaleX;
                scaleX = BanC.transform.localScale.x;
                scaleX = -scaleX;
                BanC.transform.localScale = new Vector3(scaleX, BanC.transform.localScale.y, 1);
                BanC.GetComponent<Rigidbody2D>().velocity = new Vector2(-30, 0);
            }
        }
    }
    /// <summary>
    /// Unlike Skill1, this has no ground requirement and can start in the air.
    /// </summary>
    public void Skill2()//skill2
    {
        if (!hurt && !sk3 && !sk1&&!hoi)
        {
            t2 = 0;
            sk2 = true;
            StartCoroutine(SKK2());
        }
    }
    /// <summary>
    /// The projectile appears at cc and hangs for 0.2 s before being launched at (±20, -7). Facing
    /// is read after that wait, and hurt or knockdown never cancels it.
    /// </summary>
    IEnumerator SKK2()
    {
        yield return new WaitForSeconds(0.3f);
        GameObject BanC;
        BanC = Instantiate(skil2, cc.transform.position, Quaternion.identity);
        yield return new WaitForSeconds(0.2f);
        if (this.transform.localScale.x > 0)
        {
            BanC.GetComponent<Rigidbody2D>().velocity = new Vector2(20, -7);
        }
        else
        {
            float scaleX;
            scaleX = BanC.transform.localScale.x;
            scaleX = -scaleX;
            BanC.transform.localScale = new Vector3(scaleX, BanC.transform.localScale.y, 1);
            BanC.GetComponent<Rigidbody2D>().velocity = new Vector2(-20, -7);
        }
    }
    /// <summary>
    /// Only raises the flag and restarts the cooldown. The freeze itself is carried out by the sk3
    /// block in Update.
    /// </summary>
    public void Skill3()//skill3
    {
        if (!hurt && !sk1 && !sk2&&!hoi)
        {
            t3 = 0;
            sk3 = true;
        }
    }
    /// <summary>
    /// Each listed tag starts a hurt timer. "danh", "da" and "cau" give a 1 in 8 chance
    /// (Random.Range(1, 9) gives 1 to 8) of knockdown, with a launch of speed sideways and jumpHigh
    /// upward away from the collider. Otherwise the boss slides away at half speed with vertical
    /// velocity zeroed. For example, a boss at x = 5 hit from x = 3 is pushed toward +x.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            // Only "danh" plays the AudioSource, which must exist on the same object.
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int roll = Random.Range(1, 9);
            if (roll == 1)
            {
                die = true;
                if (this.transform.position.x > col.transform.position.x)//hôi ngược hướng
                {
                    mybody.velocity = new Vector2(speed,jumpHigh);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, jumpHigh);
                }
            }
            else if (this.transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed / 2, 0);
            }
            else
            {
                mybody.velocity = new Vector2(-speed / 2, 0);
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
                if (this.transform.position.x > col.transform.position.x)//hôi ngược hướng
                {
                    mybody.velocity = new Vector2(speed, jumpHigh);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, jumpHigh);
                }
            }
            else if (this.transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed / 2, 0);
            }
            else
            {
                mybody.velocity = new Vector2(-speed / 2, 0);
            }
            
        }
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
             int roll = Random.Range(1, 9);
            if (roll == 1)
            {
                die = true;
                if (this.transform.position.x > col.transform.position.x)//hôi ngược hướng
                {
                    mybody.velocity = new Vector2(speed, jumpHigh);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, jumpHigh);
                }
            }
            else if (this.transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed / 2, 0);
            }
            else
            {
                mybody.velocity = new Vector2(-speed / 2, 0);
            }
            
        }
        // "box", "bay" and "kik" always knock the boss down, but only "bay" and "kik" apply a
        // launch here.
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        if (col.tag == "bay")
        {
            hurt = true;
            hurt1 = true;
            die = true;
            
            if (this.transform.position.x > col.transform.position.x)//hôi ngược hướng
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
            
            if (this.transform.position.x > col.transform.position.x)//hôi ngược hướng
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
    /// This runs every physics step while overlapping. "cau" rerolls its 1 in 8 knockdown each
    /// step, and "len" sets the upward velocity to twice jumpHigh each step. "giu" and "box" keep
    /// setting their hurt flag again as soon as Update's timer clears it.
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
            mybody.velocity = new Vector2(0, jumpHigh*2);
        }
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int roll = Random.Range(1, 9);
            if (roll == 1)
            {
                die = true;
                if (this.transform.position.x > col.transform.position.x)//hôi ngược hướng
                {
                    mybody.velocity = new Vector2(speed, jumpHigh);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, jumpHigh);
                }
            }
            else if (this.transform.position.x > col.transform.position.x)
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
