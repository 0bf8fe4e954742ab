// Stand-in for UnityEngine.Material: holds a colour; shades nothing.
namespace UnityEngine
{
    public class Material : Object
    {
        [SerializeField]
        private Color colorValue = Color.white;

        // A copy of the source material, as the engine makes one.
        public Material(Material source)
        {
            colorValue = source.colorValue;
            name = source.name;
        }

        public Color color
        {
            get => colorValue;
            set => colorValue = value;
        }
    }
}
