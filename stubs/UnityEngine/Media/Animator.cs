// Stand-in for UnityEngine.Animator, AnimatorUpdateMode and RuntimeAnimatorController: records the state played; animates nothing.
namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
    }

    public enum AnimatorUpdateMode
    {
        Normal = 0,
        AnimatePhysics = 1,
        UnscaledTime = 2
    }

    public class Animator : Behaviour
    {
        [SerializeField]
        private RuntimeAnimatorController m_Controller;

        [SerializeField]
        private AnimatorUpdateMode m_UpdateMode;

        // The state last given to Play.
        private string m_State;

        public RuntimeAnimatorController runtimeAnimatorController
        {
            get => m_Controller;
            set => m_Controller = value;
        }

        public AnimatorUpdateMode updateMode
        {
            get => m_UpdateMode;
            set => m_UpdateMode = value;
        }

        public void Play(string stateName)
        {
            m_State = stateName;
        }
    }
}
