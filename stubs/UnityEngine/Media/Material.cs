// Stand-in for UnityEngine.Material: holds a colour; shades nothing.
namespace UnityEngine
{
    public class Material : Object
    {
        [SerializeField]
        private Color m_Color = Color.white;

        // A copy of the source material, as the engine makes one.
        public Material(Material source)
        {
            m_Color = source.m_Color;
            name = source.name;
        }

        public Color color
        {
            get => m_Color;
            set => m_Color = value;
        }
    }
}
