// Stand-in for UnityEngine.Renderer, MeshRenderer and SkinnedMeshRenderer: hold their settings and material; draw nothing.
using UnityEngine.Rendering;

namespace UnityEngine
{
    public class Renderer : Component
    {
        [SerializeField]
        private bool m_Enabled = true;

        [SerializeField]
        private bool m_ReceiveShadows = true;

        [SerializeField]
        private ShadowCastingMode m_ShadowCastingMode = ShadowCastingMode.On;

        [SerializeField]
        private Material m_SharedMaterial;

        public bool enabled
        {
            get => m_Enabled;
            set => m_Enabled = value;
        }

        public bool receiveShadows
        {
            get => m_ReceiveShadows;
            set => m_ReceiveShadows = value;
        }

        public ShadowCastingMode shadowCastingMode
        {
            get => m_ShadowCastingMode;
            set => m_ShadowCastingMode = value;
        }

        public Material sharedMaterial
        {
            get => m_SharedMaterial;
            set => m_SharedMaterial = value;
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
        [SerializeField]
        private bool m_UpdateWhenOffscreen;

        public bool updateWhenOffscreen
        {
            get => m_UpdateWhenOffscreen;
            set => m_UpdateWhenOffscreen = value;
        }

        private readonly System.Collections.Generic.Dictionary<int, float> blendShapeWeights = new System.Collections.Generic.Dictionary<int, float>();

        public void SetBlendShapeWeight(int index, float value)
        {
            blendShapeWeights[index] = value;
        }
    }
}
