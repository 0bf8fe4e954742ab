// Stand-in for UnityEngine.AudioSource: holds its clip, settings and playing state; sounds nothing.
using UnityEngine.Audio;

namespace UnityEngine
{
    public sealed class AudioSource : Behaviour
    {
        [SerializeField]
        private AudioClip m_Clip;

        [SerializeField]
        private bool m_Loop;

        [SerializeField]
        private float m_Volume = 1f;

        [SerializeField]
        private float m_SpatialBlend;

        [SerializeField]
        private AudioMixerGroup m_OutputAudioMixerGroup;

        private bool m_IsPlaying;

        public AudioClip clip
        {
            get => m_Clip;
            set => m_Clip = value;
        }

        public bool loop
        {
            get => m_Loop;
            set => m_Loop = value;
        }

        public float volume
        {
            get => m_Volume;
            set => m_Volume = value;
        }

        public float spatialBlend
        {
            get => m_SpatialBlend;
            set => m_SpatialBlend = value;
        }

        public AudioMixerGroup outputAudioMixerGroup
        {
            get => m_OutputAudioMixerGroup;
            set => m_OutputAudioMixerGroup = value;
        }

        // True from Play, PlayDelayed or PlayOneShot until Stop; nothing ends on its own here.
        public bool isPlaying => m_IsPlaying;

        public void Play()
        {
            m_IsPlaying = true;
        }

        public void PlayDelayed(float delay)
        {
            m_IsPlaying = true;
        }

        public void PlayOneShot(AudioClip clip)
        {
            m_IsPlaying = true;
        }

        public void Stop()
        {
            m_IsPlaying = false;
        }
    }
}
