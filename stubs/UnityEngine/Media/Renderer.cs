// Stand-in for UnityEngine.Renderer, MeshRenderer and SkinnedMeshRenderer: hold their settings and material; draw nothing.
using UnityEngine.Rendering;

namespace UnityEngine
{
    public class Renderer : Component
    {
        [SerializeField]
        private bool enabledValue = true;

        [SerializeField]
        private bool receiveShadowsValue = true;

        [SerializeField]
        private ShadowCastingMode shadowCastingModeValue;

        [SerializeField]
        private Material sharedMaterialValue;

        public bool enabled
        {
            get => enabledValue;
            set => enabledValue = value;
        }

        public bool receiveShadows
        {
            get => receiveShadowsValue;
            set => receiveShadowsValue = value;
        }

        public ShadowCastingMode shadowCastingMode
        {
            get => shadowCastingModeValue;
            set => shadowCastingModeValue = value;
        }

        public Material sharedMaterial
        {
            get => sharedMaterialValue;
            set => sharedMaterialValue = value;
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
        [SerializeField]
        private bool updateWhenOffscreenValue;

        public bool updateWhenOffscreen
        {
            get => updateWhenOffscreenValue;
            set => updateWhenOffscreenValue = value;
        }

        /// <summary>
        /// Empty body: the weight is dropped, unlike Unity, which stores it and deforms the skinned
        /// mesh by it.
        /// </summary>
        public void SetBlendShapeWeight(int index, float value)
        {
        }
    }
}
