// Stand-in for UnityEngine.Texture and RenderTexture: image holders; no pixels are kept or drawn.
namespace UnityEngine
{
    public class Texture : Object
    {
    }

    public class RenderTexture : Texture
    {
        private readonly int m_Width;
        private readonly int m_Height;
        private readonly int m_Depth;
        private int m_AntiAliasing = 1;
        private bool m_Created;

        public RenderTexture(int width, int height, int depth)
        {
            m_Width = width;
            m_Height = height;
            m_Depth = depth;
        }

        public int antiAliasing
        {
            get => m_AntiAliasing;
            set => m_AntiAliasing = value;
        }

        public bool Create()
        {
            m_Created = true;
            return true;
        }

        public void Release()
        {
            m_Created = false;
        }
    }
}
