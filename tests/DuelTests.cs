/*
 * Runs a two-sided duel for every fighter pair in Scenes.Pairs, once as host and once as join, and
 * checks that only this side's pad and fighter respond. Duel builds a Game with the same pair on
 * both sides, taps Tett and expects the Multi scene. Fighter finds the fighter behaviour by its
 * public mau field, and Get and Set read and write fields by reflection so that mau and hoi can be
 * pushed directly. The host drives the object tagged pla with the Mau bar, and the join side
 * drives ene with the Mau1 bar.
 */
using System.Collections.Generic;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

public class DuelTests
{
    /// <summary>
    /// Crosses every key of Scenes.Pairs with the two sides, so each pair gives two theory cases;
    /// for example, three pairs give six.
    /// </summary>
    public static IEnumerable<object[]> PairsAndSides() =>
        Scenes.Pairs.Keys.SelectMany(p => new[] { new object[] { p, "host" }, new object[] { p, "join" } });

    static Game Duel(string pair, string side)
    {
        // The pair is passed twice, so both peers' fighters come from the same pair, and the seed
        // 1 makes the run repeatable.
        Game game = new Game(1, pair, pair, side);
        game.Tap("Tett");
        Assert.Equal("Multi", game.Scene);
        return game;
    }

    /// <summary>
    /// Takes the first behaviour on the tagged object that declares a public mau field, which
    /// passes over components such as NetworkView; it throws if the tag or the field is absent.
    /// </summary>
    static MonoBehaviour Fighter(string tag) =>
        GameObject.FindGameObjectWithTag(tag).GetComponents<MonoBehaviour>().First(m => m.GetType().GetField("mau") != null);

    /// <summary>
    /// Only public instance fields are found, so a misspelt name makes GetField return null and the
    /// call throw.
    /// </summary>
    static T Get<T>(MonoBehaviour m, string field) => (T)m.GetType().GetField(field).GetValue(m);
    static void Set(MonoBehaviour m, string field, object v) => m.GetType().GetField(field).SetValue(m, v);

    [Theory]
    [MemberData(nameof(PairsAndSides))]
    public void ThisSidesPadPlaysItsFighterWhoseRpcsDriveBarAndAnimationUntilItDies(string pair, string side)
    {
        Game game = Duel(pair, side);
        string[] names = Scenes.Pairs[pair];
        // Host owns pla and the Mau bar, and join owns ene and Mau1; names[1] and names[3] are the
        // two pad prefabs, and (Clone) is the suffix Instantiate gives.
        string mineTag = side == "host" ? "pla" : "ene", bar = side == "host" ? "Mau" : "Mau1";
        string myPad = (side == "host" ? names[1] : names[3]) + "(Clone)", otherPad = (side == "host" ? names[3] : names[1]) + "(Clone)";
        // After 0.7 s, play must have started (timeScale 1) and this side's pad must be up; the
        // other pad is looked up through Engine.All because it must exist but be inactive, and
        // GameObject.Find returns only active objects.
        game.Wait(0.7f);
        Assert.Equal(1, Time.timeScale);
        Assert.NotNull(GameObject.Find(myPad));
        Assert.False(Engine.All().Single(g => g.name == otherPad).activeSelf);

        MonoBehaviour f = Fighter(mineTag);
        Assert.True(f.GetComponent<NetworkView>().isMine);
        float x = f.transform.position.x;
        // Right for 0.3 s must carry the fighter more than one unit, and a following left must
        // turn the velocity negative.
        game.Tap("cRight");
        game.Wait(0.3f);
        Assert.True(f.transform.position.x > x + 1);
        game.Tap("cLeft");
        game.Wait(0.1f);
        Assert.True(f.GetComponent<Rigidbody2D>().velocity.x < 0);
        game.Tap("cThoi");
        game.Tap("dJumpp");
        game.Wait(0.2f);
        Assert.True(f.GetComponent<Rigidbody2D>().velocity.y > 0);
        // The att bool is read from the animator one frame after the tap, the time the RPC needs
        // to reach it.
        game.Tap("eAttackkkk");
        game.Wait(Game.Frame);
        Assert.True(f.GetComponent<Animator>().GetBool("att"));
        // Three seconds let the first skill become available, so the hSkill1 tap must succeed; a
        // skil1 clone is only expected from fighters that declare a skil1 field.
        game.Wait(3);
        Assert.True(game.Tap("hSkill1"));
        Assert.True(Get<bool>(f, "sk1"));
        game.Wait(0.5f);
        if (f.GetType().GetField("skil1") != null) Assert.Contains(Engine.Live(), g => g.name == "skil1(Clone)");

        // A mau of 50 must scale this side's bar to 0.5 (two decimal places) one frame later, so
        // the bar's x scale is mau over 100.
        Set(f, "mau", 50f);
        game.Wait(Game.Frame);
        Assert.Equal(0.5f, GameObject.FindGameObjectWithTag(bar).transform.localScale.x, 2);
        // With mau at 0.5, a da-tagged trigger on the opposing hit layer kills the fighter within
        // 2 s: chet on the fighter and the animator, bar at 0, and Chan and this side's pad gone,
        // so taps fail.
        Set(f, "mau", 0.5f);
        GameObject hit = new GameObject("hit") { tag = "da", layer = side == "host" ? Prefabs.EneHit : Prefabs.PlaHit };
        hit.transform.position = f.transform.position;
        BoxCollider2D box = hit.AddComponent<BoxCollider2D>();
        box.isTrigger = true;
        game.Wait(2);
        Assert.True(Get<float>(f, "mau") <= 0);
        Assert.True(Get<bool>(f, "chet"));
        Assert.True(f.GetComponent<Animator>().GetBool("chet"));
        Assert.Equal(0, GameObject.FindGameObjectWithTag(bar).transform.localScale.x);
        Assert.Null(GameObject.Find("Chan"));
        Assert.Null(GameObject.Find(myPad));
        Assert.False(game.Tap("cLeft"));
    }

