// Stand-in for UnityEngine.ParticleSystem: holds the main module's settings; emits and draws nothing.
namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        [SerializeField]
        private MinMaxGradient startColorValue = new MinMaxGradient(Color.white);

        [SerializeField]
        private bool useUnscaledTimeValue;

        public MainModule main => new MainModule(this);

        // Like the engine's modules: a struct that writes through to its particle system.
        public struct MainModule
        {
            private readonly ParticleSystem system;

            internal MainModule(ParticleSystem particleSystem)
            {
                system = particleSystem;
            }

            public MinMaxGradient startColor
            {
                get => system.startColorValue;
                set => system.startColorValue = value;
            }

            public bool useUnscaledTime
            {
                get => system.useUnscaledTimeValue;
                set => system.useUnscaledTimeValue = value;
            }
        }

        /// <summary>
        /// Keeps one colour with no public way to read it back, unlike Unity's MinMaxGradient,
        /// which exposes color, mode and gradients.
        /// </summary>
        [System.Serializable]
        public struct MinMaxGradient
        {
            [SerializeField]
            private Color colorValue;

            internal MinMaxGradient(Color color)
            {
                colorValue = color;
            }

            public static implicit operator MinMaxGradient(Color color) => new MinMaxGradient(color);
        }
    }
}
