// The prefabs the game's scenes use, made as the inspector would have them: fighters, pads and skills.
// Art and animation are missing: pictures are blank, and two small behaviours stand in for animation.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static class Prefabs
    {
        public const int Ground = 8, PlaLayer = 9, EneLayer = 10, PlaHit = 11, EneHit = 12;
        public static readonly string[] PadMoves = { "cLeft", "cRight", "cThoi", "dJumpp", "eAttackkkk", "fHoi", "gThoiHoi" };
        static readonly Dictionary<string, string> hitTags = new Dictionary<string, string>
        {
            ["skil1"] = "cau", ["skil11"] = "da", ["skil111"] = "giu", ["skil2"] = "bay",
            ["skil22"] = "kik", ["skil3"] = "len", ["vong"] = "box",
        };
        static readonly Dictionary<string, object> inspector = new Dictionary<string, object>
        {
            ["speed"] = 10f, ["jumpHigh"] = 12f, ["MaxAttTimer"] = 0.4f, ["max1"] = 2f, ["max2"] = 4f, ["max3"] = 6f,
            ["hu1"] = 1f, ["hu2"] = 1.5f, ["hu"] = 1f, ["MauMax"] = 100f, ["maumax"] = 10f, ["t3Max"] = 0.5f,
            ["ScaleX"] = 4f, ["ScaleY"] = 4f,
        };
        static readonly (string name, float x, float y)[] points = { ("ce", 0, -0.25f), ("ban", 0.2f, 0), ("cc", 0.2f, 0.05f), ("us", 0.2f, 0.15f), ("stat", 0, 0), ("attt", 0.4f, 0) };

        public static Type Script(string name) => Type.GetType(name + ", Assembly-CSharp");

        /// <summary>A fighter of the player's side (tag pla) or the enemy's (ene), driven by the named script.</summary>
        public static GameObject Fighter(string script, bool playerSide, bool network = false)
        {
            Type type = Script(script);
            if (type == null) return null;
            GameObject g = Engine.Prefab(script);
            g.tag = playerSide ? "pla" : "ene";
            g.layer = playerSide ? PlaLayer : EneLayer;
            g.transform.localScale = new Vector3(4.5f, 4.5f, 1);
            g.AddComponent<Rigidbody2D>();
            g.AddComponent<Animator>();
            g.AddComponent<AudioSource>();
            g.AddComponent<BoxCollider2D>().size = new Vector2(0.3f, 0.5f);
            if (network) g.AddComponent<NetworkView>();
            Component s = g.AddComponent(type);
            foreach (var p in points)
            {
                GameObject c = Child(g, p.name, p.x, p.y);
                if (p.name == "ce") c.AddComponent<AudioSource>();
                Set(s, p.name, c.transform);
            }
            GameObject hit = Child(g, "hit", 0.25f, 0);
            hit.tag = "danh";
            hit.layer = playerSide ? PlaHit : EneHit;
            hit.SetActive(false);
            BoxCollider2D box = hit.AddComponent<BoxCollider2D>();
            box.size = new Vector2(0.3f, 0.3f);
            box.isTrigger = true;
            g.AddComponent<PunchBox>().box = hit;
            foreach (KeyValuePair<string, object> v in inspector) Set(s, v.Key, v.Value);
            Set(s, "las", (LayerMask)(1 << Ground));
            Set(s, "mas", (LayerMask)(1 << (type == typeof(Enemy) ? Ground : playerSide ? EneLayer : PlaLayer)));
            foreach (string skill in hitTags.Keys)
                if (type.GetField(skill) != null) Set(s, skill, Skill(skill, playerSide, script));
            return g;
        }

        /// <summary>A blank skill: a trigger box with a hit tag on its side's hit layer, a body without gravity that scripts may throw, gone after a while.</summary>
        static GameObject Skill(string field, bool playerSide, string owner)
        {
            GameObject g = Engine.Prefab(field);
            g.tag = hitTags[field];
            g.layer = playerSide ? PlaHit : EneHit;
            BoxCollider2D box = g.AddComponent<BoxCollider2D>();
            box.size = new Vector2(1.5f, 1.5f);
            box.isTrigger = true;
            g.AddComponent<SkillLife>();
            g.AddComponent<Rigidbody2D>().gravityScale = 0;
            if (field == "skil3" && owner.StartsWith("SuBu"))
            {
                g.tag = "da";
                g.GetComponent<Rigidbody2D>().gravityScale = 1;
                Phong rock = g.AddComponent<Phong>();
                rock.speed = 12; rock.a = 3; rock.b = 3; rock.jumpH = 8; rock.chet = 3;
                rock.n = owner == "SuBuE" ? 1 : 0;
                g.GetComponent<SkillLife>().life = 3;
            }
            return g;
        }

        /// <summary>A pad: its script, Chan with the move buttons, b1..b3 with the skill buttons.</summary>
        public static GameObject Pad(string script, params Type[] extra)
        {
            Type type = Script(script);
            if (type == null) return null;
            GameObject g = Engine.Prefab(script);
            MonoBehaviour pad = (MonoBehaviour)g.AddComponent(type);
            foreach (Type t in extra) g.AddComponent(t);
            Set(pad, "Chan", Buttons(g, "Chan", pad, PadMoves));
            Set(pad, "b1", Buttons(g, "b1", pad, "hSkill1"));
            Set(pad, "b2", Buttons(g, "b2", pad, "iSkill2"));
            Set(pad, "b3", Buttons(g, "b3", pad, "kSkill3"));
            return g;
        }

        /// <summary>A panel (child of parent, or a root) holding a button for the target's methods.</summary>
        public static GameObject Buttons(GameObject parent, string name, MonoBehaviour target, params string[] methods)
        {
            GameObject g = parent == null ? new GameObject(name) : Child(parent, name, 0, 0);
            Button b = g.AddComponent<Button>();
            b.target = target;
            b.methods = methods;
            return g;
        }

        public static GameObject Child(GameObject parent, string name, float x, float y)
        {
            GameObject c = new GameObject(name);
            c.transform.parent = parent.transform;
            c.transform.localPosition = new Vector3(x, y, 0);
            return c;
        }

        public static void Set(object target, string field, object value)
        {
            FieldInfo f = target.GetType().GetField(field);
            if (f != null && !f.IsStatic && f.FieldType.IsInstanceOfType(value)) f.SetValue(target, value);
        }
    }

    /// <summary>Stands in for the punch animation: its hitbox is on while the Animator's "att" is true and "chet" is not (death replaces the punch clip).</summary>
    public class PunchBox : MonoBehaviour
    {
        public GameObject box;
        void Update() => box.SetActive(GetComponent<Animator>().GetBool("att") && !GetComponent<Animator>().GetBool("chet"));
    }

    /// <summary>Stands in for a skill's animation, which ends the skill object after a while.</summary>
    public class SkillLife : MonoBehaviour
    {
        public float life = 1;
        void Start() => Destroy(gameObject, life);
    }
}
