using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the UI parts for one debug row: name label, input field and toggle.
/// </summary>
public class DebugVariableUIElelement : MonoBehaviour
{

	public Text variableNameText;
	public InputField inputField;
	public Toggle toggle;

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}
}
