// Stand-in for UnityEngine.UI.LayoutUtility: a plain estimate of a UI element's preferred height.
namespace UnityEngine.UI
{
    public static class LayoutUtility
    {
        // The engine's default font size; no font is measured here.
        private const float LineHeight = 14f;

        // A Text counts its lines at one line height each; anything else keeps its rect's height.
        public static float GetPreferredHeight(RectTransform rect)
        {
            Text text = rect.GetComponent<Text>();
            if (text != null)
            {
                string s = text.text ?? string.Empty;
                return s.Split('\n').Length * LineHeight;
            }
            return rect.rect.height;
        }
    }
}
