// Stand-in for UnityEngine.Animator, AnimatorUpdateMode and RuntimeAnimatorController: holds its controller and update mode; animates nothing.
namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
    }

    public enum AnimatorUpdateMode
    {
        UnscaledTime
    }

    public class Animator : Behaviour
    {
        [SerializeField]
        private RuntimeAnimatorController controllerValue;

        [SerializeField]
        private AnimatorUpdateMode updateModeValue;

        public RuntimeAnimatorController runtimeAnimatorController
        {
            get => controllerValue;
        }

        public AnimatorUpdateMode updateMode
        {
            get => updateModeValue;
            set => updateModeValue = value;
        }

        /// <summary>
        /// Empty body: the named state is ignored, unlike Unity, where Play switches the Animator
        /// to it.
        /// </summary>
        public void Play(string stateName)
        {
        }
    }
}
