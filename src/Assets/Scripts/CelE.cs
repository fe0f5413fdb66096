using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// AI counterpart of Cel with the same state flags. Movement, jumps, rest and skills come from
/// random rolls in Movve, and attacks come from a line-of-sight check.
/// </summary>
public class CelE : MonoBehaviour
{
    //Khai báo body,rigidbody hoạt ảnh và tốc độ
    private Rigidbody2D mybody;
    private Animator myanim;
    public GameObject plaa;
    public float speed, jumpHigh;
    float speedGoc, jumpHighGoc;

    //Xét nếu không có join thì k đi
    private bool R, L;

    //Xét đất và ngọn lửa cho nhảy
    public bool ground;
    public bool doubleJump;

    //bán kính 
    public Transform ce;
    public LayerMask las;

    //Đánh
    public bool att;
    public float attTimer, MaxAttTimer;

    //Cái nón skil
    public Transform ban;
    public GameObject skil1;
    //Skill Hồi sinh lực
    public bool sk1;
    //Skill kick
    public bool sk2;
    //Skill nhai
    public bool sk3;
    //Cooldown skil
    //cooldown 1
    public float demSkil1;
    public float demSkil2, demSkil3;
    //cooldown cho skill 
    public float t1, t2, t3;
    public float max1, max2, max3;
    //chạm vào thu hồi lại
    public bool hurt;
    public bool hurt1, hurt2;
    //Chí mạng với ngẫu nhiên ko chí mạng
    public float hu1, hu2;
    private float ht1, ht2;
    //Chí mang
    public bool die;
    //Chết
    public bool chet;
    //Đứng im
    public float demm;

    //Hồi sức
    public bool hoi;
    //thời gian hồi sức para
    public float Hoii;
    private float hho;

    //Điều kiện đuôi
    public Transform stat, attt;
    public bool sightAtt;
    public LayerMask mas;

    // Start is called before the first frame update
    void Start()
    {
        speedGoc = speed;
        jumpHighGoc = jumpHigh;
        demm = 0;
        // The target is found by the "pla" tag, and Update searches again whenever the reference
        // is null.
        plaa = GameObject.FindGameObjectWithTag("pla");
        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();

    }

    // Update is called once per frame
    void Update()
    {
        if(plaa==null)
        {
            plaa = GameObject.FindGameObjectWithTag("pla");
        }
        //thoi gian t
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        
        //bat hoi
        if (hoi == true)
        {
            // Rest lasts hho seconds, chosen in HoiSkil, and cooldowns run three times as fast
            // meanwhile. Hoii returns to zero whenever hoi is off, so an interrupted rest does not
            // carry over.
            Hoii += Time.deltaTime;
            if (Hoii >= hho)
            {
                hoi = false;
                Hoii = 0;
            }
            t1 += 2 * Time.deltaTime;
            t2 += 2 * Time.deltaTime;
            t3 += 2 * Time.deltaTime;
        }
        else
            Hoii = 0;
        // demm is a start-up delay. It grows only while below 3 and ends just above it, e.g. 2.99
        // + 0.02 = 3.01, which passes the > 3 test below.
        if (demm < 3)
        {
            demm += Time.deltaTime;
        }
        Aniim();





        // Zero or below sets chet, and it is never cleared here.
        if(HealthEne.Mau<=0)
        {
            chet = true;
        }

        //di chuyen nếu ko bị đánh != và ko demm==0
        if (hurt == false && demm > 3 && chet == false&&die==false&&sk1==false&&sk2==false&&sk3==false&&hoi==false)
        {
            // Random behaviour runs only when idle: after the start-up delay, with no hurt, crit,
            // skill, rest or death.
            Movve();
        }


        //Kiểm tra dưới chân mình xem có đất ko
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);

        //đối nghĩa
        //Nếu nhân vật bên ta lớn hơn nhân vật của nó
        if (plaa != null && transform.position.x > plaa.transform.position.x)
        {
            // A new coroutine starts every frame, and each applies its facing 0.5 s later. The
            // enemy therefore turns toward the player with half a second of lag.
            StartCoroutine(XOOay1());
        }
        else if (plaa != null)
        {
           StartCoroutine(XOOay2());
           
        }

        //Nhảy tới thì dừng
        if (ground == true)
        {
            doubleJump = false;
        }

       
        //Ray tạo vùng van theo và giới hạn
      if(hurt==false&&sk1==false&&sk2==false&&sk3==false)
        {
            // The segment from stat to attt is the attack reach. sightAtt is refreshed only when
            // not hurt and no skill is active; otherwise it keeps its last value. DrawLine shows
            // only in the Scene view.
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }

        //Đánh chiêu


        if (sightAtt == true && hurt == false && sk1 == false && sk2 == false && sk3 == false && chet == false)
        {
           
            // Runs every frame the target is in reach, renewing the lunge and cancelling rest. att
            // drops as soon as reach is lost, so attTimer plays no part here.
            Attackk();
            hoi = false;
        }
        else
            att = false;

