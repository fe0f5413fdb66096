/*
 * Tests drive a Game built with seed 1 through taps, keys, typed commands and timed waits, then
 * check the scene name, PlayerPrefs, the quit flag, ads recorded in AdLedger and scene objects
 * found by name. Tests run one at a time, since they share static PlayerPrefs, AdLedger and scene
 * state.
 */
using Example;
using GoogleMobileAds.Api;
using GoogleMobileAds;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MenuTests
{
    [Theory]
    [InlineData("Fightt", "Select")]
    [InlineData("Surva", "Ladder")]
    [InlineData("Tett", "Multi")]
    public void MainMenuButtonsLoadTheirScenes(string button, string scene)
    {
        Game game = new Game(1);
        Assert.True(game.Tap(button));
        Assert.Equal(scene, game.Scene);
    }

    [Fact]
    public void AWaitWithoutANumberIsReportedAsABadCommand()
    {
        // "1,5" is not accepted as a number, so Run reports the whole line as unknown instead of
        // waiting.
        Assert.StartsWith("unknown command: wait 1,5", new Game(1).Run("wait 1,5"));
    }

    [Fact]
    public void DeleteEmptiesSavedDataAndQuitEndsTheGame()
    {
        Game game = new Game(1);
        PlayerPrefs.SetInt("tiep", 3);
        game.Tap("Dele");
        Assert.False(PlayerPrefs.HasKey("tiep"));
        game.Tap("Quitt");
        Assert.True(game.Quit);
    }

    [Fact]
    public void EscapeQuits()
    {
        Game game = new Game(1);
        game.Wait(0.1f);
        Assert.False(game.Quit);
        game.Key("Escape");
        // Quit turns true only after one more Frame, so the key is handled on a later frame.
        game.Wait(Game.Frame);
        Assert.True(game.Quit);
    }

    [Fact]
    public void InterstitialLoadsThenShowsOnExitAndBannerShowsThenHides()
    {
        Game game = new Game(1);
        // No ad exists at 0.4 s, but one interstitial does by 0.6 s, so its load falls between.
        game.Wait(0.4f);
        Assert.Empty(AdLedger.All);
        game.Wait(0.2f);
        InterstitialAd full = Assert.IsType<InterstitialAd>(Assert.Single(AdLedger.All));
        Assert.True(full.IsLoaded());
        Assert.False(full.Shown);
        game.Tap("Thoat");
        Assert.True(full.Shown);
        game.Wait(0.5f);
        BannerView banner = AdLedger.All.OfType<BannerView>().Single();
        Assert.True(banner.Shown);
        game.Tap("an");
        Assert.False(banner.Shown);
    }

    [Fact]
    public void TheAdPanelOfThePickIsTakenAwayHalfASecondIn()
    {
        Game game = new Game(1);
        game.Tap("Fightt");
        game.Wait(0.46f);
        Assert.NotNull(GameObject.Find("adTo"));
        // The panel is still there at 0.46 s and gone by 0.52 s, bracketing its half-second
        // removal.
        game.Wait(0.06f);
        Assert.Null(GameObject.Find("adTo"));
    }
}
