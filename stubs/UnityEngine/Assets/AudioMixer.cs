// Stand-in for UnityEngine.Audio: AudioMixer (exposed parameters kept by name; no sound is mixed).
using System.Collections.Generic;

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> m_values = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            if (string.IsNullOrEmpty(name)) return false;
            m_values[name] = value;
            return true;
        }
    }
}
