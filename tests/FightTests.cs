/*
 * Plays whole fights through the menus and scenes with seeded Game instances, and checks the
 * line-up choice, spawning, the countdown, bar sizes, results, pausing and skill hits. Most tests
 * start with Play.Fight and end with Play.UntilResult; they read the bars through the static
 * HealthPla.Mau and HealthEne.Mau and find components with Play.Find. HuyControl is expected only
 * from the end of the countdown until a result. The PlayerPrefs keys pla1, pla11 and pla111 and
 * pla2, pla22 and pla222 hold each side's 1-based slots, and 0 leaves a place empty.
 */
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

public class FightTests
{
    [Fact]
    public void RandomLineUpPicksSlotsAndA1v1AfterA3v3IsOneASide()
    {
        Game game = new Game(2);
        game.Tap("Fightt");
        // A second Fightt tap right after the first must return false.
        Assert.False(game.Tap("Fightt"));
        game.Tap("Random3v3v");
        // Every slot key must hold a slot from 1 to Scenes.SlotCount after a random 3v3.
        foreach (string key in new[] { "pla1", "pla11", "pla111", "pla2", "pla22", "pla222" })
            Assert.InRange(PlayerPrefs.GetInt(key), 1, Scenes.SlotCount);
        Ran1dom r = Play.Find<Ran1dom>();
        // ima[3] must show column 0 of the pla2 slot's row; the slot is 1-based, so 1 is
        // subtracted to index the array.
        Assert.Equal(Scenes.Slots[PlayerPrefs.GetInt("pla2") - 1, 0], r.ima[3].sprite.name);
        Assert.True(r.Du.activeSelf && r.danh.activeSelf);
        game.Tap("Random1v1v");
        // Switching to 1v1 must zero the second and third keys of both sides and clear images 1,
        // 2, 4 and 5, so a single fighter spawns per tag.
        Assert.Equal(0, new[] { "pla11", "pla111", "pla22", "pla222" }.Sum(PlayerPrefs.GetInt));
        Assert.All(new[] { 1, 2, 4, 5 }, i => Assert.Null(r.ima[i].sprite));
        game.Tap("Fightt");
        game.Wait(0.3f);
        Assert.Single(GameObject.FindGameObjectsWithTag("pla"));
        Assert.Single(GameObject.FindGameObjectsWithTag("ene"));
    }

    [Fact]
    public void TeamFightSpawnsCountsDownThenAWinShowsPanelsRemovesThePadAndRetryRestarts()
    {
        Game game = Play.Fight(1);
        Assert.Equal("Fightt", game.Scene);
        game.Wait(0.3f);
        GameObject me = GameObject.FindGameObjectWithTag("pla");
        game.Wait(0.9f);
        // By 1.2 s, some behaviour on the player has ground set while dem is still up; dem is gone
        // by 2.85 s, the single fighter's bar reads 70, and HuyControl has appeared.
        Assert.Contains(me.GetComponents<MonoBehaviour>(), m => m.GetType().GetField("ground")?.GetValue(m) is true);
        Assert.True(GameObject.Find("dem") != null);
        Assert.Null(Play.Find<HuyControl>());
        game.Wait(1.65f);
        Assert.Null(GameObject.Find("dem"));
        Assert.Equal(70, HealthPla.Mau);
        Assert.NotNull(Play.Find<HuyControl>());

        // Passing true must end in win with HealthEne.Mau at or below 0, while AnIdlePlayerLoses
        // passes false and expects lose.
        Assert.Equal("win", Play.UntilResult(game, true));
        Assert.True(HealthEne.Mau <= 0);
        float left = HealthPla.Mau;
        Assert.Null(Play.Find<HuyControl>());
        Assert.Null(GameObject.Find("lai"));
        game.Wait(1.1f);
        Assert.NotNull(GameObject.Find("lai"));
        Assert.NotNull(GameObject.Find("thoat"));
        Assert.Null(GameObject.Find("lose"));
        // Standing next to the enemy for 5 s after the win must cost no health.
        me.transform.position = GameObject.FindGameObjectWithTag("ene").transform.position + new Vector3(1, 0, 0);
        game.Wait(5);
        Assert.Equal(left, HealthPla.Mau);

        // Laii reloads Fightt, with a fresh enemy bar of 70 and HuyControl back after 3 s.
        game.Tap("Laii");
        Assert.Equal("Fightt", game.Scene);
        game.Wait(3);
        Assert.Equal(70, HealthEne.Mau);
        Assert.NotNull(Play.Find<HuyControl>());
    }

    [Fact]
    public void AnIdlePlayerLoses()
    {
        Game game = Play.Fight(3);
        Assert.Equal("lose", Play.UntilResult(game, false));
        Assert.True(HealthPla.Mau <= 0 && HealthEne.Mau > 0);
    }

