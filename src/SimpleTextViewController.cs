/*
 * Shows a text message, then after the delay hides the view and destroys it.
 */
using UnityEngine;
using UnityEngine.UI;

public class SimpleTextViewController : ViewController 
{
	public Text text;


	public void ShowWithText(string str, float duration = 1)
	{
		text.text = str;
		Show(true);

		TimingHelper.PerformActionAfterDelay(duration, () =>{
			Hide(true, () => {
				this.SafeDestroy();
			});
		});
	}
}