        //Skill1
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
            demSkil1 = 0;
        //Skill2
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
            demSkil2 = 0;
        //Skill3
        if (sk3 == true)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 3f)
            {
                speed = speedGoc;
                jumpHigh = jumpHighGoc;
                demSkil3 = 0;
                sk3 = false;
            }
        }
        else
            demSkil3 = 0;

        //die và hurt chí mạng
        //ht1 là giây biến
        //hu1 là lây chết
        if (hurt1 == true)
        {
            hoi = false;
            // Called once per frame while hurt1 stays set, as in Cel.
            HealthEne.TruMau();
            ht1 += Time.deltaTime;
            if (ht1 > hu1)
            {
                die = false;
                ht1 = 0;
                // hurt keeps hurt2's value so a running hurt2 timer is not cut short.
                hurt = hurt2;
                hurt1 = false;

            }
        }
        //die và hurt ngẫu nhiên
        //ht2 là giây biến
        //hu2 là lây chết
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
    /// Skill 3 is rechecked when the delay ends, so a turn queued before it started is dropped.
    /// </summary>
    IEnumerator XOOay1()
    {
        yield return new WaitForSeconds(0.5f);
        if (sk3 == false)
        {
            //Quay mặt sang trái khi nhấp nút trái
            transform.localScale = new Vector3(-4.5f, 4.5f, 1);//local là trung tâm tọa độ của chính bản thân 
        }
    }
    IEnumerator XOOay2()
    {
        yield return new WaitForSeconds(0.5f);
        if (sk3 == false)
        {
            //Quay mặt sang phải khi nhấp nút phải
            transform.localScale = new Vector3(4.5f, 4.5f, 1);//local là trung tâm tọa độ của chính bản thân
        }
    }

    private void Aniim()
    {
        //Kiểm tra nhân vật khi mà nhảy trên không hoặc dưới đất
        myanim.SetBool("ground", ground);

        //Kiểm tra nhân vật có đánh hay ko
        myanim.SetBool("att", att);

        //Kiểm tra đánh chiêu 1
        myanim.SetBool("skil1", sk1);

        //Kiểm tra đánh chiêu 2
        myanim.SetBool("skil2", sk2);

        //Kiểm tra đánh chiêu 3 
        myanim.SetBool("skil3", sk3);

        //Kiêm tra xem đánh chay mà 
        myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));

        //Kiểm tra xem có đánh hay ko
        myanim.SetBool("hurt", hurt);


        //Kiểm tra xem có bị chí mạng hay ko
        myanim.SetBool("die", die);


        //Kiêm tra chết
        myanim.SetBool("chet", chet);

        //Kiêm tra hồi sức
        myanim.SetBool("hoi", hoi);
    }

    /// <summary>
    /// roll is 1–149 and is drawn once per frame, so event rates depend on frame rate. At 60 fps a
    /// single value such as 80 (jump) comes up about 60/149 ≈ 0.4 times per second.
    /// </summary>
    private void Movve()
    {
        int roll = Random.Range(1, 150);
        if (hurt == false)
        {
            // Ten of the 149 values push forward at full speed in the facing direction.
            if (roll >= 1 && roll <= 10)
            {
                //Quay đầu
                if (transform.localScale.x > 0)
                {
                    mybody.velocity = new Vector2(speed, mybody.velocity.y);
                }
                else 
                {
                    mybody.velocity = new Vector2(-speed, mybody.velocity.y);
                }
            }
            // Values 11–14 stop horizontal motion, but only on the ground.
            if (roll > 10&&roll<15 && ground==true)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            }

            if (roll == 80)
            {
                Jumpp();
            }
            // Rest is never started while attacking.
            if (roll == 83 && att == false)
            {
                HoiSkil();
            }
            if (roll == 20)
            {
                // The cooldown is compared here, not in Skill1. Horizontal motion stops first so
                // the cast happens in place.
                if (t1 >= max1)
                {
                    mybody.velocity = new Vector2(0, mybody.velocity.y);
                    Skill1();
                }
            }
            if (roll == 30)
            {
                if (t2 >= max2)
                {
                    Skill2();
                }                    
            }
            // Skill 3 is never started while attacking, and it also needs its cooldown.
            if (roll == 40 && att == false)
            {
                if (t3 >= max3)
                {
                    mybody.velocity = new Vector2(0, mybody.velocity.y);
                    Skill3();
                }               
            }
        }
    }
    public void HoiSkil()
    {
        // Random.Range with float arguments includes both ends, so rest lasts from 1 to 3 s.
        hho = Random.Range(1f, 3f);
        hoi = true;
    }
    /// <summary>
    /// Unlike Cel.JuMp, the second test ignores ground, so a grounded call also sets doubleJump.
    /// Update clears it again while ground stays true.
    /// </summary>
    public void Jumpp()
    {
        //Nhảy lên
        if (ground == true)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }

        //Nhảy lần 2
        if (doubleJump == false)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }

    public void Attackk()
    {
        //Đánh
        att = true;     
        if (transform.localScale.x > 0)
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
        // Same conditions as the player's. Movve has already compared t1 with max1.
        if (hurt == false && sk3 == false && sk2 == false && hoi == false && ground == true)
        {
            t1 = 0;
            sk1 = true;
            StartCoroutine(SKK1());
        }
    }
    /// <summary>
    /// Five shots at 0.3, 0.5, 0.7, 0.9 and 1.1 s, each skipped if die or hurt is set at that
    /// instant.
    /// </summary>
    IEnumerator SKK1()
    {
        yield return new WaitForSeconds(0.3f);
        //Bắn cái nón
        if (die == false && hurt == false)
        {
            GameObject BanC = Instantiate(skil1, ban.transform.position, Quaternion.identity);

            if (transform.localScale.x < 0)
            {
                float scaleX = BanC.transform.localScale.x;
                scaleX = -scaleX;
                BanC.transform.localScale
                   = new Vector3(scaleX, BanC.transform.localScale.y, 1);
            }
        }
        yield return new WaitForSeconds(0.2f);
        if (die == false && hurt == false)
        {
            GameObject BanC = Instantiate(skil1, ban.transform.position, Quaternion.identity);

            if (transform.localScale.x < 0)
            {
                float scaleX = BanC.transform.localScale.x;
                scaleX = -scaleX;
                BanC.transform.localScale
                   = new Vector3(scaleX, BanC.transform.localScale.y, 1);
            }
        }
        yield return new WaitForSeconds(0.2f);
        if (die == false && hurt == false)
        {
            GameObject BanC = Instantiate(skil1, ban.transform.position, Quaternion.identity);

            if (transform.localScale.x < 0)
            {
                float scaleX = BanC.transform.localScale.x;
                scaleX = -scaleX;
                BanC.transform.localScale
                   = new Vector3(scaleX, BanC.transform.localScale.y, 1);
            }
        }
        yield return new WaitForSeconds(0.2f);
        if (die == false && hurt == false)
        {
            GameObject BanC = Instantiate(skil1, ban.transform.position, Quaternion.identity);

            if (transform.localScale.x < 0)
            {
                float scaleX = BanC.transform.localScale.x;
                scaleX = -scaleX;
                BanC.transform.localScale
                   = new Vector3(scaleX, BanC.transform.localScale.y, 1);
            }
        }
        yield return new WaitForSeconds(0.2f);
        if (die == false && hurt == false)
        {
            GameObject BanC = Instantiate(skil1, ban.transform.position, Quaternion.identity);

            if (transform.localScale.x < 0)
            {
                float scaleX = BanC.transform.localScale.x;
                scaleX = -scaleX;
                BanC.transform.localScale
                   = new Vector3(scaleX, BanC.transform.localScale.y, 1);
            }
        }

    }

    public void Skill2()
    {
        if (hurt == false && sk3 == false && sk1 == false && hoi == false)
        {
            t2 = 0;
            sk2 = true;
        }
    }

    public void Skill3()
    {
        if (hurt == false && sk1 == false&&sk2==false&&hoi==false)
        {
            t3 = 0;
            sk3 = true;         
        }
    }
    /// <summary>
    /// Same tag reactions as Cel. roll is 1–8, so a crit happens one time in eight, with knockback
    /// away from the collider's x.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        //Xét xem nếu nó chạm mấy cái này thì nhân vật lùi ngược
        //Bật hằng số chí mạng sau khi chạm
        //bay lên va chạm lùi và sau khi tiếp đất thoát ra khỏi die
        if (col.gameObject.tag == "danh")
        {
            // Needs an AudioSource on this object.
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
        if (col.gameObject.tag == "da")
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
        if (col.gameObject.tag == "cau")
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
        if (col.gameObject.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }

        if (col.gameObject.tag == "bay")
        {
            hurt = true;
            hurt1 = true;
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

        if (col.gameObject.tag == "kik")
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
    /// Runs every physics step while overlapping, so the hurt flags are renewed until the overlap
    /// ends.
    /// </summary>
    private void OnTriggerStay2D(Collider2D col)
    {

        //Xét xem nếu nó chạm mấy cái này thì nhân vật lùi ngược
        //Bật hằng số chí mạng sau khi chạm
        //bay lên va chạm lùi và sau khi tiếp đất thoát ra khỏi die
        if (col.gameObject.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }

        if (col.gameObject.tag == "giu")
        {
            hurt = true;
            hurt1 = true;

            
        }

        if (col.gameObject.tag == "len")
        {
            hurt = true;
            hurt1 = true;

            die = true;

            // Launches straight up at twice jumpHigh on every step spent inside.
            mybody.velocity = new Vector2(0, jumpHigh * 2);

        }

        if (col.gameObject.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            // Rerolled every step, so 10 steps of overlap give about a 74% chance of a crit.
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
