// Stand-in for UnityEngine.UI.Graphic: the base of drawable UI elements; holds a colour, draws nothing.
namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour
    {
        [SerializeField]
        private Color colorValue = Color.white;

        public virtual Color color
        {
            get => colorValue;
            set => colorValue = value;
        }

        public RectTransform rectTransform => GetComponent<RectTransform>();
    }
}
