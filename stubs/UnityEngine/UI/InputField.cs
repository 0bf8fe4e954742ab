// Stand-in for UnityEngine.UI.InputField: a text entry control (only referenced as a type).
namespace UnityEngine.UI
{
    public class InputField : Selectable
    {
    }
}
