// Stand-in for UnityEngine.Audio.AudioMixer and AudioMixerGroup: a mixer takes the parameter values set on it; mixes nothing.
namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        public bool SetFloat(string name, float value)
        {
            return true;
        }
    }

    public class AudioMixerGroup : Object
    {
    }
}
