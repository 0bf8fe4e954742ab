// Stand-in for UnityEngine.Camera: holds its settings; renders nothing.
namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        [SerializeField]
        private int m_CullingMask = -1;

        [SerializeField]
        private RenderTexture m_TargetTexture;

        public int cullingMask
        {
            get => m_CullingMask;
            set => m_CullingMask = value;
        }

        public float fieldOfView { get; set; } = 60f;

        public RenderTexture targetTexture
        {
            get => m_TargetTexture;
            set => m_TargetTexture = value;
        }

        // The first enabled camera on an active GameObject tagged "MainCamera", else null.
        public static Camera main
        {
            get
            {
                foreach (Camera camera in FindObjectsOfType<Camera>())
                {
                    if (camera.enabled && camera.gameObject.activeInHierarchy && camera.gameObject.tag == "MainCamera")
                    {
                        return camera;
                    }
                }
                return null;
            }
        }
    }
}
