/*
 * Holds the game's tuning values and applies remotely configured shop prices. RemoteGameVariables
 * reads six saw prices and six costume prices from Unity's RemoteSettings when it is constructed.
 * LoadPrices then writes them onto the matching purchasable items, saws as gem costs and costumes
 * as coin costs. GameVariables is a singleton whose inspector-grouped fields are read by gameplay,
 * UI and animation code. On Start it waits a frame and subscribes to RemoteSettings.Updated; the
 * first update rebuilds the prices, stores them on GameData, saves and applies them.
 * HumanAppearanceController shows, in the editor, the child models matching the chosen appearance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Serializable so the instance stored on GameData.Instance.remoteGameVariables can be serialized
/// along with it.
/// </summary>
[System.Serializable]
public class RemoteGameVariables
{
    //saws
    public bool goldSawAvailable;
    public int sawPriceWoodChipper;
    public int sawPriceDoubleBlade;
    public int sawPriceSword;
    public int sawPriceTron;
    public int sawPriceJackHammer;
    public int sawPriceElectric;

    //costumes
    public int costumePricePirate;
    public int costumePriceCyborg;
    public int costumePriceFrakenstein;
    public int costumePriceNude;
    public int costumePriceSadClown;
    public int costumePricestegoSawrus;

    private static Dictionary<string, string> sawKeys = new Dictionary<string, string> {{SawBlade.WoodChipper.identifier, "SawPriceWoodChipper"}, {SawBlade.DoubleBlade.identifier, "SawPriceDoubleBlade"}, { SawBlade.JackHammer.identifier, "SawPriceJackhammer" }, {SawBlade.Sword.identifier, "SawPriceSword"}, {SawBlade.Tron.identifier, "SawPriceTron"}, { SawBlade.Electric.identifier, "SawPriceElectric" } };
    private static Dictionary<string, string> costumeKeys = new Dictionary<string, string>{ {CharacterCostume.Pirate.identifier, "CostumePricePirate"}, {CharacterCostume.Cyborg.identifier, "CostumePriceCyborg"}, { CharacterCostume.Frankenstein.identifier, "CostumePriceFrankenstein" }, {CharacterCostume.Nude.identifier, "CostumePriceNude"}, { CharacterCostume.SadClown.identifier, "CostumePriceSadClown" }, {CharacterCostume.StegoSawRus.identifier, "CostumePriceStegoSawRus"} };

    /// <summary>
    /// Each string is the exact, case-sensitive RemoteSettings key, which does not always match the
    /// field name: sawPriceJackHammer reads "SawPriceJackhammer" and costumePriceFrakenstein reads
    /// "CostumePriceFrankenstein". RemoteSettings.GetInt returns 0 for a key it does not have, so a
    /// missing key becomes a price of 0 once LoadPrices runs.
    /// </summary>
    public RemoteGameVariables(bool loadFromRemote)
    {
        sawPriceWoodChipper = RemoteSettings.GetInt("SawPriceWoodChipper");
        sawPriceDoubleBlade = RemoteSettings.GetInt("SawPriceDoubleBlade");
        sawPriceSword = RemoteSettings.GetInt("SawPriceSword");
        sawPriceTron = RemoteSettings.GetInt("SawPriceTron");
        sawPriceJackHammer = RemoteSettings.GetInt("SawPriceJackhammer");
        sawPriceElectric= RemoteSettings.GetInt("SawPriceElectric");

        costumePricePirate = RemoteSettings.GetInt("CostumePricePirate");
        costumePriceCyborg = RemoteSettings.GetInt("CostumePriceCyborg");
        costumePriceFrakenstein = RemoteSettings.GetInt("CostumePriceFrankenstein");
        costumePriceNude = RemoteSettings.GetInt("CostumePriceNude");
        costumePriceSadClown = RemoteSettings.GetInt("CostumePriceSadClown");
        costumePricestegoSawrus = RemoteSettings.GetInt("CostumePriceStegoSawRus");
    }

    /// <summary>
    /// Pushes the values read by the constructor onto the shop items, so it must run after
    /// construction. Saws set only costGems and costumes set only costCoins, leaving the other
    /// currency untouched. Each item is looked up by the identifier of its SawBlade or
    /// CharacterCostume entry.
    /// </summary>
    public void LoadPrices()
    {
        GameCurrencyPurchasableItem.ItemForTag(SawBlade.WoodChipper.identifier).costGems = sawPriceWoodChipper;
        GameCurrencyPurchasableItem.ItemForTag(SawBlade.DoubleBlade.identifier).costGems = sawPriceDoubleBlade;
        GameCurrencyPurchasableItem.ItemForTag(SawBlade.JackHammer.identifier).costGems = sawPriceJackHammer;
        GameCurrencyPurchasableItem.ItemForTag(SawBlade.Sword.identifier).costGems = sawPriceSword;
        GameCurrencyPurchasableItem.ItemForTag(SawBlade.Tron.identifier).costGems = sawPriceTron;
        GameCurrencyPurchasableItem.ItemForTag(SawBlade.Electric.identifier).costGems = sawPriceElectric;

        GameCurrencyPurchasableItem.ItemForTag(CharacterCostume.Pirate.identifier).costCoins = costumePricePirate;
        GameCurrencyPurchasableItem.ItemForTag(CharacterCostume.Cyborg.identifier).costCoins = costumePriceCyborg;
        GameCurrencyPurchasableItem.ItemForTag(CharacterCostume.Frankenstein.identifier).costCoins = costumePriceFrakenstein;
        GameCurrencyPurchasableItem.ItemForTag(CharacterCostume.Nude.identifier).costCoins = costumePriceNude;
        GameCurrencyPurchasableItem.ItemForTag(CharacterCostume.SadClown.identifier).costCoins = costumePriceSadClown;
        GameCurrencyPurchasableItem.ItemForTag(CharacterCostume.StegoSawRus.identifier).costCoins = costumePricestegoSawrus;
    }
}

[System.Serializable]
public class GameVariables : Singleton<GameVariables>
{
    /// <summary>
    /// Set in the inspector; the prices fetched at runtime are stored on GameData, not in this
    /// field.
    /// </summary>
    public RemoteGameVariables remoteSettings;

    /// <summary>
    /// Space and Header only group fields in the Unity inspector; their order values put the gap
    /// before the heading.
    /// </summary>
    [Space(order = 0)]
    [Header("Controls", order = 1)]
    public TouchControlsVariables touchControls;

    [Space(order = 0)]
    [Header("Meta", order = 1)]
    public int skinnerBoxTimeInterval;
    public int newLevelReminderInterval;
    public ShopItemAmount shopItems;

    [Space(order = 0)]
    [Header("Loading Screen", order = 1)]
    public float loadingScreenMinDuration;

    [Space(order = 0)]
    [Header("Gameplay", order = 1)]
    public float heightLandImpactShake;
    public float airTimeLandImpactShake;
    public UpgradeGameplayModifers upgradeModifiers;
    public GameplayDifficultyVariables difficulty;
    public RunSpeedVariables runSpeedVariables;
    public ScoreCalculator scoreVariables;
    public EnemyMovementVariables enemyMovement;
    public float nuclearDeathDistance;
    public PowerUpVariables powerUps;
    public SawModeRampParams rampParams;
    public BoostPadParams boostPadParams;
    public BarrelRollAnimationParams boostPadBarrelRollAnimationParams;
    public BarrelRollAnimationParams barrelRollAnimationParams;
    public SawMeterUIParams sawMeterUIParams;    
    public GamePlayUIVariables gamePlayUIVariables;
    public NormalModeGameplayVariables normalModeGameplay;
    public float bubbleShieldRotationDuration;
    public SawModeGameplayVariables sawModeGameplay;
    public SuperSawModeGameplayVariables superSawModeGameplay;
    public SuperSawBladeAnimationParams superSawAnimationParams;
    public SawModeVisuals sawModeVisuals;
    public float laneBoundsSize;

    public MenuUIVariables menuUI;
    public WaynesawHomeScreenFacialAnimation homeScreenFacialAnimation;
    public float coinPickUpSleepFrameDuration;
    public float enemyKillSleepFrameDuration;
    public float sawBladeAnimationDuration;
    public TreeAnimation treeWindAnimation;
    public TreeAnimation homescreenTreeAnimation;
    public EnemyBounceAnimation defaultEnemyBounceAnimation;
    public EnemyBounceAnimation treeEnemyBounceAnimation;
    public EnemyBounceAnimation rockEnemyBounceAnimation;

    [Space(order = 0)]
    [Header("Performance", order = 1)]
    public PerformanceVariables performance;

    [Space(order = 0)]
    [Header("Camera", order = 1)]
    public CameraParams cameraParams;

    /// <summary>
    /// Kept in a field so HandleRemoteUpdate removes the same delegate that was added.
    /// </summary>
    RemoteSettings.UpdatedEventHandler updatedEventHandler;
    private void Start()
    {
        // Runs as a coroutine so the subscription can be delayed by one frame.
        StartCoroutine(FetchRemoteSettings());
    }

    IEnumerator FetchRemoteSettings()
    {
        yield return null;
        //We wait a frame before subscribing to the event. If we subscribe immediately it may fire instantly, since the information was already fetched before we registered.
        updatedEventHandler = HandleRemoteUpdate;
        RemoteSettings.Updated += updatedEventHandler;
    }

    void HandleRemoteUpdate()
    {
        // Unsubscribes first, so only the first Updated event after subscribing rebuilds the
        // prices; later updates are ignored.
        RemoteSettings.Updated -= updatedEventHandler;
        //Save the variables
        GameData.Instance.remoteGameVariables = new RemoteGameVariables(true);
        GameData.Instance.Save(); 
        GameData.Instance.remoteGameVariables.LoadPrices();
    }
}

public class HumanAppearanceController : EditorBehavior
{
    public HumanAppearance appearance;

    //Hardcoded models
    private static string boyscoutModel = "Human_-_Boyscout";
    private static string defaultModel = "Human_-_Default";
    private static string hikerMaleModel = "Human_-_Hiker_-";
    private static string hikerFemaleModel = "Human_-_Hiker_-_Female";
    private static string hikerLumberjackModel = "Human_-_Lumberjack";
    private static string hikerScoutMasterModel = "Human_-_Scoutmaster";
    private static string lumberJackAxeModel = "Lumberjack_Axe";

    /// <summary>
    /// Maps the model names above to the child objects they show. UpdateAppearance indexes it with
    /// those names, so each name it uses must be present or the lookup throws.
    /// </summary>
    Dictionary<string, GameObject> modelDict;

    static List<string> AllModels = new List<string>
    {
        boyscoutModel,
        defaultModel,
        hikerMaleModel,
        hikerFemaleModel,
        hikerLumberjackModel,
        hikerScoutMasterModel,
        lumberJackAxeModel
    };


    /// <summary>
    /// Starts as None, so a controller whose appearance is None triggers no update until the
    /// appearance changes.
    /// </summary>
    HumanAppearance lastAppearanceUpdate = HumanAppearance.None;

    void LoadModelDict()
    {

    }

    public override void SetInitialProperties()
    {
        LoadModelDict();
    }

    public override void EditorUpdate()
    {
        // Updates only when the selection differs from the last one applied, so repeated editor
        // calls cost only a comparison.
        if (appearance != lastAppearanceUpdate)
            UpdateAppearance(appearance);
    }

    void UpdateAppearance(HumanAppearance appearance)
    {
        // Loads the dictionary on demand when SetInitialProperties has not run.
        if (modelDict == null)
            LoadModelDict();

        // Hides every model first, so exactly one appearance stays visible. None leaves
        // everything hidden, because no branch below handles it.
        foreach (GameObject obj in modelDict.Values)
            obj.SetActive(false);

        lastAppearanceUpdate = appearance;

        if (appearance == HumanAppearance.BoyScout)
        {
            modelDict[boyscoutModel].SetActive(true);
        }
        else if (appearance == HumanAppearance.HikerFemale)
        {
            modelDict[hikerFemaleModel].SetActive(true);
        }
        else if (appearance == HumanAppearance.HikerMale)
        {
            modelDict[hikerMaleModel].SetActive(true);
        }
        else if (appearance == HumanAppearance.LumberJack)
        {
            // LumberJack is the one appearance that shows two objects: the body model and a
            // separate axe model.
            modelDict[hikerLumberjackModel].SetActive(true);
            modelDict[lumberJackAxeModel].SetActive(true);
        }
        else if (appearance == HumanAppearance.ScoutMaster)
        {
            modelDict[hikerScoutMasterModel].SetActive(true);
        }
    }
}
