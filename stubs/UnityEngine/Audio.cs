// Stands in for the Unity engine's sound and sprites: a source keeps its volume and whether it was
// played, a mixer keeps its values by name. Nothing is heard or drawn.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public bool isPlaying;

        public void Play() => isPlaying = true;
    }

    public class Sprite : Object { }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            floats[name] = value;
            return true;
        }

        public override string ToString() => name + " " + string.Join(", ", floats.Select(f => f.Key + " " + f.Value));
    }
}
