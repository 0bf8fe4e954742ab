/*
 * Runs the box-opening screen. A tap creates a coin box and records it in GameData. It then plays
 * a sound, an opening animation, particles and a scaling reward label, and finally reveals the
 * home button. The opening sequence runs on unscaled time, so it plays while the game is paused.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening;

public class SkinnerBoxViewController : ViewController 
{
	public UnityEngine.UI.Button homeButton;
	public UnityEngine.UI.Button tapButton;

	public GameObject toolBox;
	public Transform radiantBackground;
	public float radiantRotateSpeed;


	public Text rewardText;
	public float textAnimationDuration;
	public Ease textAnimationEase;

	public Transform particlePos;

	public override void OnStartComplete()
	{
		// The home button stays hidden until the reward label animation finishes.
		homeButton.gameObject.SetActive(false);
		homeButton.onClick.AddListener(HomeButtonTouched);
		SetListener(tapButton, TapButtonTouched);

		toolBox.PlayLoopingAnimation(AnimationNames.ToolBox.dancing, AnimatorUpdateMode.UnscaledTime);
		rewardText.text = string.Empty;
	}


	private void TapButtonTouched()
	{
		SkinnerBox box = SkinnerBox.CoinSkinnerBox();
		GameData.Instance.OpenSkinnerBox(box);

		tapButton.GetComponentInChildren<Text>().text = string.Format("{0} coins",box.coinsReward);

		// The sound waits a quarter second of real time, apart from the animation's completion
		// callback.
		TimingHelper.PerformActionAfterRealTimeDelay(0.25f,()=>{
			Singleton<SoundEffectsManager>.Instance.audioClips.openToolbox.PlaySoundEffect();
		});

		toolBox.PlayOneShotAnimation(AnimationNames.ToolBox.opening, AnimatorUpdateMode.UnscaledTime,()=>{

			ShowOpenParticles();
			rewardText.text = string.Format("{0} Coins!", box.coinsReward);

			// From() scales the label up from zero to its current scale. The home button appears
			// when this finishes.
			rewardText.GetComponent<RectTransform>().DOScale(Vector3.zero, textAnimationDuration).SetEase(textAnimationEase).From().IgnoreTimeScale().OnComplete(()=>{
				homeButton.gameObject.SetActive(true);
			});


		});

		// Disabling the button component right after the first tap stops further taps from opening
		// more boxes during the sequence.
		tapButton.enabled = false;
	}
	void ShowOpenParticles()
	{
		GameObject particleObj = Instantiate<GameObject>(Singleton<PrefabFetcher>.Instance.particleFabs.skinnerBoxOpen);

		//make sure our particle is not affected by timescale
		ParticleSystem[] particles = particleObj.GetComponentsInChildren<ParticleSystem>();
		foreach(ParticleSystem particle in particles)
		{
			var main = particle.main;
			main.useUnscaledTime = true;
		}

		particleObj.SetLayer(toolBox.layer, true);
		// Parenting with worldPositionStays false and copying the toolbox's layer and scale make
		// the particles render with the toolbox. They are then moved to particlePos.
		particleObj.transform.SetParent(toolBox.transform.parent, false);
		particleObj.transform.localScale = toolBox.transform.localScale;
		particleObj.transform.position = particlePos.position;
	}

	private void HomeButtonTouched()
	{
		Singleton<GameSceneController>.Instance.ShowHomeView(true);
	}

	void Update()
	{
		radiantBackground.Rotate(new Vector3(0, 0, radiantRotateSpeed));
	}
}
