/*
 * Two-state text button that switches between leftValue and rightValue when clicked. It draws both
 * values in the child Text, with the selected one opaque. The onToggle event is raised only from
 * Toggle, never from SetSelectedValue.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleButton : MonoBehaviour
{
    public string leftValue;
    public string rightValue;
    public delegate void OnToggleChanged(string selectedValue);

    public event OnToggleChanged onToggle;

    string selectedValue;
    /// <summary>
    /// Assigned in Awake, so SetSelectedValue must not be called before Awake has run.
    /// </summary>
    Text text;

    string offColor = "#8F120F55";
    string onColor = "#8F120FFF";
    
    public void SetSelectedValue(string selectedValue)
    {
        this.selectedValue = selectedValue;
        UpdateAppearance();
    }

    public string Toggle()
    {
        // Any value other than leftValue, including the initial null, switches to leftValue.
        if(selectedValue == leftValue)
        {
            SetSelectedValue(rightValue);
        }
        else
        {
            SetSelectedValue(leftValue);
        }

        if(onToggle != null)
        {
            onToggle(selectedValue);
        }

        return selectedValue;
    }

    private void UpdateAppearance()
    {
        // With "On" selected, this produces "<color=#8F120FFF>On</color><color=#8F120FFF> /
        // </color><color=#8F120F55>Off</color>": same red, lower alpha for the unselected value.
        string leftText = ColoredText(leftValue, selectedValue == leftValue ? onColor : offColor);
        string slashText = ColoredText(" / ", onColor);
        string rightText = ColoredText(rightValue, rightValue == selectedValue ? onColor : offColor);

        text.text = leftText + slashText + rightText;
    }

    private string ColoredText(string text, string colorHex)
    {
        return string.Format("<color={0}>{1}</color>", colorHex, text);
    }

    private void Awake()
    {
        text = GetComponentInChildren<Text>();

        GetComponent<Button>().onClick.AddListener(() => {
            Toggle();
        });
    }
}
