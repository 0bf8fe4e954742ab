/*
 * Shows a comic one panel at a time and calls a completion callback after the last panel.
 * ShowComic fetches the shared controller, swaps in the comic, raises its canvas and shows it.
 * Each press of the next button advances one panel, and a press on the last panel hides and
 * destroys the controller, then runs the callback.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ComicViewController : ViewController {
  	public Image panelImage;
	public Button nextButton;

	public Comic comic;

	int currentPanelIDX;
	ComicPanel currentPanel;

	public delegate void ComicCompletion();
	ComicCompletion completion;

	public static ComicViewController ShowComic(Comic comic, bool animated, ComicCompletion completion) {
		var vc = ViewControllerManager.GetVC<ComicViewController> ();
		vc.SetComic (comic);

		Canvas canvas = vc.GetComponent<Canvas> ();
		// Sorting order 10 draws this canvas above canvases with a lower order.
		canvas.sortingOrder = 10;
		vc.completion = completion;

		vc.Show (animated);

		return vc;
	}

	void Awake() {
		SetListener (nextButton,NextButtonTouched);
		ButtonBounce bounce = new ButtonBounce ();
		bounce.bounceStrength = 0.05f;
		bounce.duration = 0.2f;
		bounce.vibrato = 1;
		nextButton.MakeBounceOnClickWithParams (bounce, false);


		SetComic (Comic.ComicA ());
	}


	public override void Hide(bool animated, ViewControllerCallBack completion) {
		CanvasGroup canvasGroup = this.GetOrAddComponent<CanvasGroup> ();
		canvasGroup.alpha = 0;
		if (completion != null) {
			completion ();
		}
	}

	public void SetComic(Comic comic) {
		this.comic = comic;
		SetPanel (0);
	}

	void SetPanel(int panel) {
		currentPanelIDX = panel;
		currentPanel = comic.panels [panel];
		panelImage.sprite = Resources.Load<Sprite> (currentPanel.resourcePath);
	}

	void NextButtonTouched() {
		// With no completion set, a press on the last panel does nothing.
		if (currentPanelIDX < comic.panels.Count-1) {
			SetPanel (currentPanelIDX + 1);
		} else if (completion != null) {
			ComicCompletion sCompletion = completion;
			Hide (false, delegate() {
				this.SafeDestroy ();
				sCompletion ();
			});
		}
	}
}
