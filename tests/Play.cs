using System;
using System.Linq;
using Example;
using UnityEngine;

/// <summary>Drives a game from its start as a player would.</summary>
static class Play
{
    /// <summary>From the menu: pick a random line-up and start the fight (Fightt) or the watch (Tett).</summary>
    public static Game Fight(int seed, string lineUp = "Random1v1v", string start = "Fightt")
    {
        // Fightt is always tapped first to reach the pick screen; start then chooses the fight or
        // the watch.
        Game game = new Game(seed);
        game.Tap("Fightt");
        game.Tap(lineUp);
        game.Tap(start);
        return game;
    }

    /// <summary>Plays until a result panel shows, steering the pad at the enemy when asked; returns "win", "lose" or null.</summary>
    public static string UntilResult(Game game, bool steer, float limit = 400)
    {
        // Polls every 0.2 s, so the default limit of 400 allows 2000 polls.
        for (float t = 0; t < limit; t += 0.2f)
        {
            game.Wait(0.2f);
            GameObject me = GameObject.FindGameObjectWithTag("pla");
            // Non-minion enemies sort first, so the pad aims at the boss ahead of minions.
            GameObject enemy = GameObject.FindGameObjectsWithTag("ene").OrderBy(e => e.GetComponent<Enemy>() ? 1 : 0).FirstOrDefault();
            if (steer && me && enemy)
            {
                game.Tap(enemy.transform.position.x > me.transform.position.x ? "cRight" : "cLeft");
                foreach (string b in new[] { "eAttackkkk", "hSkill1", "iSkill2", "kSkill3" }) game.Tap(b);
            }
            if (GameObject.Find("win")) return "win";
            if (GameObject.Find("lose")) return "lose";
        }
        return null;
    }

    public static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();
}
