/*
 * Builds the debug settings panel at Start. Each AddToggle call clones the row prefab, labels it,
 * hides its input field and seeds the toggle from a current setting. It then attaches a listener
 * that writes changes back and parents the row under the layout group.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugUIViewController : MonoBehaviour
{

	public Button doneButton;

	public GameObject verticalLayoutGroup;
	public GameObject debugVariableElement;

	void Start()
	{
		Setup();
	}

	void Setup()
	{
		var debugging = Singleton<Debugging>.Instance;
		var gameVariables = Singleton<GameVariables>.Instance;

		//Gameplay Modifiers

		AddToggle("God Mode", debugging.gameplayModifiers.godMode, (isOn) =>
		{
			debugging.gameplayModifiers.godMode = isOn;
		});


		//Logging
		AddToggle("Show FPS", debugging.logging.showFramesPerSecond, (isOn) =>
		{
			debugging.logging.showFramesPerSecond = isOn;
		});

		AddToggle("World Curve",
				Singleton<CurvedWorldSettings>.Instance.curvedWorldEnabled,
		(isOn) =>
		{
			Singleton<CurvedWorldSettings>.Instance.curvedWorldEnabled = isOn;
		});
	}


	void AddToggle(string fieldName, bool defaultValue, UnityEngine.Events.UnityAction<bool> change = null)
	{
		var newElement = Instantiate(debugVariableElement).GetComponent<DebugVariableUIElelement>();
		newElement.variableNameText.text = fieldName;
		newElement.inputField.gameObject.SetActive(false);
		// The value is set before the listener is attached, so seeding it does not call back into
		// the setting.
		newElement.toggle.isOn = defaultValue;
		newElement.toggle.onValueChanged.AddListener(change);

		AddToVerticalLayout(newElement);
	}


	void AddToVerticalLayout(DebugVariableUIElelement element)
	{
		// Passing false keeps the row's local position, rotation and scale relative to the layout
		// instead of its world placement.
		element.gameObject.transform.SetParent(verticalLayoutGroup.transform, false);
	}
}
