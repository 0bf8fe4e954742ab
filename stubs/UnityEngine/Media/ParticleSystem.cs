// Stand-in for UnityEngine.ParticleSystem: holds the main module's settings; emits and draws nothing.
namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        [SerializeField]
        private MinMaxGradient m_StartColor = new MinMaxGradient(Color.white);

        [SerializeField]
        private bool m_UseUnscaledTime;

        public MainModule main => new MainModule(this);

        // Like the engine's modules: a struct that writes through to its particle system.
        public struct MainModule
        {
            private readonly ParticleSystem m_ParticleSystem;

            internal MainModule(ParticleSystem particleSystem)
            {
                m_ParticleSystem = particleSystem;
            }

            public MinMaxGradient startColor
            {
                get => m_ParticleSystem.m_StartColor;
                set => m_ParticleSystem.m_StartColor = value;
            }

            public bool useUnscaledTime
            {
                get => m_ParticleSystem.m_UseUnscaledTime;
                set => m_ParticleSystem.m_UseUnscaledTime = value;
            }
        }

        [System.Serializable]
        public struct MinMaxGradient
        {
            [SerializeField]
            private Color m_Color;

            public MinMaxGradient(Color color)
            {
                m_Color = color;
            }

            public static implicit operator MinMaxGradient(Color color) => new MinMaxGradient(color);
        }
    }
}
