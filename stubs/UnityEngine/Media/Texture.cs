// Stand-in for UnityEngine.Texture and RenderTexture: image holders; no pixels are kept or drawn.
namespace UnityEngine
{
    public class Texture : Object
    {
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth)
        {
        }

        public int antiAliasing { get; set; } = 1;

        public bool Create()
        {
            return true;
        }

        public void Release()
        {
        }
    }
}
