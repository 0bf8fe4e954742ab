// Stand-in for UnityEngine.CanvasGroup: holds the alpha of a group of UI elements; draws nothing.
namespace UnityEngine
{
    public sealed class CanvasGroup : Behaviour
    {
        [SerializeField]
        private float alphaValue = 1f;

        public float alpha
        {
            get => alphaValue;
            set => alphaValue = value;
        }
    }
}
