/*
 * Drives one play session from setup to game over. StartGame resets the player, world, score and
 * session records and fetches the HUD, and OnFinishLoadingScreen then resumes play, records the
 * active missions and subscribes to player, enemy, pickup and trigger events. Those handlers
 * update the shared GameScore and GameSession, refresh the HUD, track kill combos and the super
 * saw meter, and re-check missions. A death passes through OnDied, an optional nuclear explosion
 * and FinishDead, which offers a gem-priced revive or calls GameOver to finalize, save and present
 * the session. QuitGame and ResetGame tear down the HUD and subscriptions, and ResetGame can start
 * a new session.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;

public class GameController : MonoBehaviour
{

    #region Instance Variables

    /// <summary>
    /// In-game HUD, fetched again on every StartGame and destroyed in CleanUpUIController, so most
    /// handlers check it and its gameObject before use.
    /// </summary>
    UIController uiController;
    GameOverViewController gameOverViewController;

    // stats
    float gameStartTime;
    /// <summary>
    /// Record of the current run, created in StartGame, filled in by the event handlers and
    /// appended to GameData in GameOver.
    /// </summary>
    GameSession session;
    

	/// <summary>
	/// Score at the moment super saw last ended; the super saw meter fills from this baseline, not
	/// from zero points. Reset to 0 for each new game.
	/// </summary>
	int pointsAtLastSuperSaw;
    GameScore gameScore;

    GameLevel gameLevel;

    // flags
	bool gameOver;
    /// <summary>
    /// Set by QuitGame; GameOver returns early when it is set, so a delayed death callback that
    /// fires after quitting does not record or present a finished game.
    /// </summary>
    bool hasQuit;
    /// <summary>
    /// Guards OnDied so a second death signal, such as a collision and a pit close together, is
    /// ignored until OnRevived or a new game clears it.
    /// </summary>
    bool isDead;
	/// <summary>
	/// One-shot flag from the Nuke power: only the first death in a game plays the nuclear
	/// explosion, because OnDied clears it.
	/// </summary>
	bool nuclearDeath;
    /// <summary>
    /// True while the TutorialController component is running; deaths then restart at a tutorial
    /// point instead of ending the game.
    /// </summary>
    bool showingTutorial;

    /// <summary>
    /// True during normal play and false while the tutorial hides the HUD.
    /// </summary>
    public bool shouldShowUI;

    // score
    List<WorldSegment> sessionSegments;
    List<Checkpoint> sessionCheckpoints;
    List<GameRevive> sessionRevives;
    List<MissionProgress> sessionCompletedMissions;

    /// <summary>
    /// Number of kills in the current combo; 0 means no combo. Update resets it when the time or
    /// distance limit since lastEnemyKillTime and lastEnemyKillPosition is passed.
    /// </summary>
    int comboCount;
    float lastEnemyKillTime;
    float lastEnemyKillPosition;

    /// <summary>
    /// C# events accept the same handler more than once, so this flag keeps ListenForEvents and
    /// StopListeningForEvents from doubling or over-removing subscriptions.
    /// </summary>
    bool listeningForEvents = false;

    GameplaySawModifiers sawModifiers;
    /// <summary>
    /// Last percentage sent to the HUD, so the super saw bar is only updated when the value
    /// changes.
    /// </summary>
    float lastSuperSawPercent;

    #endregion

    #region Events

    public delegate void GameplayStateUpdate(GameController gameController, GameplayState state);
    /// <summary>
    /// Static, so listeners can subscribe without a reference to this controller; raised through
    /// SetGameplayState.
    /// </summary>
    public static event GameplayStateUpdate OnGameplayStateUpdate;

    #endregion

    #region Listening for Events

    /// <summary>
    /// Called only from OnFinishLoadingScreen, after the session's mission list is set, so no
    /// handler runs during the loading transition against a half-prepared session.
    /// </summary>
    void ListenForEvents()
    {
        // make sure we arent already listening
        if (listeningForEvents)
        {
            return;
        }

        // hook up events
        listeningForEvents = true;
        EnemyController.OnEnemyKilled += OnEnemyKilled;

        PlayerController.OnPlayerCollision += OnPlayerCollision;
        PlayerController.OnSawMeterUpdate += OnSawMeterUpdate;
        PlayerController.OnSuperSawMeterUpdate += OnSuperSawMeterUpdate;
        PlayerController.OnFallIntoPit += OnFallIntoPit;

        PlayerController.OnSawModeExhaustedUpdate += OnSawModeExhaustedUpdate;
        PlayerController.OnPlayerGameplayModeUpdate += OnGameplayModeUpdate;
        PlayerController.OnPlayerHealthChange += OnPlayerHealthChange;

        CollectibleController.OnCollected += OnCollectibleCollected;
        MessageEventTrigger.OnMessageTriggerEvent += OnMessageTriggerEvent;
        EnterWorldSegmentTrigger.OnEnterWorldSegment += OnEnteredWorldSegment;
        Debugging.OnDebuggingEvent += OnDebuggingEvent;
    }

    /// <summary>
    /// Called from CleanUpUIController before the HUD is destroyed, so no handler runs against a
    /// destroyed view.
    /// </summary>
    void StopListeningForEvents()
    {

        if (!listeningForEvents)
        {
            return;
        }

        listeningForEvents = false;
        EnemyController.OnEnemyKilled -= OnEnemyKilled;

        PlayerController.OnPlayerCollision -= OnPlayerCollision;
        PlayerController.OnSawMeterUpdate -= OnSawMeterUpdate;
        PlayerController.OnSuperSawMeterUpdate -= OnSuperSawMeterUpdate;
        PlayerController.OnFallIntoPit -= OnFallIntoPit;

        PlayerController.OnSawModeExhaustedUpdate -= OnSawModeExhaustedUpdate;
        PlayerController.OnPlayerGameplayModeUpdate -= OnGameplayModeUpdate;
        PlayerController.OnPlayerHealthChange -= OnPlayerHealthChange;


        CollectibleController.OnCollected -= OnCollectibleCollected;
        MessageEventTrigger.OnMessageTriggerEvent -= OnMessageTriggerEvent;
		EnterWorldSegmentTrigger.OnEnterWorldSegment -= OnEnteredWorldSegment;
        Debugging.OnDebuggingEvent -= OnDebuggingEvent;

    }

    #endregion Events

    void Awake()
    {
    }

    /// <summary>
    /// Order matters: CleanUpUIController stops event handling, then gameScore and session are
    /// created before StartSpecialPowers, UpdateCurrency and SetPoints read them, and the HUD is
    /// fetched before HideUI uses it. completion runs when WorldBuilder finishes its reset and may
    /// be null.
    /// </summary>
    public void StartGame (UnityAction completion)
    {
		PlayerController.Instance ().enabled = true;

        CurvedWorldSettings.Instance.curvedWorldEnabled = true;

        shouldShowUI = true;

        bool using_last_blade = SawBlade.HasUnlockedFinalRankSaw ();
		sawModifiers = UpgradeGameplayModifers.GetModifierForSaw (LoadOutManager.SelectedBlade ().identifier, using_last_blade);

        PlayerController.Instance().SetGameplaySawModifiers(sawModifiers);

        // Prefab preloading runs once; the flag on GameSceneController keeps later games from
        // repeating it.
        if (!GameSceneController.Instance.hasPreloadedPrefabs)
        {
			// start loading prefabs
			PrefabFetcher.Instance.PreloadGameplayPrefabs();
			GameSceneController.Instance.hasPreloadedPrefabs = true;
        }

        // prep audio
        SoundEffectsManager.Instance.ShuffleGameMusic();
        SoundEffectsManager.Instance.PlayGameMusic(true);

        // start the player
        isDead = false;
		PlayerController.Instance().IsPlaying = true;
        CameraController.Main().SetViewMode(CameraViewMode.Normal, false, false);

        // clean up / start ui
        CleanUpUIController();

        // prep session
        gameScore = new GameScore();
        session = new GameSession();
        sessionCompletedMissions = new List<MissionProgress>();

        // get customizations geared up
        PlayerController.Instance().GetAppearanceController().ReloadFromLoadout();
        PlayerController.Instance().GetAnimationController().ReloadFromLoadout();
        LoadOutManager.LoadPurchasedPowers();

        GameData.Instance.MarkConsumablePurchasedItems();

        // fetch the ui
        uiController = ViewControllerManager.GetVC<UIController>();
        HideUI(false);

		gameLevel = GameLevel.GetLevel(GameData.Instance.selectedLevel);
        CurvedWorldSettings.Instance.StartGameLevel(GameData.Instance.selectedLevel);

        // start session vars
        gameStartTime = Time.time;

        pointsAtLastSuperSaw = 0;

		sessionSegments = new List<WorldSegment> ();
        sessionCheckpoints = new List<Checkpoint>();
        sessionRevives = new List<GameRevive>();

        // update score
        gameScore.costumeModifier = ScoreCalculator.Shared().ModifierForCostume(LoadOutManager.SelectedCostume().identifier);

        // update game state
        SetGameplayState(GameplayState.started);
        uiController.SetPoints (gameScore.realTimeScore, false);
		UpdateCurrency ();
        gameOver = false;
        hasQuit = false;

        // now start using the selected powers
        StartSpecialPowers();

        // First-time players start further along (1 instead of 0.5); the value is kept on the
        // player as its start offset and passed to Reset.
        float startOffset = GameData.Instance.HasShownTutorial ? 0.5f : 1f;
        PlayerController.Instance().zOffsetStart = startOffset;
        PlayerController.Instance().Reset(startOffset, false);

        WorldBuilder.Instance.PauseUpdateCheck = false;
		WorldBuilder.Instance.Reset (false, () => {
			if (completion != null) completion ();
		});
    }

    /// <summary>
    /// Runs after the loading transition. It resumes from the pause, records which missions were
    /// active at the start of the run, and only then subscribes to gameplay events.
    /// </summary>
    public void OnFinishLoadingScreen()
    {
        // whoosh - start any gameplay things that didn't need to wait for the transition in
        PauseManager.Resume();

        // kick off the game with a nice little jump if you've played a game already
        bool playJumpStart = GameData.Instance.HasShownTutorial && !Debugging.Instance.launchOptions.skipPregameAnimation;
        if (playJumpStart)
        {
            PlayerController.Instance().PerformStartJumpAnimation();
        }

        // update session reference to account for missions
        sessionCompletedMissions = new List<MissionProgress>();
        List<MissionProgress> activeMissions = GameData.Instance.missionManager.ActiveMissions();
        List<string> missions = new List<string>();
        foreach (MissionProgress mp in activeMissions)
        {
            missions.Add(mp.missionID);
        }
        session.activeMissions = missions;
        session.startTime = PersistedDateTime.Now();
        // ui stuffs - load and animate out

        // only show missiosn if we've played the tutorial
		if (GameData.Instance.HasShownTutorial)
        {
            if (uiController != null && uiController.gameObject != null)
            {
                uiController.LoadMissions(activeMissions);
                uiController.ShowMissionPrompt();
            }

            // only speed up the game if the game doesnt start with the tutorial
            PlayerController.Instance().StartSpeedUp();
        } else
        {
            PlayerController.Instance().ResetSpeedUp();
        }

        FrameRateManager.Instance.StartFPSCount (60);

        ListenForEvents();

		if (!GameData.Instance.HasShownTutorial) 
		{
			StartTutorial ();
		}

    }

    #region UI show/hide
    /// <summary>
    /// Only the non-animated path changes the view: it activates the HUD and sets its CanvasGroup
    /// alpha to 1. HideUI mirrors it with alpha 0.
    /// </summary>
    public void ShowUI(bool animated)
    {
        if (animated == true)
        {
        }
        else
        {
            uiController.gameObject.SetActive(true);
            uiController.GetComponent<CanvasGroup>().alpha = 1;
        }
    }

    public void HideUI(bool animated)
    {
        if (animated == true)
        {
        }
        else
        {
            uiController.gameObject.SetActive(false);
            uiController.GetComponent<CanvasGroup>().alpha = 0;
        }
    }

    #endregion

    /// <summary>
    /// Reads the selected loadout powers into this run. Bubble Shield grants one extra hit through
    /// PlayerHealth; the boosts are stored on gameScore, which must already exist.
    /// </summary>
    public void StartSpecialPowers ()
    {
        // nuclear half sawmode charge
		nuclearDeath = LoadOutManager.IsPowerSelected (SpecialPower.Nuke);
  
        // bubble shield, launches players to safety on death
        PlayerHealth health = new PlayerHealth();
        if (LoadOutManager.IsPowerSelected (SpecialPower.BubbleShield)) {
            health.remainingHits = 1;
        } else {
            health.remainingHits = 0;
        }

        gameScore.coinBoost = LoadOutManager.IsPowerSelected (SpecialPower.CoinBoost);
        gameScore.scoreBoost = LoadOutManager.IsPowerSelected (SpecialPower.ScoreBoost);
        PlayerController.Instance().SetHealth(health);

    }

    float GameDuration ()
    {
        return Time.time - gameStartTime;
    }

    /// <summary>
    /// Player z position scaled down by 5; for example z of 250 gives 50.
    /// </summary>
    float Distance()
    { 
        return PlayerController.Instance().transform.position.z / 5f;
    }

    int TotalPoints()
    {
        return gameScore.realTimeScore;
    }

    int SuperSawPoints()
    {
        return TotalPoints() - pointsAtLastSuperSaw;
    }

    /// <summary>
    /// Fraction of the points needed for super saw earned since the last one ended. With
    /// pointsForSuperSaw of 1000, a score of 2500 and a baseline of 1800, this gives 700 / 1000 =
    /// 0.7.
    /// </summary>
    float SuperSawPercentage()
    {
		return SuperSawPoints () / (float)sawModifiers.pointsForSuperSaw;
    }

    #region UI Updates

    void OnDebuggingEvent (Debugging debugging, DebuggingEvent debugEvent)
    {
        if (debugEvent == DebuggingEvent.ShowTextPopup)
        {
            uiController.ShowTextPopup(debugging.gameplayTriggers.popupText);
        }
    }

    /// <summary>
    /// Maps the player's mode to a camera mode; any mode other than the three listed uses Normal.
    /// Only speed boosts are counted in the session and trigger a mission check.
    /// </summary>
    void OnGameplayModeUpdate (PlayerController player, PlayerGameplayMode gameplayMode)
    {
        CameraViewMode cameraMode = CameraViewMode.Normal;
        if (gameplayMode == PlayerGameplayMode.SawMode)
        {
            cameraMode = CameraViewMode.SawMode;
        } else if (gameplayMode == PlayerGameplayMode.SupersawMode)
        {
            cameraMode = CameraViewMode.SupersawMode;
        } else if (gameplayMode == PlayerGameplayMode.SpeedBoost)
        {
            cameraMode = CameraViewMode.SpeedBoost;
            session.speedBoosts += 1;
            UpdateCompletedMissions(true);
        }

        CameraController.Main().SetViewMode(cameraMode);
    }

    void OnSawModeExhaustedUpdate (PlayerController player, bool sawModeExhausted)
    {
        if (uiController != null && uiController.gameObject != null)
        {
            uiController.FlashSawMeter(sawModeExhausted);
        }
    }

    /// <summary>
    /// The first kill always starts a combo; a later kill extends it only within comboKillInterval
    /// of the previous kill. With an interval of 1.5, kills at 10 and 11 give combo 2, and the kill
    /// bonus uses that count.
    /// </summary>
    void OnEnemyKilled (EnemyController enemy)
    {
        // handle combos
        if (comboCount == 0 || Time.time - lastEnemyKillTime < ScoreCalculator.Shared().comboKillInterval)
        {
            IncrementCombo();
        }

        // record the kill
        EnemyType type = enemy.EnemyType();
        session.AddEnemyKill(type.m_EnumValueAsString);
        gameScore.AddEnemyKilledBonus(type.value, comboCount);

        // fancy stuff!
		if (uiController != null && uiController.gameObject != null)
        {
            uiController.SetPoints(gameScore.realTimeScore, true);
        }

        UpdateCompletedMissions(true);
        // Stored after scoring, so the next kill measures its interval from this kill and Update
        // measures expiry in time and distance from it.
        lastEnemyKillTime = Time.time;
        lastEnemyKillPosition = PlayerController.Instance().transform.position.z;
    }

    /// <summary>
    /// The counter always advances, but the HUD shows it only once it reaches minKillsPerCombo.
    /// </summary>
    void IncrementCombo()
    {
        comboCount += 1;

        // show combo counter if it meets requirements
        if (comboCount >= ScoreCalculator.Shared().minKillsPerCombo && uiController != null && uiController.gameObject != null)
        {
            uiController.SetCombo(comboCount, ScoreCalculator.Shared().comboKillInterval, true);
        }
    }

    void EndCombo()
    {
        comboCount = 0;
    }

    /// <summary>
    /// Ends a running combo when either the time since the last kill exceeds comboKillInterval or
    /// the player has moved more than comboMaxDistance along z since it.
    /// </summary>
    void Update()
    {
        if (comboCount > 0)
        {
            bool comboTimeExpired =
                Time.time - lastEnemyKillTime > ScoreCalculator.Shared().comboKillInterval;
            bool comboDistanceExpired =
                PlayerController.Instance().transform.position.z - lastEnemyKillPosition
                > ScoreCalculator.Shared().comboMaxDistance;

            if (comboTimeExpired || comboDistanceExpired)
            {
                EndCombo();
            }
        }
    }

    /// <summary>
    /// Updates the session counts and score for the pickup type, then refreshes currency, points
    /// and missions for every pickup, including types not matched here.
    /// </summary>
    void OnCollectibleCollected (CollectibleController collectible)
    {
        PickupTypeValue pickupType = collectible.GetPickupType();

        if (pickupType == PickupTypeValue.Coin)
        {
            // recorded coins collected
            session.coinsCollected += 1;
            gameScore.AddCoinBonus();
        }
        else if (pickupType == PickupTypeValue.CoinBox)
        {
            // recorded coins collected, but multiply the coin amount by an extra value!
            EarnedBonus bonus = gameScore.AddCoinBoxBonus();
			int coins = ScoreCalculator.Shared().CoinValue(bonus.bonus);
			session.coinsCollected += coins;

            if (uiController != null && uiController.gameObject != null)
            {
                uiController.ShowTextPopup(string.Format("+{0} coins", coins));
            }
        }
        else if (pickupType == PickupTypeValue.Gem)
        {
            // record gems
            session.gemsCollected += 1;
            gameScore.AddGemBonus();
            GameplayWordArtViewController.ShowPopup(WordArt.Nut);
        }

        UpdateCurrency();

        if (uiController != null && uiController.gameObject != null)
        {
            uiController.SetPoints(gameScore.realTimeScore, true);
        }

        UpdateCompletedMissions(true);
    }

	/// <summary>
	/// The displayed totals are the saved wallet balance plus the coins and gems picked up in this
	/// session.
	/// </summary>
	void UpdateCurrency() {
		GameCurrencyWallet wallet = GameData.Instance.GetWallet ();
		int totalCoins = session.coinsCollected + wallet.coins;
		int totalGems = session.gemsCollected + wallet.gems;
		if (uiController != null && uiController.gameObject != null)
        {
            uiController.SetCurrency(totalCoins, totalGems);
        }
    }

    /// <summary>
    /// Segments are recorded only while a HUD exists, but WorldBuilder always receives the player's
    /// current segment.
    /// </summary>
    void OnEnteredWorldSegment (WorldSegment segment) {

        // only update wolrd if canvas is up
        if (uiController != null && uiController.gameObject != null)
        {
			sessionSegments.Add (segment);
        }

		WorldBuilder.Instance.UpdatePlayerSegment (segment);

    }

    #endregion UI Updates


    #region Death
    /// <summary>
    /// God mode ignores all collisions. If the object has no EnemyController, enemy is null and
    /// OnDied records no death tag for it.
    /// </summary>
    void OnPlayerCollision (PlayerController player, GameObject collisionObject)
    {
        if (Debugging.Instance.gameplayModifiers.godMode == true)
        {
            return;
        }

        EnemyController enemy = collisionObject.GetComponent<EnemyController>();
        player.PlayDeathAnimation(enemy);
        this.OnDied(enemy, false);
    }

    void OnFallIntoPit (PlayerController player, GameObject pit)
    {
        // World updates pause at once, while the death itself is handled 0.01 seconds later.
        WorldBuilder.Instance.PauseUpdateCheck = true;

        // very short delay before triggering somersault, so it plays behind the obstacle
        TimingHelper.PerformActionAfterDelay(.01f, () => {
            OnDied(null, true);
        });
    }

    void OnSawMeterUpdate (PlayerController player, float sawMeter, float previousMeterValue, bool userInteraction, GenericTouch currentTouch)
    {
        if (uiController != null && uiController.gameObject != null)
        {
            uiController.SetSawMeterPercentage(sawMeter, previousMeterValue, userInteraction, currentTouch);
        }
    }

    /// <summary>
    /// Resets the baseline first when super saw ends, so the bar restarts from zero on that same
    /// call. Activation happens when the percentage reaches 1: with a baseline of 5200 and
    /// pointsForSuperSaw of 1000, super saw turns on at 6200 points.
    /// </summary>
    void OnSuperSawMeterUpdate(PlayerController player, float superSawMeter, bool superSawActive, bool superSawDidBecomeDeactive)
    {
        if (superSawDidBecomeDeactive)
        {
            // store points at deactive
            pointsAtLastSuperSaw = TotalPoints();
            uiController.SetSuperSawActive(false);
        }

        // After game over only the baseline reset above runs; activation, HUD updates and the
        // session count are skipped.
        if (gameOver) return;

        float superSawPercentage = SuperSawPercentage();
		bool percentageChanged = lastSuperSawPercent != superSawPercentage;
		lastSuperSawPercent = superSawPercentage;

		bool isFullySet = superSawPercentage >= 1;

        // only set super saw when the score is > maximum
        if (isFullySet && !superSawActive)
        {
            player.SetSuperSawModeActive(true);
            uiController.SetSuperSawActive(true);

            // show SUPERSAW!
            GameplayWordArtViewController.ShowPopup(WordArt.SuperSaw);
        }

		// While active, the HUD shows the player's own super saw meter and hides the normal saw
		// meter; otherwise it shows the points-based percentage, and only when it changed.
		if (superSawActive) {
			if (uiController != null && uiController.gameObject != null) {
                uiController.SetSuperSawPercentage(superSawMeter, superSawActive);
                uiController.SetShowSawMeter(false, false, false);
            }
		} else if (percentageChanged && uiController != null && uiController.gameObject != null)
        {
            uiController.SetSuperSawPercentage(superSawPercentage, superSawActive);
        }
        // A finished super saw is counted once, when it deactivates, and may complete missions.
        if (superSawDidBecomeDeactive)
        {
            session.superSaw += 1;
            UpdateCompletedMissions(true);
        }
    }

    void OnMessageTriggerEvent (MessageEvent messageEvent) {

        // tutorial controller
		if (messageEvent.messageTag == MessageEvent.tagTutorial && messageEvent.message == MessageEvent.tutorialStart && showingTutorial == false) {
			StartTutorial ();
        }

        // checkpoint reached
        // certain some of the time will be hit as soon as gameplay starts
        if (messageEvent.messageTag == MessageEvent.tagCheckpoint && GameDuration() > 2.0f)
        {
            OnCheckpointCrossed();
            GameObject checkpointParticle = Instantiate(PrefabFetcher.Instance.particleFabs.checkpointCrossParticles);
            checkpointParticle.transform.position = PlayerController.Instance().transform.position;
            // Parented to the player with world position kept, so the particles follow the runner
            // from the crossing point.
            checkpointParticle.transform.SetParent(PlayerController.Instance().transform, true);
            GameObject sender = messageEvent.sender;
            if (sender != null)
            {
                CheckpointBlendShapeAnimationController animationController = sender.GetComponentInChildren<CheckpointBlendShapeAnimationController>();
                if (animationController != null)
                {
                    animationController.StartCrossAnimation();
                }
            }
        }
    }

    /// <summary>
    /// Numbers checkpoints per level: it continues from the last one this session, otherwise from
    /// the last saved one for the level, and starts at 1 if neither exists. A saved last of 3 makes
    /// this crossing 4 and the next one 5.
    /// </summary>
    private void OnCheckpointCrossed()
    {
        AudioClipExtensions.PlaySoundEffect(SoundEffectsManager.Instance.audioClips.checkpointCrossed, false);

        Checkpoint checkpoint = new Checkpoint();
        checkpoint.dateTime = PersistedDateTime.Now();
        checkpoint.levelID = gameLevel.identifier;

        // pick last score
        Checkpoint last;
        if (sessionCheckpoints.Count > 0)
        {
            last = sessionCheckpoints[sessionCheckpoints.Count - 1];
        } else
        {
            last = GameData.Instance.LastCheckpointForLevel(gameLevel.identifier);
        }

        if (last == null)
        {
            checkpoint.number = 1;
        } else
        {
            checkpoint.number = last.number + 1;
        }

        sessionCheckpoints.Add(checkpoint);

        GameplayWordArtViewController.ShowPopup(WordArt.Checkpoint);
        gameScore.AddCheckPointBonus();

        // update UI to show new points
        if (uiController != null && uiController.gameObject != null)
        {
            uiController.SetPoints(gameScore.realTimeScore, true);
        }

        // update world builder to record any destroyed enemies
        WorldBuilder.Instance.OnCheckpointCrossed(checkpoint);
    }

    #endregion


    /// <summary>
    /// Raises OnGameplayStateUpdate; the null check covers the case where nothing has subscribed.
    /// </summary>
    void SetGameplayState (GameplayState state)
    {
        if (GameController.OnGameplayStateUpdate != null)
        {
            GameController.OnGameplayStateUpdate(this, state);
        }
    }

    /// <summary>
    /// Reverses OnDied: clears isDead, records the revive (which raises the next revive's cost),
    /// restarts the speed ramp, charges gemsCost gems as a negative wallet change and resumes the
    /// world updates paused at death.
    /// </summary>
    void OnRevived (GameRevive revive, int gemsCost)
    {
        isDead = false;

        CameraController.Main().SetViewMode(CameraViewMode.Normal, true, false);
        sessionRevives.Add(revive);

        PlayerController.Instance().IsPlaying = true;
        PlayerController.Instance().Revive();
        PlayerController.Instance().ResetSpeedUp();
        PlayerController.Instance().StartSpeedUp();

        SetGameplayState(GameplayState.revived);
        GameData.Instance.UpdateWallet(0, -1 * gemsCost);
		UpdateCurrency();

        WorldBuilder.Instance.PauseUpdateCheck = false;
    }

	/// <summary>
	/// Entry point for every death. Play and world updates stop before the tutorial check, so
	/// tutorial deaths also freeze the world until OnTutorialDeath restarts the player; isDead
	/// stays false there so later tutorial deaths still go through.
	/// </summary>
	void OnDied(EnemyController enemy, bool fellIntoPit) {

        if (isDead == true)
        {
            return;
        }

        PlayerController.Instance().IsPlaying = false;
		WorldBuilder.Instance.PauseUpdateCheck = true;

        // if in tutorial, restart
		if (showingTutorial == true) {
            OnTutorialDeath();
			return;
		}

        isDead = true;

        if (enemy != null)
        {
            string deathTag = enemy.EnemyType().m_EnumValueAsString;
            session.deaths.Add(deathTag);                       // record death
            session.objectKilledTag = deathTag;
        } else if (fellIntoPit == true)
        {
            session.deaths.Add(Tags.pit);       // record death
            session.objectKilledTag = Tags.pit;
        }

		// The nuclear path waits about 4 seconds through its explosion sequence, the normal path 2
		// seconds; both end in FinishDead.
		if (nuclearDeath == true) {
			nuclearDeath = false;
			session.nuclearDeaths = 1;
            StartNuclearDeath(() => {
                FinishDead();
            });
        } else {
            CameraController.Main().SetViewMode(CameraViewMode.DeadNormal, true, false);
			TimingHelper.PerformActionAfterDelay (2, () => {
                FinishDead();
            });
        }

        // Raised right away, before the revive or game over decision, which happens later in
        // FinishDead.
        SetGameplayState(GameplayState.died);
    }

    // MARK: player health

    void OnPlayerHealthChange (PlayerController player, PlayerHealth health, EnemyType enemy) {
        // record bubble shield
        session.AddBubbleBurst(enemy.m_EnumValueAsString);
        UpdateCompletedMissions(true);
    }

    /// <summary>
    /// Freezes gameplay time, moves the player back to the tutorial's last restart point, then lets
    /// the TutorialController react and ramps the time scale back up with an InCubic ease. It
    /// relies on the component added by StartTutorial.
    /// </summary>
    void OnTutorialDeath ()
    {
		// show UI
		TimeScaleManager.SetGameplayTimeScale(0);
		TutorialController controller = gameObject.GetComponent<TutorialController> ();

        PlayerController.Instance().transform.position = controller.positionAtLastRestartPoint;
        PlayerController.Instance().ResetForRevive(false);
        PlayerController.Instance().IsPlaying = true;
        controller.OnTutorialDeath ();
        TimeScaleManager.AnimateGameplayTimeScale(1, 1, DG.Tweening.Ease.InCubic);
        PlayerController.Instance().GetAnimationController().StartRunning();
	}

	/// <summary>
	/// Adds a new TutorialController to this object for each run of the tutorial;
	/// OnTutorialFinished removes it again.
	/// </summary>
	void StartTutorial() {
		shouldShowUI = false;
		showingTutorial = true;
		HideUI (false);

		TutorialController controller = gameObject.AddComponent<TutorialController> ();
		controller.OnTutorialFinished += OnTutorialFinished;
		controller.StartTutorial ();

		// start it flung on its feet
		PlayerController.Instance().PerformStartJumpAnimation();
	}

	/// <summary>
	/// Starts the normal speed ramp that OnFinishLoadingScreen skipped for a first game, and
	/// destroys the tutorial component.
	/// </summary>
	void OnTutorialFinished (TutorialController controller) {
		shouldShowUI = true;
		ShowUI (false);
		showingTutorial = false;

		// now start the normal speed of the game
		PlayerController.Instance().StartSpeedUp();

		Destroy (controller);
	}


    /// <summary>
    /// Enemies are gathered around the position captured when this method starts, while the
    /// explosion particles appear where the player is 2 seconds later. completion runs after
    /// another 2 seconds and may be null.
    /// </summary>
    void StartNuclearDeath(UnityAction completion)
    {
        Vector3 playerPos = PlayerController.Instance().transform.position;
		CameraController.Main().SetViewMode(CameraViewMode.DeadNuke, true, false);

        Sequence seq = DOTween.Sequence();
        seq.AppendInterval(2);
        seq.AppendCallback(() => {
			CameraController.Main().StartNukeDeathShake ();
            PlayerController.Instance().NuclearExplosion();
            Vector3 explosionPosition = PlayerController.Instance().transform.position;
            GameObject explosion = Instantiate(PrefabFetcher.Instance.particleFabs.nuclearDeathExplosionParticles);
            explosion.transform.position = explosionPosition;
			List<EnemyController> enemies = EnemyController.GetAllEnemiesWithinDistance(playerPos, GameVariables.Instance.nuclearDeathDistance);
			foreach (EnemyController enemy in enemies) {
				enemy.KillEnemy(PlayerKillingState.nuclearDeath);
			}
        });

        seq.AppendInterval(2);
        seq.AppendCallback(() => {
            if (completion != null) completion();
        });
    }

    /// <summary>
    /// The death being handled counts as one more than the revives used so far, so with no revives
    /// it is death 1.
    /// </summary>
    void FinishDead()
    {
        int deaths = sessionRevives.Count + 1;
        if (CanRevive(deaths) == false)
        {
            GameOver();
        }
        else
        {
            ShowRevive(deaths);
        }
    }

    /// <summary>
    /// With a maxRevives of 2, deaths 1 and 2 can be revived and death 3 ends the game. The
    /// skipRevive debug option always goes straight to game over.
    /// </summary>
    bool CanRevive(int deaths)
    {
        if (Debugging.Instance.skipRevive)
        {
            Debug.Log("Skipping revive");
            return false;
        }
        return deaths <= GameRevive.maxRevives;
    }

    /// <summary>
    /// The gem cost is set by how many deaths have happened. Any result other than revived, whether
    /// cancelled or timed out, ends the game.
    /// </summary>
    void ShowRevive(int deaths)
    {
        GameRevive revive = new GameRevive();
        revive.gemsCost = GameRevive.GemCostOfRevive(deaths);
        revive.gameTime = GameDuration();

        ReviveViewController.ShowRevive(revive, (revived, cancelled, timedOut) =>
        {
            if (revived == true)
            {
                OnRevived(revive, revive.gemsCost);
            } else
            {
                GameOver();
            }
        });
    }

    #region Missions

    /// <summary>
    /// True when this session's completed list already holds the ID; it scans the whole list
    /// without stopping early.
    /// </summary>
    private bool HasCompletedMission(string missionID) {

        // check if session already earned
        bool contains = false;
        foreach (MissionProgress mission in sessionCompletedMissions)
        {
            contains = contains || (mission.missionID == missionID);
        }

        return contains;

    }

    /// <summary>
    /// Only the first newly completed mission gets a popup when several complete together.
    /// </summary>
    private void UpdateCompletedMissions(bool showUI)
    {

        List<MissionProgress> missions = CheckCompletedMissions();

		if (missions.Count > 0 && showUI) {
			MissionProgress mission = missions[0];
			Mission m = mission.GetMission();
			string message = string.Format("{0} completed!", m.name);
            if (uiController != null && uiController.gameObject != null)
            {
                uiController.ShowTextPopup(message);
            }
        }
    }

    /// <summary>
    /// Checks only missions active at the start of the run that are neither completed earlier this
    /// session nor already complete in saved progress. The newly completed ones are added to
    /// sessionCompletedMissions, so the next call skips them and no mission is reported twice.
    /// </summary>
    private List<MissionProgress> CheckCompletedMissions()
    {

        List<MissionProgress> missions = new List<MissionProgress>();
        List<string> missionsToCheck = new List<string>();

        // check session
        foreach (string activeID in session.activeMissions)
        {
            bool contains = HasCompletedMission(activeID);
            if (contains == false)
            {
                // check
                missionsToCheck.Add(activeID);
            }
        }

        // check limits
        foreach (string missionID in missionsToCheck)
        {
            MissionProgress progress = GameData.Instance.missionManager.GetMissionProgress(missionID);
            if (progress.HasCompleted() == false)
            {
                missions.Add(progress);
            }
        }

        List<MissionProgress> completedMissions = GameData.Instance.missionManager.GetAndMarkCompleted(missions, session, GameData.Instance.gameSessions);
        sessionCompletedMissions.AddRange(completedMissions);

        return completedMissions;

    }

    #endregion

    #region Ending
    /// <summary>
    /// Runs at most once per game: the guard stops a second call and a call after quitting.
    /// Analytics gets the session here, before the score, checkpoints, end time and completed
    /// missions below are written into it.
    /// </summary>
    void GameOver ()
    {
        if (hasQuit || gameOver)
        {
            return;
        }

        FPSReading reading = FrameRateManager.Instance.StopFPSCounter().GetReading();
		session.fpsMax = reading.HighestFPS;
		session.fpsAverage = reading.AverageFPS;
		session.fpsMin = reading.LowestFPS;

        WorldBuilder.Instance.PauseUpdateCheck = true;
        SoundEffectsManager.Instance.StopLoopingSawSounds();
        session.durationInSeconds = GameDuration();

        WorldSegment segment = WorldBuilder.Instance.CurrentPlayerSegment();
        session.segmentKilledTag = EnumHelper.GetFullName(segment.worldSegmentTag.value);

        AnalyticsManager.FinishedGame(session);

        gameOver = true;
        FinalScoreTally finalTally = gameScore.GetFinalScore();
        session.score = finalTally.finalScore;
        session.checkPoints = sessionCheckpoints;
        session.endTime = PersistedDateTime.Now();

        // check missions again since this takes precidence
        CheckCompletedMissions();

        List<string> completed = new List<string>();
        foreach (MissionProgress mp in sessionCompletedMissions)
        {
            completed.Add(mp.missionID);
        }
        session.completedMissions = completed;

        // The session is appended before saving so the saved data includes this run.
        GameData.Instance.AppendGameSession(session);
        GameData.Instance.Save();
        // now present
        ShowEndGameUI (session, gameScore);
    }

    /// <summary>
    /// Hides the HUD and shows the game-over view loaded with the final tally and the session, then
    /// raises endGameUI and switches to menu music.
    /// </summary>
    void ShowEndGameUI (GameSession session, GameScore gameScore) {

        gameOverViewController = ViewControllerManager.GetVC<GameOverViewController>();
        gameOverViewController.LoadGameScore(gameScore.GetFinalScore());
        gameOverViewController.LoadGameSession(session);

        HideUI(false);
        GameSceneController.Instance.ShowViewController(gameOverViewController, true, true);

        SetGameplayState(GameplayState.endGameUI);

        // start end screen music
        SoundEffectsManager.Instance.PlayMenuMusic(true);
    }

    /// <summary>
    /// Sets hasQuit so a pending death callback cannot reach GameOver, and calls ResetGame(false),
    /// which only tears down the HUD and events without starting a new game.
    /// </summary>
    public void QuitGame()
    {
		SetGameplayState(GameplayState.quit);

        PlayerController.Instance().IsPlaying = false;
        PlayerController.Instance().enabled = false;

        hasQuit = true;

        ResetGame(false);

		StartCoroutine (WorldBuilder.Instance.ClearAllWorld (() => {
        }));
    }

    /// <summary>
    /// Stops events first so no handler touches the views while they are destroyed; either view may
    /// be absent.
    /// </summary>
    void CleanUpUIController()
    {
        StopListeningForEvents();
		if (uiController != null) {
            uiController.SafeDestroy();
		}
		if (gameOverViewController != null) {
            gameOverViewController.SafeDestroy();
		}
    }

    /// <summary>
    /// With startGame true it starts a new session and shows the HUD once the world reset finishes,
    /// then calls completion, which may be null.
    /// </summary>
    public void ResetGame(bool startGame = true, UnityAction completion = null)
    {
        CleanUpUIController();
        CameraController.Main().SetHoldCameraTransform(false);
        
        if (startGame)
        {
            StartGame(() =>
            {
                ShowUI(false);
                if (completion != null) completion();
            });
        }
    }
    #endregion
}
