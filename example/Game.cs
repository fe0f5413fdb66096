// The host: starts the game at its menu, plays frames, presses on-screen buttons and prints the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using GoogleMobileAds;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Drives the game from text commands: Run splits a line and dispatches to Tap, Key, Wait or
    /// Show, and every simulated moment passes through Wait, which steps Engine in fixed frames.
    /// </summary>
    public class Game
    {
        /// <summary>
        /// Seconds per simulated frame; Wait(1) runs Math.Round(1 / 0.02) = 50 steps.
        /// </summary>
        public const float Frame = 0.02f;
        public readonly Scenes scenes;
        /// <summary>
        /// Set by the BuildScene hook whenever a scene is built; Tap clears it before pressing so
        /// it can tell afterwards whether the press built a scene.
        /// </summary>
        bool loaded;

        /// <summary>
        /// Clears Engine and the ad ledger so nothing carries over from an earlier Game, and a seed
        /// makes UnityEngine.Random repeat across runs. The BuildScene hook is installed before the
        /// menu load so any build that load triggers already goes through scenes.Build.
        /// </summary>
        public Game(int? seed = null, string host = "JackB", string join = "JackB", string side = "host")
        {
            Engine.Reset();
            AdLedger.All.Clear();
            if (seed.HasValue) UnityEngine.Random.InitState(seed.Value);
            scenes = new Scenes(host, join, side);
            Engine.BuildScene = name => { scenes.Build(name); loaded = true; };
            SceneManager.LoadScene("Menu");
        }

        public string Scene => SceneManager.GetActiveScene().name;
        public bool Quit => Engine.Quit;

        /// <summary>Plays frames for the given seconds.</summary>
        public void Wait(float seconds)
        {
            // The frame count is rounded with Math.Round's to-even rule: 0.03 s gives 1.5 → 2
            // frames, 0.01 s gives 0.5 → 0 frames. Stepping stops early once Engine.Quit is set.
            for (int i = 0; i < Math.Round(seconds / Frame) && !Engine.Quit; i++)
            {
                Engine.Step(Frame);
                // scenes.arrive is a delayed action counted down in frames; it is cleared before
                // being invoked so the action can schedule a new arrive without that being wiped.
                if (scenes.arrive != null && --scenes.arriveIn <= 0) { Action a = scenes.arrive; scenes.arrive = null; a(); }
            }
        }

        /// <summary>Presses the on-screen button bound to this public method, with the rest of that object's onClick in order; false when none can be pressed.
        /// A scene that the press loads plays its first frame before the next command, as Unity draws nothing before it.</summary>
        public bool Tap(string method)
        {
            foreach (GameObject g in Engine.Live())
            {
                // Only enabled buttons with a target whose object is active in the hierarchy
                // count; the first live object holding one that lists the method is the one
                // pressed.
                Button[] on = g.GetComponents<Button>().Where(b => b.enabled && b.target && b.target.gameObject.activeInHierarchy).ToArray();
                if (!on.Any(b => b.methods.Contains(method))) continue;
                loaded = false;
                foreach (Button b in on)
                    if (b.target && (b.methods.Contains(method) || b.methods.Length == 1)) Engine.Send(b.target, b.methods.Contains(method) ? method : b.methods[0]);
                if (loaded) Wait(Frame);
                return true;
            }
            return false;
        }

        /// <summary>
        /// The name must match a KeyCode member exactly; Enum.Parse throws otherwise, which is why
        /// Run checks Enum.IsDefined first.
        /// </summary>
        public void Key(string name) => Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), name));

        /// <summary>Runs one command line; returns what it prints.</summary>
        public string Run(string line)
        {
            string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Blank lines and lines starting with # print nothing; RemoveEmptyEntries lets words
            // be separated by several spaces.
            if (w.Length == 0 || w[0].StartsWith("#")) return "";
            switch (w[0])
            {
                case "tap" when w.Length == 2: return Tap(w[1]) ? "" : $"no button for {w[1]} here\n";
                case "key" when w.Length == 2 && Enum.IsDefined(typeof(KeyCode), w[1]): Key(w[1]); Wait(Frame); return "";
                // Invariant culture makes "0.5" parse the same on any locale; an unparsable number
                // falls through to the usage message.
                case "wait" when w.Length == 2 && float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds): Wait(seconds); return "";
                case "show": return Show();
                default: return $"unknown command: {line.Trim()} (tap <Method>, key Escape, wait <seconds>, show)\n";
            }
        }

        public string Show()
        {
            StringBuilder s = new StringBuilder();
            s.Append($"scene {Scene}  time x{Time.timeScale}  volume {AudioListener.volume}\n");
            foreach (GameObject g in Engine.Live().Where(g => g.transform.parent == null))
            {
                // A fighter is the first script with a public field named ground, or a public
                // float field named Mau; Field returns null when the field is missing.
                MonoBehaviour fighter = g.GetComponents<MonoBehaviour>().FirstOrDefault(m => Field(m, "ground") != null || Field(m, "Mau") is float);
                if (g.GetComponent<Rigidbody2D>() && fighter)
                    s.Append($"  {g.name} [{g.tag}] at {(Vector2)g.transform.position} v {g.GetComponent<Rigidbody2D>().velocity}{Flags(fighter)}{Health(g, fighter)}\n");
            }
            foreach (SkillLife k in Live<SkillLife>())
                s.Append($"  skill {k.name} at {(Vector2)k.transform.position} v {k.GetComponent<Rigidbody2D>().velocity}{(k.GetComponent<Phong>()?.oper ? " target " + k.GetComponent<Phong>().oper.name : "")}\n");
            foreach (HealthPla h in Live<HealthPla>()) s.Append($"  bar HealthPla {HealthPla.Mau:0.#}/{h.mauMax} scale {h.transform.localScale.x:0.00}\n");
            foreach (HealthEne h in Live<HealthEne>()) s.Append($"  bar HealthEne {HealthEne.Mau:0.#}/{h.mauMax} scale {h.transform.localScale.x:0.00}\n");
            foreach (GameObject bar in new[] { "Mau", "Mau1" }.SelectMany(GameObject.FindGameObjectsWithTag))
                s.Append($"  bar {bar.tag} scale {bar.transform.localScale.x:0.00}\n");
            // Panels are objects with a Button, names listed in scenes.panels, or root clones
            // without a Collider2D; a repeated name prints once.
            string[] panels = Engine.Live().Where(g => g.GetComponent<Button>() || scenes.panels.Contains(g.name) || (g.transform.parent == null && g.name.EndsWith("(Clone)") && !g.GetComponent<Collider2D>())).Select(g => g.name).Distinct().ToArray();
            if (panels.Length > 0) s.Append("  shown: " + string.Join(", ", panels) + "\n");
            string[] pictures = Engine.Live().Where(g => g.GetComponent<Image>()?.sprite != null).Select(g => $"{g.name}={g.GetComponent<Image>().sprite.name}").ToArray();
            if (pictures.Length > 0) s.Append("  pictures: " + string.Join(", ", pictures) + "\n");
            s.Append("  prefs: " + string.Join(", ", Engine.Prefs.OrderBy(p => p.Key).Select(p => $"{p.Key}={p.Value}")) + "\n");
            foreach (var ad in AdLedger.All)
                s.Append($"  ad {(ad is BannerView ? "banner" : "interstitial")}: {(ad.Loaded ? "loaded" : "not loaded")}, {(ad.Shown ? "shown" : "not shown")}\n");
            if (Engine.OpenedUrl != null) s.Append($"  opened {Engine.OpenedUrl}\n");
            if (Engine.Quit) s.Append("  quit\n");
            foreach (string e in Engine.Log) s.Append($"  error: {e}\n");
            return s.ToString();
        }

        static IEnumerable<T> Live<T>() where T : Component => Engine.Live().Select(g => g.GetComponent<T>()).Where(c => c != null);

        /// <summary>
        /// Looks up a public field by name through reflection and yields null when the field is
        /// absent or holds null.
        /// </summary>
        static object Field(object o, string name) => o.GetType().GetField(name)?.GetValue(o);

        static string Flags(MonoBehaviour f)
        {
            string[] names = { "ground", "doubleJump", "att", "hoi", "SS", "sk1", "sk2", "sk3", "hurt", "die", "chet", "sightAtt", "dinh" };
            // Lists the true bool fields in the order of names, each after a space: ground and att
            // set give " ground att".
            return string.Concat(names.Where(n => Field(f, n) is bool b && b).Select(n => " " + n));
        }

        /// <summary>
        /// Prefers the script's own float mau, then Mau, and otherwise the static value for the
        /// tag, HealthPla for pla and HealthEne for anything else; mau 42.5 prints "  mau 42.5",
        /// 100 prints "  mau 100".
        /// </summary>
        static string Health(GameObject g, MonoBehaviour f)
        {
            if (Field(f, "mau") is float mau) return $"  mau {mau:0.#}";
            if (Field(f, "Mau") is float own) return $"  Mau {own:0.#}";
            return g.tag == "pla" ? $"  HealthPla {HealthPla.Mau:0.#}" : $"  HealthEne {HealthEne.Mau:0.#}";
        }
    }
}