    [Theory]
    [MemberData(nameof(PairsAndSides))]
    public void APadWhoseFighterIsNotThereWaitsForIt(string pair, string side)
    {
        Game game = Duel(pair, side);
        // This side's fighter is removed before the pad looks for it, and 0.7 s of waiting must
        // leave Engine.Log empty.
        Object.Destroy(Fighter(side == "host" ? "pla" : "ene").gameObject);
        game.Wait(0.7f);
        Assert.Empty(Engine.Log);
    }

    [Fact]
    public void PlayWaitsForBothSides()
    {
        Game game = Duel("Ender", "host");
        // With scenes.arrive cleared, 3 s must pass with timeScale 0 and taps must not move pla;
        // play starts within two frames of an EnderJo fighter being instantiated by hand for the
        // other side.
        game.scenes.arrive = null;
        game.Wait(3);
        Assert.Equal(0, Time.timeScale);
        Vector3 at = GameObject.FindGameObjectWithTag("pla").transform.position;
        game.Tap("cRight");
        game.Wait(1);
        Assert.Equal(at, GameObject.FindGameObjectWithTag("pla").transform.position);
        UnityEngine.Object.Instantiate(Prefabs.Fighter("EnderJo", false, true), new Vector3(6, 2, 0), Quaternion.identity);
        game.Wait(Game.Frame * 2);
        Assert.Equal(1, Time.timeScale);
        Assert.NotEqual(at, GameObject.FindGameObjectWithTag("pla").transform.position);
    }

    [Fact]
    public void EachSideKeepsItsOwnBarAndOnlyTheOwnerSendsItsAnimation()
    {
        // As join, this side's fighter is ene and the other peer's is pla.
        Game game = Duel("Guy", "join");
        game.Wait(0.7f);
        MonoBehaviour mine = Fighter("ene"), theirs = Fighter("pla");
        // pla's mau of 25 shows as 0.25 on Mau while Mau1 stays at 1, and hoi set on both fighters
        // reaches only the animator of the fighter this side owns.
        Set(theirs, "mau", 25f);
        Set(theirs, "hoi", true);
        Set(mine, "hoi", true);
        game.Wait(Game.Frame);
        Assert.Equal(0.25f, GameObject.FindGameObjectWithTag("Mau").transform.localScale.x, 2);
        Assert.Equal(1, GameObject.FindGameObjectWithTag("Mau1").transform.localScale.x);
        Assert.True(mine.GetComponent<Animator>().GetBool("hoi"));
        Assert.False(theirs.GetComponent<Animator>().GetBool("hoi"));
    }
}
