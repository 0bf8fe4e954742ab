// Stand-in for UnityEngine.UI.RawImage: holds a texture; draws nothing.
namespace UnityEngine.UI
{
    public class RawImage : Graphic
    {
        [SerializeField]
        private Texture textureValue;

        public Texture texture
        {
            get => textureValue;
            set => textureValue = value;
        }
    }
}
