// Stand-in for UnityEngine.AudioSource: holds its clip and settings; sounds nothing.
using UnityEngine.Audio;

namespace UnityEngine
{
    public sealed class AudioSource : Behaviour
    {
        [SerializeField]
        private AudioClip clipValue;

        [SerializeField]
        private bool loopValue;

        [SerializeField]
        private float volumeValue = 1f;

        [SerializeField]
        private float spatialBlendValue;

        [SerializeField]
        private AudioMixerGroup outputValue;

        public AudioClip clip
        {
            get => clipValue;
            set => clipValue = value;
        }

        public bool loop
        {
            get => loopValue;
            set => loopValue = value;
        }

        public float volume
        {
            get => volumeValue;
            set => volumeValue = value;
        }

        public float spatialBlend
        {
            get => spatialBlendValue;
            set => spatialBlendValue = value;
        }

        public AudioMixerGroup outputAudioMixerGroup
        {
            get => outputValue;
            set => outputValue = value;
        }

        /// <summary>
        /// Play, PlayDelayed, PlayOneShot and Stop all have empty bodies here, so no sound starts
        /// or stops, unlike Unity's AudioSource.
        /// </summary>
        public void Play()
        {
        }

        public void PlayDelayed(float delay)
        {
        }

        public void PlayOneShot(AudioClip clip)
        {
        }

        public void Stop()
        {
        }
    }
}
