// Stand-in for UnityEngine.Camera: holds its settings; renders nothing.
namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        [SerializeField]
        private int cullingMaskValue = -1;

        [SerializeField]
        private RenderTexture targetTextureValue;

        public int cullingMask
        {
            get => cullingMaskValue;
            set => cullingMaskValue = value;
        }

        public float fieldOfView { get; set; } = 60f;

        public RenderTexture targetTexture
        {
            get => targetTextureValue;
            set => targetTextureValue = value;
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
