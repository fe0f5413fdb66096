// The scenes, built as Unity would load them from the project's scene files, from the game's own scripts.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Builds one named scene's objects per Build call. Fighter, boss and minion prefabs are made
    /// on first use and kept in this instance, and panels gathers the names made through Panel.
    /// </summary>
    public class Scenes
    {
        /// <summary>Slot i (1-based) of the pickers: player fighter, its pad, ally AI, enemy AI.</summary>
        public static readonly string[,] Slots =
        {
            { "FuTrunk", "Control26", "FuTrunkP", "FuTrunkE" }, { "Cool", "Control11", "CoolPla", "CoolEne" },
            { "Picol", "Control22", "PicolP", "PicolE" }, { "Zamas", "Control25", "ZamasP", "ZamasE" },
            { "Vegitoo", "Control27", "VegitoP", "VegitoE" }, { "SuBu", "Control23", "SuBuP", "SuBuE" },
            { "Fros", "Control17", "FrosP", "FrosE" }, { "Freez", "Control16", "FreeP", "FreeE" },
            { "GokuS4", "Control18", "GokuS4P", "GokuS4E" }, { "Cel", "Control15", "CelP", "CelE" },
            { "EnDe", "Control8", "EndeP", "EnDeE" }, { "Javve", "Control7", "JavePl", "JaveEn" },
            { "Gokuu", "Control29", "GokuP", "GokuE" }, { "JackB", "Control2", "JackBPla", "JackBE" },
            { "VegetS4", "Control19", "VegetS4P", "VegetS4E" }, { "Vegetaa", "Control28", "VegetaP", "VegetaE" },
            { "KidBu", "Control24", "KidBuP", "KidBuE" }, { "Guyy", "Control9", "GuyyP", "GuyyE" },
            { "Janem", "Control12", "JanemP", "JanemE" }, { "Blackk", "Control13", "BlakPl", "BlakE" },
            { "Gohann", "Control20", "GohanP", "GohanE" }, { "Blazee", "Control14", "RouggP", "BlazzE" },
            { "Jakke", "Control10", "JakkPla", "KidBuE" }, { "KidBu", "Control1", "KidBuP", "GokuE" },
        };
        /// <summary>
        /// Number of rows in Slots (24); it is used as the pickers' Max and as each fighters
        /// array's length, so picker index i means row i.
        /// </summary>
        public static int SlotCount => Slots.GetLength(0);

        /// <summary>Names of the objects that are panels worth showing when active.</summary>
        public readonly HashSet<string> panels = new HashSet<string> { "dem", "win", "lose", "Du", "danh", "adTo" };
        /// <summary>The network pairs: host fighter and pad, join fighter and pad.</summary>
        public static readonly Dictionary<string, string[]> Pairs = new Dictionary<string, string[]>
        {
            ["JackB"] = new[] { "JackBHost", "DK2", "JackBJoin", "DK2_2" }, ["Roug"] = new[] { "RougHost", "DK6", "RougJoin", "DK6_6" },
            ["Jave"] = new[] { "JaveHost", "DK7", "JaveJoin", "DK7_7" }, ["Ender"] = new[] { "EnderHos", "DK8", "EnderJo", "DK8_8" },
            ["Guy"] = new[] { "GuyHo", "DK9", "GuyJo", "DK9_9" }, ["Bkid"] = new[] { "BkidMulti", "DK1", "BkidMultiE", "DK1_1" },
        };
        /// <summary>
        /// Ladder stages: Ladder makes one button from Adv1 to Adv43 for each stage, and Boss fills
        /// a list of this length by cycling through the distinct enemy AIs.
        /// </summary>
        public const int Bosses = 43;
        /// <summary>Frames until the other side of the duel comes in, and what it brings.</summary>
        public int arriveIn;
        public Action arrive;
        readonly string hostPair, joinPair, side;
        /// <summary>
        /// Per-slot prefabs from Fighters, null until the first Fight or Boss build and reused
        /// after it.
        /// </summary>
        GameObject[][] fighters;
        GameObject[] bosses, minions;

        public Scenes(string hostPair, string joinPair, string side)
        {
            this.hostPair = hostPair; this.joinPair = joinPair; this.side = side;
        }

        public void Build(string name)
        {
            // Cleared first so a pending duel arrival never carries into another scene; only Multi
            // sets it again.
            arrive = null;
            switch (name)
            {
                case "Menu": Menu(); break;
                case "Select": Select(); break;
                case "Fightt": Fight(true); break;
                case "watch": Fight(false); break;
                case "Ladder": Ladder(); break;
                case "Boss": Boss(); break;
                case "Multi": Multi(); break;
                // An unknown name prints a note and builds nothing, which leaves arrive null.
                default: Console.WriteLine($"(scene {name} is not built by this host yet)"); break;
            }
        }

        static T Add<T>(string name) where T : Component => new GameObject(name).AddComponent<T>();

        /// <summary>The on-screen buttons a panel offers for its script's methods.</summary>
        static T Offer<T>(T script, params string[] methods) where T : MonoBehaviour
        {
            Button b = script.gameObject.AddComponent<Button>();
            b.target = script;
            b.methods = methods;
            return script;
        }

        void Menu()
        {
            MainMenu menu = Offer(Add<MainMenu>("MainMenu"), "Fightt", "Surva", "Tett", "Quitt", "Dele");
            menu.ten1 = "Select"; menu.ten2 = "Ladder"; menu.ten3 = "Multi";
            Add<OUT>("OUT");
            Add<QCfull>("QCfull");
            Offer(Add<admmobb>("admmobb"), "an");
            Offer(Add<thoatTroLai>("thoatTroLai"), "Thoat");
        }

        void Select()
        {
            Ran1dom r = Offer(Add<Ran1dom>("Ran1dom"), "Random1v1v", "Random3v3v");
            r.Max = SlotCount;
            // Six image holders, ima0 to ima5, plus one named sprite per slot row, so spi[i]
            // pictures the player fighter of Slots row i.
            r.ima = Enumerable.Range(0, 6).Select(i => Add<Image>("ima" + i)).ToArray();
            r.spi = Enumerable.Range(0, SlotCount).Select(i => new Sprite(Slots[i, 0])).ToArray();
            r.Du = new GameObject("Du");
            r.Du.SetActive(false);
            r.danh = new GameObject("danh");
            // The fight panel gets its own MainMenu whose ten1 and ten3 name Fightt and watch,
            // which Build maps to Fight(true) and Fight(false).
            MainMenu go = Offer(r.danh.AddComponent<MainMenu>(), "Fightt", "Tett");
            go.ten1 = "Fightt"; go.ten3 = "watch";
            r.danh.SetActive(false);
            Add<deleteAD>("adTo");
        }

        /// <summary>Prefabs of every slot: [0] player, [1] pad, [2] ally AI, [3] enemy AI.</summary>
        GameObject[][] Fighters()
        {
            // Built only once, so later Fight and Boss builds get the same arrays.
            if (fighters != null) return fighters;
            fighters = new GameObject[4][];
            for (int k = 0; k < 4; k++) fighters[k] = new GameObject[SlotCount];
            for (int i = 0; i < SlotCount; i++)
            {
                fighters[0][i] = Prefabs.Fighter(Slots[i, 0], true);
                fighters[1][i] = Prefabs.Pad(Slots[i, 1], typeof(HuyControl));
                fighters[2][i] = Prefabs.Fighter(Slots[i, 2], true);
                fighters[3][i] = Prefabs.Fighter(Slots[i, 3], false);
            }
            return fighters;
        }

        static void Arena()
        {
            Solid("ground", "ground", 0, -5, 60, 10);
            Solid("wallL", "wall", -17, 10, 10, 40);
            Solid("wallR", "wall", 17, 10, 10, 40);
            // Every pair of layers from PlaLayer to EneHit, same-layer pairs included, goes to
            // Engine.Apart. Of the ten pairs (9,9) to (12,12), only (9,12) and (10,11) are left
            // out: each side's fighter layer with the other side's hit layer.
            for (int a = Prefabs.PlaLayer; a <= Prefabs.EneHit; a++)
                for (int b = a; b <= Prefabs.EneHit; b++)
                    if (!(a == Prefabs.EneLayer && b == Prefabs.PlaHit) && !(a == Prefabs.PlaLayer && b == Prefabs.EneHit))
                        Engine.Apart(a, b);
            // Ground is also passed with both hit layers, but not with the fighter layers.
            Engine.Apart(Prefabs.Ground, Prefabs.PlaHit);
            Engine.Apart(Prefabs.Ground, Prefabs.EneHit);
        }

        static void Solid(string name, string tag, float x, float y, float w, float h)
        {
            // No Rigidbody2D is added, so these boxes are static colliders.
            GameObject g = new GameObject(name) { tag = tag, layer = Prefabs.Ground };
            g.transform.position = new Vector3(x, y, 0);
            g.AddComponent<BoxCollider2D>().size = new Vector2(w, h);
        }

        /// <summary>
        /// A root-level marker whose world position is handed to the spawning scripts.
        /// </summary>
        static Transform Point(string name, float x, float y)
        {
            GameObject g = new GameObject(name);
            g.transform.position = new Vector3(x, y, 0);
            return g.transform;
        }

        GameObject Panel(string name, bool active = false)
        {
            // Starts inactive unless asked otherwise, and its name joins panels; the set ignores a
            // repeated name.
            GameObject g = new GameObject(name);
            g.SetActive(active);
            panels.Add(name);
            return g;
        }

        void Bars()
        {
            // Both bars start at 100; Boss does not call this and sets 40 for the enemy instead.
            Add<HealthPla>("HealthPla").mauMax = 100;
            Add<HealthEne>("HealthEne").mauMax = 100;
        }

        void Pause(string back)
        {
            // tenn gets the scene name passed in. PauMeenu is a root object with four buttons
            // targeting this PauMe, and it starts hidden.
            PauMe p = Offer(Add<PauMe>("PauMe"), "Dung");
            p.tenn = back;
            p.PauMeenu = Prefabs.Buttons(null, "PauMeenu", p, "Tipp", "VeMain", "Audioo", "Likke");
            p.PauMeenu.SetActive(false);
        }

        void Ladder()
        {
            bangIm b = Offer(Add<bangIm>("bangIm"), "Vee");
            b.ten = "Boss"; b.Tro = "Menu";
            Ran1dom r = Offer(Add<Ran1dom>("Ran1dom"), "RanPla1");
            r.Max = SlotCount;
            r.ima = new[] { Add<Image>("ima0") };
            r.spi = Enumerable.Range(0, SlotCount).Select(i => new Sprite(Slots[i, 0])).ToArray();
            r.Du = Panel("Du");
            r.danh = Panel("danh");
            TienLennn t = Add<TienLennn>("TienLennn");
            // Buttons Adv1 to Adv43 sit under danh, each calling bangIm's method of the same name,
            // followed by the AllBeaten child. That makes 44 entries: but[i] is stage i+1 for i
            // below 43, and but[43] is AllBeaten.
            t.but = Enumerable.Range(1, Bosses).Select(i => Prefabs.Buttons(r.danh, "Adv" + i, b, "Adv" + i)).Append(Prefabs.Child(r.danh, "AllBeaten", 0, 0)).ToArray();
            foreach (GameObject g in t.but) g.SetActive(false);
            // AllBeaten is made by Child rather than Panel, so its name is added by hand.
            panels.Add("AllBeaten");
        }

        void Boss()
        {
            GameObject[][] f = Fighters();
            // Distinct enemy AI names from column 3. KidBuE and GokuE each appear twice, so the 24
            // rows give 22 names.
            string[] ais = Enumerable.Range(0, SlotCount).Select(i => Slots[i, 3]).Distinct().ToArray();
            // Made on the first Boss build only; ?? keeps the earlier arrays on rebuilds.
            bosses = bosses ?? ais.Select(a => Prefabs.Fighter(a, false)).ToArray();
            minions = minions ?? new[] { Prefabs.Fighter("Enemy", false) };
            Arena();
            SelecImp s = Add<SelecImp>("SelecImp");
            s.pla = f[0]; s.contr = f[1];
            // Stage i takes bosses[i % 22]. Stages 1 and 23 both get FuTrunkE's prefab, and stage
            // 43 gets index 42 % 22 = 20, which is GohanE's.
            s.ene = Enumerable.Range(0, Bosses).Select(i => bosses[i % bosses.Length]).ToArray();
            s.cekk = Point("cekk", -6, 1.2f); s.check = Point("check", 6, 1.2f);
            CreateEne c = Add<CreateEne>("CreateEne");
            c.max = minions.Length; c.Enemyy = minions;
            c.cekk = new[] { Point("cekk1", -10, 3), Point("cekk2", 10, 3) };
            chonBoss p = Add<chonBoss>("chonBoss");
            // One sprite per stage, named from "boss", the stage number and the boss prefab's
            // name, so index i matches s.ene[i].
            p.anh = Enumerable.Range(0, Bosses).Select(i => new Sprite($"boss{i + 1} {s.ene[i].name}")).ToArray();
            p.im = Add<Image>("im");
            Add<HealthPla>("HealthPla").mauMax = 100;
            // Boss fights give the enemy bar 40 instead of the 100 that Bars uses.
            Add<HealthEne>("HealthEne").mauMax = 40;
            Pause("Ladder");
            ResulImpos r = Add<ResulImpos>("ResulImpos");
            r.win = Panel("win"); r.lose = Panel("lose");
            // Looks up the PauMe that Pause just made, so Pause must run first; if no live object
            // has one, First throws InvalidOperationException.
            r.thoat = Prefabs.Buttons(null, "thoat", Engine.Live().Select(g => g.GetComponent<PauMe>()).First(m => m != null), "VeMain");
            r.thoat.SetActive(false);
        }

        /// <summary>The duel: bars, both sides' fighters and pads; this machine's side is mine, the other side comes in after a moment.</summary>
        void Multi()
        {
            Arena();
            Add<MultiManger>("MultiManger");
            new GameObject("Mau") { tag = "Mau" };
            new GameObject("Mau1") { tag = "Mau1" };
            Add<HelPla>("HelPla").mauMax = 100;
            Add<HelEne>("HelEne").mauMax = 100;
            // A pair name missing from Pairs throws KeyNotFoundException here.
            string[] host = Pairs[hostPair], join = Pairs[joinPair];
            // The host side uses a pair's first fighter and pad, on the player side at x -6. The
            // join side uses the third and fourth, on the enemy side at x 6.
            Action hostIn = () => Duelist(host[0], host[1], true, side == "host", -6);
            Action joinIn = () => Duelist(join[2], join[3], false, side == "join", 6);
            (side == "host" ? hostIn : joinIn)();
            arrive = side == "host" ? joinIn : hostIn;
            arriveIn = 25;
        }

        static void Duelist(string fighter, string pad, bool hostSide, bool mine, float x)
        {
            // A new fighter prefab with a NetworkView is built on every call, and a copy of it is
            // placed at (x, 2).
            GameObject f = UnityEngine.Object.Instantiate(Prefabs.Fighter(fighter, hostSide, true), new Vector3(x, 2, 0), Quaternion.identity);
            f.GetComponent<NetworkView>().isMine = mine;
            GameObject p = Prefabs.Pad(pad, typeof(HuyDk), typeof(NetworkView));
            p.GetComponent<NetworkView>().isMine = mine;
            UnityEngine.Object.Instantiate(p, Vector3.zero, Quaternion.identity);
        }

        void Fight(bool withPad)
        {
            GameObject[][] f = Fighters();
            Arena();
            // With a pad, the player fighter, its pad and an ally face the enemy AI. Without one,
            // the watch scene gets only the ally and enemy AI prefabs.
            if (withPad)
            {
                SelectPla2v2 s = Add<SelectPla2v2>("SelectPla2v2");
                s.pla = f[0]; s.contr = f[1]; s.pla2 = f[2]; s.ene = f[3];
                s.plaa = Point("plaa", -6, 1.2f); s.enee = Point("enee", 6, 1.2f);
            }
            else
            {
                SelectWatch s = Add<SelectWatch>("SelectWatch");
                s.pla2 = f[2]; s.ene = f[3];
                s.plaa = Point("plaa", -6, 1.2f); s.enee = Point("enee", 6, 1.2f);
            }
            Bars();
            GameMana m = Add<GameMana>("GameMana");
            m.dem = Panel("dem");
            ResultMenuFight r = Add<ResultMenuFight>("ResultMenuFight");
            r.ten = withPad ? "Fightt" : "watch";
            r.win = Panel("win"); r.lose = Panel("lose");
            r.lai = Prefabs.Buttons(null, "lai", r, "Laii");
            r.lai.SetActive(false);
            Pause("Menu");
            thoatTroLai t = Add<thoatTroLai>("thoatTroLai");
            r.thoat = Prefabs.Buttons(null, "thoat", t, "Thoat");
            // A second Button on thoat targets the PauMe that Pause made. Components keep their
            // add order, so GetComponents<Button>()[1] is this new one and gets VeMain, while the
            // first keeps Thoat.
            r.thoat.AddComponent<Button>().target = Engine.Live().Select(g => g.GetComponent<PauMe>()).First(p => p != null);
            r.thoat.GetComponents<Button>()[1].methods = new[] { "VeMain" };
            r.thoat.SetActive(false);
        }
    }
}
