// Stand-in for UnityEngine.UI.Text: holds a label's string; draws nothing.
namespace UnityEngine.UI
{
    public class Text : Graphic
    {
        [SerializeField]
        private string textValue = string.Empty;

        public virtual string text
        {
            get => textValue;
            set => textValue = value;
        }
    }
}