    [Fact]
    public void Watch3v3IsAnAiOnlyFightToAResult()
    {
        // Tett after a random 3v3 opens watch, with three fighters per tag, an enemy bar of 190 as
        // in the 1, 2, 3 case below, and no HuyControl.
        Game game = Play.Fight(1, "Random3v3v", "Tett");
        Assert.Equal("watch", game.Scene);
        game.Wait(2.1f);
        Assert.Equal(3, GameObject.FindGameObjectsWithTag("pla").Length);
        Assert.Equal(3, GameObject.FindGameObjectsWithTag("ene").Length);
        Assert.Equal(190, HealthEne.Mau);
        Assert.NotNull(Play.UntilResult(game, false));
        Assert.Null(Play.Find<HuyControl>());
    }

    [Fact]
    public void PauseStopsTimeAndHidesThePadThenResumesMutesOpensTheFanPageAndGoesBack()
    {
        Game game = Play.Fight(1);
        game.Wait(3);
        Vector3 at = GameObject.FindGameObjectWithTag("pla").transform.position;
        game.Tap("cRight");
        // Tipp must fail while the fight runs, and Dung pauses it.
        Assert.False(game.Tap("Tipp"));
        game.Tap("Dung");
        game.Wait(1);
        Assert.Equal(0, Time.timeScale);
        // A move begun before the pause must not change x during 1 s at timeScale 0, the Chan
        // object is hidden and pad taps fail.
        Assert.Equal(at.x, GameObject.FindGameObjectWithTag("pla").transform.position.x);
        Assert.Null(GameObject.Find("Chan"));
        Assert.False(game.Tap("cLeft"));
        // Each Audioo tap flips AudioListener.volume between 0 and 1, and Likke sets
        // Engine.OpenedUrl.
        game.Tap("Audioo");
        Assert.Equal(0, AudioListener.volume);
        game.Tap("Audioo");
        Assert.Equal(1, AudioListener.volume);
        game.Tap("Likke");
        Assert.NotNull(Engine.OpenedUrl);
        // Tipp resumes, and with no cThoi tapped, the earlier cRight must carry x more than 3
        // units in 0.5 s.
        game.Tap("Tipp");
        game.Wait(0.5f);
        Assert.NotNull(GameObject.Find("Chan"));
        Assert.True(GameObject.FindGameObjectWithTag("pla").transform.position.x > at.x + 3);
        game.Tap("Dung");
        // VeMain from the pause returns to Menu with timeScale set back to 1.
        game.Tap("VeMain");
        Assert.Equal("Menu", game.Scene);
        Assert.Equal(1, Time.timeScale);
    }

    [Theory]
    [InlineData(1, 0, 0, 70)]
    [InlineData(1, 2, 0, 120)]
    [InlineData(1, 2, 3, 190)]
    public void BarsAreSizedByHeadCount(int pla1, int pla11, int pla111, float bar)
    {
        Game game = new Game(1);
        // The row's values go into the player's three keys with the enemy on slot 4, and watch is
        // loaded directly, so 1, 2 and 3 filled places give 70, 120 and 190.
        foreach (var (k, v) in new[] { ("pla1", pla1), ("pla11", pla11), ("pla111", pla111), ("pla2", 4) }) PlayerPrefs.SetInt(k, v);
        UnityEngine.SceneManagement.SceneManager.LoadScene("watch");
        game.Wait(2.1f);
        Assert.Equal(bar, Play.Find<HealthPla>().mauMax);
        Assert.Equal(bar, HealthEne.Mau);
    }

    [Fact]
    public void AnEnemySkillOverlappingAFighterHurtsItOnEnterAndOnStay()
    {
        Game game = Play.Fight(1);
        game.Wait(3);
        GameObject me = GameObject.FindGameObjectWithTag("pla");
        MonoBehaviour enemy = GameObject.FindGameObjectWithTag("ene").GetComponents<MonoBehaviour>().First(m => m.GetType().GetField("skil1") != null);
        GameObject skill = (GameObject)enemy.GetType().GetField("skil1").GetValue(enemy);
        // A copy of the enemy's skil1 prefab placed on the player must set hurt2 within 0.04 s and
        // bring HealthPla.Mau below 70 within another 0.5 s of contact.
        Object.Instantiate(skill, me.transform.position, Quaternion.identity);
        game.Wait(0.04f);
        MonoBehaviour fighter = me.GetComponents<MonoBehaviour>().First(m => m.GetType().GetField("hurt2") != null);
        Assert.True((bool)fighter.GetType().GetField("hurt2").GetValue(fighter));
        game.Wait(0.5f);
        Assert.True(HealthPla.Mau < 70);
    }
}
