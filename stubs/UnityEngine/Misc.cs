// Stand-in for Unity: animation parameters, sound, pictures, UI image and legacy networking.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        [NonSerialized] readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && v is bool b && b;
        public float GetFloat(string name) => parameters.TryGetValue(name, out object v) && v is float f ? f : 0;
    }

    public class AudioSource : Behaviour
    {
        public bool played;
        public void Play() => played = true;
    }

    public class Sprite : Object
    {
        /// <summary>A blank picture with a name (art is not part of this stand-in).</summary>
        public Sprite(string name) { this.name = name; }
    }

    public enum RPCMode { All, AllBuffered }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class RPC : Attribute { }

    /// <summary>Legacy networking, one process for every peer: an RPC runs at once on this object's behaviours.</summary>
    public class NetworkView : Behaviour
    {
        public bool isMine = true;
        public void RPC(string name, RPCMode mode, params object[] args)
        {
            foreach (MonoBehaviour b in gameObject.GetComponents<MonoBehaviour>())
                if (Engine.Method(b.GetType(), name) != null) Engine.Send(b, name, args);
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    /// <summary>An on-screen button: pressing it calls the named public methods of its target, as Unity's onClick list does.</summary>
    public class Button : Behaviour
    {
        public MonoBehaviour target;
        public string[] methods;
    }
}

namespace UnityEngine.SocialPlatforms
{
    /// <summary>Only so that the scripts' "using UnityEngine.SocialPlatforms" resolves; nothing calls it.</summary>
    public interface ISocialPlatform { }
}
