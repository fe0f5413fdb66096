/*
 * Walks the boss ladder: picking a player slot, fighting a boss, and how the tiep PlayerPrefs key
 * decides which ladder buttons show. Buttons reads TienLennn's but array. ToBoss taps Surva and
 * checks that Adv1 is refused until RanPla1 has picked a slot, then enters the Boss scene. In
 * Boss, Enemy minions come first and the boss appears later; a win raises tiep, a loss leaves it
 * unset, and Dele clears it.
 */
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LadderTests
{
    static GameObject[] Buttons() => Play.Find<TienLennn>().but;

    static Game ToBoss(int seed)
    {
        Game game = new Game(seed);
        game.Tap("Surva");
        // Adv1 must be refused before RanPla1 has picked a slot.
        Assert.False(game.Tap("Adv1"));
        game.Tap("RanPla1");
        Assert.InRange(PlayerPrefs.GetInt("pla1"), 1, Scenes.SlotCount);
        Assert.True(game.Tap("Adv1"));
        Assert.Equal("Boss", game.Scene);
        return game;
    }

    [Fact]
    public void PickFightAndBeatBossOneThenBossTwoIsUnlockedUntilSavedDataIsDeleted()
    {
        Game game = new Game(1);
        game.Tap("Surva");
        Assert.True(Buttons()[0].activeSelf);
        Assert.DoesNotContain(Buttons().Skip(1), b => b.activeSelf);
        game = ToBoss(2);
        // The sprite name joins the boss number and the enemy class, here boss 1 and FuTrunkE.
        Assert.Equal("boss1 FuTrunkE", Play.Find<chonBoss>().im.sprite.name);
        game.Wait(2.4f);
        Assert.Null(Play.Find<HuyControl>());
        // At 2.4 s there is no HuyControl and the player is below y 1.5, and by 2.6 s the column 1
        // object of the pla1 slot has spawned.
        Assert.True(GameObject.FindGameObjectWithTag("pla").transform.position.y < 1.5f);
        game.Wait(0.2f);
        Assert.NotNull(GameObject.Find(Scenes.Slots[PlayerPrefs.GetInt("pla1") - 1, 1] + "(Clone)"));
        // At 29.4 s Enemy minions exist but FuTrunkE does not, and it must appear within the next
        // 0.5 s.
        game.Wait(27);
        Assert.Contains(Engine.Live(), g => g.GetComponent<Enemy>());
        Assert.DoesNotContain(Engine.Live(), g => g.GetComponent<FuTrunkE>());
        game.Wait(0.5f);
        Assert.Contains(Engine.Live(), g => g.GetComponent<FuTrunkE>());

        Assert.Equal("win", Play.UntilResult(game, true));
        game.Wait(2.1f);
        Assert.NotNull(GameObject.Find("thoat"));
        // Beating boss 1 sets tiep to 2 and shows the second ladder button, and Dele from the menu
        // hides it again.
        Assert.Equal(2, PlayerPrefs.GetInt("tiep"));
        game.Tap("VeMain");
        Assert.Equal("Ladder", game.Scene);
        Assert.True(Buttons()[1].activeSelf);
        game.Tap("Vee");
        game.Tap("Dele");
        game.Tap("Surva");
        Assert.False(Buttons()[1].activeSelf);
    }

    [Fact]
    public void ALossUnlocksNothing()
    {
        Game game = ToBoss(2);
        Assert.Equal("lose", Play.UntilResult(game, false));
        game.Wait(2.1f);
        // A loss must leave tiep unset, so the second button stays hidden.
        Assert.False(PlayerPrefs.HasKey("tiep"));
        game.Tap("VeMain");
        Assert.False(Buttons()[1].activeSelf);
    }

    [Theory]
    [InlineData(5, 5)]
    [InlineData(44, 44)]
    public void TheLadderShowsAButtonPerBeatenBossAndOneWhenAllAreBeaten(int tiep, int shown)
    {
        // The number of buttons shown equals tiep, and the 44th shows only when tiep is 44.
        Game game = new Game(1);
        PlayerPrefs.SetInt("tiep", tiep);
        game.Tap("Surva");
        Assert.Equal(shown, Buttons().Count(b => b.activeSelf));
        Assert.Equal(tiep == 44, Buttons()[43].activeSelf);
    }

    [Fact]
    public void AWinOverAnEarlierBossNeverLowersProgressAndTheBossFollowsSprit()
    {
        Game game = new Game(1);
        PlayerPrefs.SetInt("tiep", 30);
        game.Tap("Surva");
        // Adv23 is refused before RanPla1, and Adv31, beyond tiep 30, is still refused afterwards.
        Assert.False(game.Tap("Adv23"));
        game.Tap("RanPla1");
        Assert.False(game.Tap("Adv31"));
        game.Tap("Adv23");
        // Boss 23's sprite name carries column 3 of the first slot row.
        Assert.Equal("boss23 " + Scenes.Slots[0, 3], Play.Find<chonBoss>().im.sprite.name);
        game.Tap("Dung");
        game.Tap("VeMain");
        game.Tap("RanPla1");
        // Beating Adv2, an earlier boss, while tiep is 30 must leave tiep at 30; CoolEne is
        // present 30.1 s in.
        game.Tap("Adv2");
        game.Wait(30.1f);
        Assert.Contains(Engine.Live(), g => g.GetComponent<CoolEne>());
        HealthEne.Mau = 0;
        game.Wait(1.1f);
        Assert.NotNull(GameObject.Find("win"));
        Assert.Equal(30, PlayerPrefs.GetInt("tiep"));
    }

    [Fact]
    public void MinionsComeFromTheSpawnPointsEveryOneToTwoSecondsAndDieOnTheirOwnMau()
    {
        Game game = new Game(3);
        PlayerPrefs.SetInt("pla1", 1);
        // pla1 and sprit are written and Boss is loaded directly, without the ladder.
        PlayerPrefs.SetInt("sprit", 1);
        SceneManager.LoadScene("Boss");
        game.Wait(2.9f);
        // No Enemy exists at 2.9 s, and the first one, by 3.05 s, stands at x 10 or -10.
        Assert.DoesNotContain(Engine.Live(), g => g.GetComponent<Enemy>());
        game.Wait(0.15f);
        Enemy first = Play.Find<Enemy>();
        Assert.Contains(System.Math.Abs(first.transform.position.x), new[] { 10f });
        game.Wait(0.9f);
        // One Enemy is still alone at 3.95 s and two exist by 5.05 s.
        Assert.Single(Engine.Live(), g => g.GetComponent<Enemy>());
        game.Wait(1.1f);
        Assert.Equal(2, Engine.Live().Count(g => g.GetComponent<Enemy>()));

        // Setting hurt lowers Mau below maumax within 0.5 s; Mau 0 sets chet within 0.1 s, and the
        // object is destroyed within 1 s, which Unity's bool conversion reports as false.
        first.hurt = true;
        game.Wait(0.5f);
        Assert.True(first.Mau < first.maumax);
        first.Mau = 0;
        game.Wait(0.1f);
        Assert.True(first.chet);
        game.Wait(1);
        Assert.False(first);
    }
}
