// Stand-in for UnityEngine.AudioClip: a sound asset with a name and a length; holds no samples.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        [SerializeField]
        private float lengthValue;

        private AudioClip()
        {
        }

        // Seconds.
        public float length => lengthValue;

        // How the host makes a clip: the length is lengthSamples / frequency seconds.
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            var clip = new AudioClip();
            clip.name = name;
            clip.lengthValue = frequency > 0 ? (float)lengthSamples / frequency : 0f;
            return clip;
        }
    }
}
