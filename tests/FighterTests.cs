/*
 * Exercises every pad slot and every distinct AI class, covering movement, jumps, skills,
 * punching, being hit and dying. Scene seeds a Game, writes pla1 and pla2, and loads Fightt or
 * watch. It then writes speed and jumpHigh into the spawner's prefabs before waiting 2.8 s, so the
 * fighters start with known values. Fighter finds the behaviour with an sk1 field; Get, Vx and Vy
 * read its state, and Hit drops a short-lived trigger of a given tag beside a fighter.
 * Scenes.Slots column 0 names the pad fighter's class, column 2 the ally AI and column 3 the enemy
 * AI.
 */
using System.Collections.Generic;
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class FighterTests
{
    /// <summary>
    /// Slots are 1-based as PlayerPrefs holds them, so the range runs from 1 to SlotCount.
    /// </summary>
    public static IEnumerable<object[]> AllSlots() => Enumerable.Range(1, Scenes.SlotCount).Select(i => new object[] { i });
    /// <summary>
    /// Several slots can share one AI class, and Distinct runs each class once.
    /// </summary>
    public static IEnumerable<object[]> EnemyAis() => Enumerable.Range(0, Scenes.SlotCount).Select(i => Scenes.Slots[i, 3]).Distinct().Select(n => new object[] { n });
    public static IEnumerable<object[]> AllyAis() => Enumerable.Range(0, Scenes.SlotCount).Select(i => Scenes.Slots[i, 2]).Distinct().Select(n => new object[] { n });

    static Game Scene(string scene, int pla1, int pla2, int seed = 7, float speed = 10, float jumpHigh = 12)
    {
        Game game = new Game(seed);
        PlayerPrefs.SetInt("pla1", pla1);
        PlayerPrefs.SetInt("pla2", pla2);
        SceneManager.LoadScene(scene);
        // The spawner's pla, pla2 and ene prefab arrays are read by reflection, and ?. with ??
        // skips a side whose field is absent.
        MonoBehaviour spawner = scene == "watch" ? Play.Find<SelectWatch>() : Play.Find<SelectPla2v2>();
        foreach (string side in new[] { "pla", "pla2", "ene" })
            foreach (GameObject prefab in (GameObject[])spawner.GetType().GetField(side)?.GetValue(spawner) ?? new GameObject[0])
                foreach (MonoBehaviour m in prefab.GetComponents<MonoBehaviour>().Where(m => m.GetType().GetField("jumpHigh") != null))
                {
                    // Prefabs are edited before the wait, so instances spawned later carry these
                    // values; only behaviours with a jumpHigh field are touched.
                    m.GetType().GetField("speed").SetValue(m, speed);
                    m.GetType().GetField("jumpHigh").SetValue(m, jumpHigh);
                }
        game.Wait(2.8f);
        return game;
    }

    /// <summary>
    /// Maps a class name back to the 1-based slot of the first row naming it in that column, and
    /// throws if none does.
    /// </summary>
    static int Slot(string name, int column) => Enumerable.Range(0, Scenes.SlotCount).First(i => Scenes.Slots[i, column] == name) + 1;

    static MonoBehaviour Fighter(string tag) =>
        GameObject.FindGameObjectWithTag(tag).GetComponents<MonoBehaviour>().First(m => m.GetType().GetField("sk1") != null);

    static T Get<T>(MonoBehaviour m, string field) => (T)m.GetType().GetField(field).GetValue(m);
    static float Vx(MonoBehaviour m) => m.GetComponent<Rigidbody2D>().velocity.x;
    static float Vy(MonoBehaviour m) => m.GetComponent<Rigidbody2D>().velocity.y;

    /// <summary>A speed and jump of a fighter's own, other than 10 and 12.</summary>
    const float Speed = 9, JumpHigh = 13;

    /// <summary>The fighter comes out of its third skill with its own speed and jump.</summary>
    static void Skill3KeepsItsSpeedAndJump(Game game, MonoBehaviour f)
    {
        // Skill3 is invoked once a frame for up to 500 frames, because sk3 may not turn on at the
        // first call.
        for (int i = 0; i < 500 && !Get<bool>(f, "sk3"); i++)
        {
            f.GetType().GetMethod("Skill3").Invoke(f, null);
            game.Wait(Game.Frame);
        }
        Assert.True(Get<bool>(f, "sk3"));
        // Up to 10 s in 0.1 s steps are allowed for sk3 to clear; afterwards speed and jumpHigh
        // must be 9 and 13, not Scene's default 10 and 12, so a reset to fixed values fails here.
        for (int i = 0; i < 100 && Get<bool>(f, "sk3"); i++) game.Wait(0.1f);
        Assert.Equal(Speed, Get<float>(f, "speed"));
        Assert.Equal(JumpHigh, Get<float>(f, "jumpHigh"));
    }

    [Theory]
    [MemberData(nameof(AllSlots))]
    public void EveryPadDrivesItsFighter(int slot)
    {
        // The enemy behaviour is switched off, so only the pad moves anything.
        Game game = Scene("Fightt", slot, 1, speed: Speed, jumpHigh: JumpHigh);
        Fighter("ene").enabled = false;
        MonoBehaviour f = Fighter("pla");
        Assert.Equal(Scenes.Slots[slot - 1, 0], f.GetType().Name);
        // Each direction tap must set the sign of both velocity and localScale.x, and cThoi must
        // bring vx to exactly 0.
        game.Tap("cLeft");
        game.Wait(0.2f);
        Assert.True(Vx(f) < 0 && f.transform.localScale.x < 0);
        game.Tap("cRight");
        game.Wait(0.2f);
        Assert.True(Vx(f) > 0 && f.transform.localScale.x > 0);
        game.Tap("cLeft");
        game.Wait(0.2f);
        Assert.True(Vx(f) < 0 && f.transform.localScale.x < 0);
        game.Tap("cThoi");
        game.Wait(0.1f);
        Assert.Equal(0, Vx(f));

        // The first jump leaves the ground; a second tap in the air must raise vy and set
        // doubleJump, and a third 0.1 s later must leave vy unchanged.
        game.Tap("dJumpp");
        game.Wait(0.3f);
        Assert.True(Vy(f) > 0 && !Get<bool>(f, "ground"));
        float before = Vy(f);
        game.Tap("dJumpp");
        Assert.True(Vy(f) > before && Get<bool>(f, "doubleJump"));
        game.Wait(0.1f);
        before = Vy(f);
        game.Tap("dJumpp");
        Assert.Equal(before, Vy(f));
        game.Wait(3);
        Assert.True(Get<bool>(f, "ground"));

        // att and hoi are read right after the tap, with no frame in between.
        game.Tap("eAttackkkk");
        Assert.True(Get<bool>(f, "att"));
        game.Tap("fHoi");
        Assert.True(Get<bool>(f, "hoi"));
        // While hoi is on, t1 must gain more than 1.2 in 0.5 s; ChargingSpeedsTheSkillTimers
        // measures about 3 a second.
        float t1 = Get<float>(f, "t1");
        game.Wait(0.5f);
        Assert.True(Get<float>(f, "t1") - t1 > 1.2f);
        game.Tap("gThoiHoi");
        Assert.False(Get<bool>(f, "hoi"));

        // Facing left before the skills lets each skil clone's localScale.x be checked for a
        // negative sign.
        game.Tap("cLeft");
        game.Tap("cThoi");
        string[] skills = { "hSkill1", "iSkill2", "kSkill3" };
        for (int k = 1; k <= 3; k++)
        {
            // Waits out the gap between t and max plus 0.1 s, so that button b1, b2 or b3 shows;
            // for example, t1 of 2 and max1 of 5 give 3.1 s. The tap must start the skill and hide
            // the button within 0.05 s.
            game.Wait(Mathf.Abs(Get<float>(f, "max" + k) - Get<float>(f, "t" + k)) + 0.1f);
            Assert.NotNull(GameObject.Find("b" + k));
            Assert.True(game.Tap(skills[k - 1]));
            Assert.True(Get<bool>(f, "sk" + k));
            game.Wait(0.05f);
            Assert.Null(GameObject.Find("b" + k));
            game.Wait(0.8f);
            // The k < 3 condition leaves skill 3 out of the facing check.
            Assert.All(Engine.Live().Where(g => g.name == "skil" + k + "(Clone)" && k < 3), g => Assert.True(g.transform.localScale.x < 0));
            game.Wait(2.7f);
        }
        Skill3KeepsItsSpeedAndJump(game, f);
        Assert.Empty(Engine.Log);
    }

    [Theory]
    [MemberData(nameof(EnemyAis))]
    public void EveryEnemyAiApproachesPunchesOnSightAndHurtsThePlayer(string ai)
    {
        Game game = Scene("Fightt", 1, Slot(ai, 3));
        MonoBehaviour f = Fighter("ene");
        Assert.Equal(ai, f.GetType().Name);
        bool punched = false;
        // Up to 300 samples 0.2 s apart (60 s), until sightAtt and att were both true at one
        // sample and the player's bar is below 70.
        for (int i = 0; i < 300 && (HealthPla.Mau >= 70 || !punched); i++)
        {
            game.Wait(0.2f);
            punched |= Get<bool>(f, "sightAtt") && Get<bool>(f, "att");
        }
        Assert.True(punched, ai + " never punched on sight");
        Assert.True(HealthPla.Mau < 70, ai + " never hurt the player");
        // The kill sets HealthEne.Mau, the bar of the side this AI fights for.
        NoPunchWhileHurtOrDead(game, f, "pla", () => HealthEne.Mau = -1);
        Assert.Empty(Engine.Log);
    }

    [Theory]
    [MemberData(nameof(AllyAis))]
    public void EveryAllyAiPunchesOnSightAndHurtsTheEnemy(string ai)
    {
        // Ally AIs run in watch through their column 2 slot, against enemy slot 1.
        Game game = Scene("watch", Slot(ai, 2), 1);
        MonoBehaviour f = Fighter("pla");
        Assert.Equal(ai, f.GetType().Name);
        bool punched = false;
        for (int i = 0; i < 300 && (HealthEne.Mau >= 70 || !punched); i++)
        {
            game.Wait(0.2f);
            punched |= Get<bool>(f, "sightAtt") && Get<bool>(f, "att");
        }
        Assert.True(punched, ai + " never punched on sight");
        Assert.True(HealthEne.Mau < 70, ai + " never hurt the enemy");
        NoPunchWhileHurtOrDead(game, f, "ene", () => HealthPla.Mau = -1);
        Assert.Empty(Engine.Log);
    }

    public static IEnumerable<object[]> Ais() =>
        EnemyAis().Select(a => new[] { a[0], "ene" }).Concat(AllyAis().Select(a => new[] { a[0], "pla" }));

    [Theory]
    [MemberData(nameof(Ais))]
    public void EveryAiComesOutOfItsThirdSkillWithItsOwnSpeedAndJump(string ai, string side)
    {
        // Enemy AIs are checked in Fightt and ally AIs in watch, both with speed 9 and jumpHigh
        // 13.
        Game game = side == "ene" ? Scene("Fightt", 1, Slot(ai, 3), speed: Speed, jumpHigh: JumpHigh) : Scene("watch", Slot(ai, 2), 1, speed: Speed, jumpHigh: JumpHigh);
        Skill3KeepsItsSpeedAndJump(game, Fighter(side));
    }

    [Fact]
    public void AnAiTurnsNoMoreOnceItsThirdSkillIsOn()
    {
        Game game = Scene("Fightt", 1, Slot("VegitoE", 3));
        VegitoE f = Play.Find<VegitoE>();
        float facing = f.transform.localScale.x;
        Transform target = GameObject.FindGameObjectWithTag("pla").transform;
        // The player is put 3 units to the AI's right before Skill3 starts, and for 0.6 s the sign
        // of localScale.x must not change.
        target.position = new Vector3(f.transform.position.x + 3, target.position.y, 0);
        game.Wait(Game.Frame * 2);
        f.Skill3();
        Assert.True(f.sk3);
        game.Wait(0.6f);
        Assert.Equal(facing, f.transform.localScale.x);
    }

    /// <summary>Hit while punching (from the wall's side, so that nothing stops it), the AI is knocked back and stops punching; dead, it punches no more; its target gone, it goes on.</summary>
    static void NoPunchWhileHurtOrDead(Game game, MonoBehaviour f, string target, System.Action kill)
    {
        string ai = f.GetType().Name;
        System.Func<bool> punching = () => Get<bool>(f, "att") && !Get<bool>(f, "hurt");
        // Waits up to 1500 frames for att without hurt, so the hit lands mid-punch.
        for (int i = 0; i < 1500 && !punching(); i++) game.Wait(Game.Frame);
        // side is the sign of x, and the box goes 0.5 further out; for example, at x 4 the box
        // sits at 4.5, and vx must turn negative, back toward the middle.
        float side = f.transform.position.x < 0 ? -1 : 1;
        Hit(f.gameObject, "danh", side * 0.5f);
        game.Wait(0.04f);
        Assert.True(Get<bool>(f, "hurt") && !Get<bool>(f, "att") && Vx(f) * side < 0, ai + " punched on while hurt");
        for (int i = 0; i < 1500 && !punching(); i++) game.Wait(Game.Frame);
        // kill drops this AI's bar to -1, after which chet must be set and att clear; the target
        // is then destroyed and 0.1 s more must run, with callers checking Engine.Log.
        kill();
        game.Wait(0.1f);
        Assert.True(Get<bool>(f, "chet") && !Get<bool>(f, "att"), ai + " punched on when dead");
        Object.Destroy(GameObject.FindGameObjectWithTag(target));
        game.Wait(0.1f);
    }

    [Fact]
    public void SuBuRocksRiseThenFlyAtTheEnemyAndVanish()
    {
        Game game = Scene("Fightt", 6, 1);
        // t3 is set to 6 before the tap, a value the test expects to be enough for kSkill3 to
        // succeed.
        Fighter("pla").GetComponent<SuBu>().t3 = 6;
        game.Wait(0.04f);
        Assert.True(game.Tap("kSkill3"));
        game.Wait(0.8f);
        // 0.8 s after the skill, exactly two Phong rocks must exist and both must be rising.
        Phong[] rocks = Engine.Live().Select(g => g.GetComponent<Phong>()).Where(p => p != null).ToArray();
        Assert.Equal(2, rocks.Length);
        Assert.All(rocks, r => Assert.True(r.GetComponent<Rigidbody2D>().velocity.y > 0));
        GameObject enemy = GameObject.FindGameObjectWithTag("ene");
        float[] nearest = { 99, 99 };
        Vector3?[] aim = new Vector3?[2];
        // For 100 frames, the enemy position from just before the frame becomes a rock's aim once
        // the rock's rotation w leaves 1, and from then its closest approach to that aim is kept;
        // the bool test on rocks[k] skips a rock already destroyed.
        for (int i = 0; i < 100; i++)
        {
            Vector3 at = enemy.transform.position;
            game.Wait(Game.Frame);
            for (int k = 0; k < 2; k++)
                if (rocks[k])
                {
                    if (aim[k] == null && rocks[k].transform.rotation.w != 1) aim[k] = at;
                    if (aim[k] != null) nearest[k] = System.Math.Min(nearest[k], (rocks[k].transform.position - aim[k].Value).magnitude);
                }
        }
        // Both rocks must hold the enemy in oper and come within 1.5 units of their aim, and every
        // Phong must be gone 6 s later.
        Assert.All(rocks, r => Assert.Same(enemy, r.oper));
        Assert.All(nearest, d => Assert.True(d < 1.5f));
        game.Wait(6);
        Assert.DoesNotContain(Engine.Live(), g => g.GetComponent<Phong>() != null);

        // With the enemy destroyed, the third skill must still succeed and log nothing.
        Object.Destroy(enemy);
        Assert.True(game.Tap("kSkill3"));
        game.Wait(2.5f);
        Assert.Empty(Engine.Log);
    }

    [Fact]
    public void ChargingSpeedsTheSkillTimersAndTurnsSuperUntilItWearsOff()
    {
        Game game = Scene("Fightt", 1, 1);
        // Removing the enemy keeps hoi from being interrupted.
        Object.Destroy(GameObject.FindGameObjectWithTag("ene"));
        MonoBehaviour f = Fighter("pla");
        // One second of hoi must add 2.9 to 3.1 to t1; SS comes on between 1 and 2.5 s of hoi, and
        // after gThoiHoi it is still on at 9 s and off by 10.5 s.
        game.Tap("fHoi");
        float t1 = Get<float>(f, "t1");
        game.Wait(1);
        Assert.InRange(Get<float>(f, "t1") - t1, 2.9f, 3.1f);
        Assert.False(Get<bool>(f, "SS"));
        game.Wait(1.5f);
        Assert.True(Get<bool>(f, "SS"));
        game.Tap("gThoiHoi");
        game.Wait(9);
        Assert.True(Get<bool>(f, "SS"));
        game.Wait(1.5f);
        Assert.False(Get<bool>(f, "SS"));
    }

    static void Hit(GameObject target, string tag, float dx)
    {
        // The trigger is 2 by 2 and lasts 0.1 s, on EneHit for a pla target and on PlaHit
        // otherwise.
        GameObject box = new GameObject("hit") { tag = tag, layer = target.tag == "pla" ? Prefabs.EneHit : Prefabs.PlaHit };
        box.transform.position = target.transform.position + new Vector3(dx, 0, 0);
        BoxCollider2D c = box.AddComponent<BoxCollider2D>();
        c.isTrigger = true;
        c.size = new Vector2(2, 2);
        Object.Destroy(box, 0.1f);
    }

    [Theory]
    [InlineData("pla")]
    [InlineData("ene")]
    public void HitTagsHurtKnockBackOrDownAndDeathFollowsAnEmptyBar(string side)
    {
        Game game = Scene("Fightt", 1, 1);
        MonoBehaviour f = Fighter(side);
        if (side == "pla") Object.Destroy(GameObject.FindGameObjectWithTag("ene"));
        game.Wait(0.5f);
        // danh from the left (-0.5) must set hurt and hurt1 and push vx positive; hurt clears
        // within 2 s, leaving the bar below 70.
        Hit(f.gameObject, "danh", -0.5f);
        game.Wait(0.04f);
        Assert.True(Get<bool>(f, "hurt") && Get<bool>(f, "hurt1"));
        Assert.True(Vx(f) > 0);
        game.Wait(2);
        Assert.False(Get<bool>(f, "hurt"));
        float bar = side == "pla" ? HealthPla.Mau : HealthEne.Mau;
        Assert.True(bar < 70);

        // bay from the right sets die and throws the fighter up and to the left, and giu placed on
        // the fighter sets hurt1 without die.
        Hit(f.gameObject, "bay", 0.5f);
        game.Wait(0.04f);
        Assert.True(Get<bool>(f, "die") && Vx(f) < 0 && Vy(f) > 0);
        game.Wait(3);
        Hit(f.gameObject, "giu", 0);
        game.Wait(0.04f);
        Assert.True(Get<bool>(f, "hurt1") && !Get<bool>(f, "die"));
        game.Wait(2);
        // cau followed 0.2 s later by danh must end with hurt2 rather than hurt1.
        Hit(f.gameObject, "cau", 0.5f);
        game.Wait(0.2f);
        Hit(f.gameObject, "danh", 0.5f);
        game.Wait(1.1f);
        Assert.True(Get<bool>(f, "hurt") && Get<bool>(f, "hurt2") && !Get<bool>(f, "hurt1"));
        game.Wait(0.5f);
        Assert.False(Get<bool>(f, "hurt"));

        // The message shows both bars and Engine.Log, so a failure shows what lowered them.
        Assert.False(Get<bool>(f, "chet"), $"{HealthEne.Mau} {HealthPla.Mau} {string.Join(",", Engine.Log)}");
        // Pushing this side's bar to -1 must set chet within 0.04 s.
        if (side == "pla") HealthPla.Mau = -1; else HealthEne.Mau = -1;
        game.Wait(0.04f);
        Assert.True(Get<bool>(f, "chet"));
    }
}
