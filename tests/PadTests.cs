using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PadTests
{
    /// <summary>A Fightt fight with the given slot as the player, as Ran1dom would have picked it; play starts.</summary>
    static Game FightAs(int slot, int enemy = 1)
    {
        Game game = new Game(7);
        PlayerPrefs.SetInt("pla1", slot);
        PlayerPrefs.SetInt("pla2", enemy);
        SceneManager.LoadScene("Fightt");
        game.Wait(2.8f);
        return game;
    }

    static MonoBehaviour Fighter(string tag = "pla") =>
        GameObject.FindGameObjectWithTag(tag).GetComponents<MonoBehaviour>().First(m => m.GetType().GetField("sk1") != null);

    static object Get(MonoBehaviour m, string field) => m.GetType().GetField(field).GetValue(m);

    [Theory]
    [InlineData(21, "Control20", "Gohann")]
    [InlineData(22, "Control14", "Blazee")]
    [InlineData(24, "Control1", "KidBu")]
    public void TheFormerlyMissingPadsDriveTheirFighters(int slot, string pad, string fighter)
    {
        Game game = FightAs(slot);
        Assert.NotNull(GameObject.Find(pad + "(Clone)"));
        MonoBehaviour f = Fighter();
        Assert.Equal(fighter, f.GetType().Name);
        float x = f.transform.position.x;
        Assert.True(game.Tap("cRight"));
        game.Wait(0.3f);
        Assert.True(f.transform.position.x > x + 1);
        game.Tap("cThoi");
        float y = f.transform.position.y;
        game.Tap("dJumpp");
        game.Wait(0.2f);
        Assert.True(f.transform.position.y > y + 1);
        game.Wait(2.5f);
        Assert.True(game.Tap("hSkill1"));
        Assert.True((bool)Get(f, "sk1"));
        game.Wait(0.6f);
        Assert.Contains(Engine.Live(), g => g.name == "skil1(Clone)" && g.layer == Prefabs.PlaHit);
    }
}
