// Stand-in for UnityEngine.UI.Selectable: the base of the interactive UI controls.
namespace UnityEngine.UI
{
    public class Selectable : MonoBehaviour
    {
        [SerializeField]
        private bool interactableValue = true;

        public bool interactable
        {
            get => interactableValue;
            set => interactableValue = value;
        }
    }
}
