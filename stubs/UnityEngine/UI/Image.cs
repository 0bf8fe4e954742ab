// Stand-in for UnityEngine.UI.Image: holds a sprite and a fill amount (kept in 0..1); draws nothing.
namespace UnityEngine.UI
{
    public class Image : Graphic
    {
        [SerializeField]
        private Sprite spriteValue;

        [SerializeField]
        private float fillAmountValue = 1f;

        public Sprite sprite
        {
            get => spriteValue;
            set => spriteValue = value;
        }

        public float fillAmount
        {
            get => fillAmountValue;
            set => fillAmountValue = value < 0f ? 0f : (value > 1f ? 1f : value);
        }
    }
}
