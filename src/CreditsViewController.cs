/*
 * Credits screen that sizes its scrolling content to the text and moves it up one unit per frame
 * until back pops it.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreditsViewController : ViewController {

	public Button backButton;
	public RectTransform contentView;

	public Text creditsText;

	public override void OnStartComplete ()
	{

		float textHeight = LayoutUtility.GetPreferredHeight (creditsText.GetComponent<RectTransform> ());
		Rect rect = contentView.rect;
		rect.height = textHeight;
		// Example: preferred height 1200 and a text rect y of -600 give a height delta of 1800.
		contentView.sizeDelta = new Vector2 (0, rect.height - creditsText.rectTransform.rect.y);
		SetListener (backButton, BackButtonTouched);
	}

	void BackButtonTouched() {
		Singleton<GameSceneController>.Instance.PopViewController (this);
	}


	void Update() {
		Rect rect = contentView.rect;
		rect.y += 2f;
		Vector3 pos = contentView.anchoredPosition;
		pos.y += 1;
		contentView.anchoredPosition = pos;

	}


}
