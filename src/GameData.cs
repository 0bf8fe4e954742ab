using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// The saved game state: wallet, purchases, played sessions, missions, skinner boxes, shown ads
/// and the tutorial flag. Loaded on first use from a file under Application.persistentDataPath
/// and written back by Save(), both through PersistenceController (BinaryFormatter), so every
/// type held here must be [Serializable].
/// </summary>
[Serializable]
public class GameData
{
    public delegate void WalletValueChanged(GameCurrencyWallet wallet);
    public delegate void GameLevelChanged(GameLevel level);

    public static event WalletValueChanged OnWalletValueChanged;
    public static event GameLevelChanged OnGameLevelChanged;

    private static string fileName = "gamedata.dat";

    private static GameData _instance;

    public PersistedDateTime dateInstalled;
    public string selectedLevel;
    public EquippedUpgrades equippedUpgrades;
    public bool hasPayedToUnlockEverything;
    public MissionManager missionManager;
    public RemoteGameVariables remoteGameVariables;
    public SkinnerBoxHistory skinnerBoxHistory;
    public List<GameSession> gameSessions;

    [SerializeField]
    private GameCurrencyWallet wallet;
    [SerializeField]
    private GameCurrencyPurchaseHistory purchaseHistory;
    [SerializeField]
    private List<ShownAd> shownAds;
    [SerializeField]
    private bool hasShownTutorial;

    public static GameData Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = Load(FilePath());
            }
            return _instance;
        }
    }

    public bool HasShownTutorial
    {
        get { return hasShownTutorial; }
        set { hasShownTutorial = value; }
    }

    static string FilePath()
    {
        return Path.Combine(Application.persistentDataPath, fileName);
    }

    static GameData Load(string path)
    {
        GameData data = PersistenceController.LoadAndDeserialize(path) as GameData;
        if (data == null)
        {
            data = NewGameData();
            // Saved at once so the install date stays the same on the next launch.
            PersistenceController.SaveData(path, data);
        }
        return data;
    }

    static GameData NewGameData()
    {
        GameData data = new GameData();
        data.dateInstalled = PersistedDateTime.Now();
        data.wallet = new GameCurrencyWallet();
        data.selectedLevel = GameLevel.WoodsZone1.identifier;
        data.equippedUpgrades = EquippedUpgrades.DefaultValue();
        data.purchaseHistory = new GameCurrencyPurchaseHistory();
        data.gameSessions = new List<GameSession>();
        data.skinnerBoxHistory = new SkinnerBoxHistory();
        data.shownAds = new List<ShownAd>();
        data.missionManager = new MissionManager();
        return data;
    }

    public void Save()
    {
        PersistenceController.SaveData(FilePath(), this);
    }

    #region Wallet

    public GameCurrencyWallet GetWallet()
    {
        return wallet;
    }

    /// <summary>
    /// Adds the amounts to the wallet; negative amounts spend.
    /// </summary>
    public void UpdateWallet(int coins, int gems)
    {
        wallet.coins += coins;
        wallet.gems += gems;

        if (OnWalletValueChanged != null)
        {
            OnWalletValueChanged(wallet);
        }

        Save();
    }

    #endregion

    #region Purchases

    /// <summary>
    /// Spends each item's coin and gem cost and records the purchase, not yet consumed.
    /// </summary>
    public void PurchaseItems(List<GameCurrencyPurchasableItem> items)
    {
        int coins = 0;
        int gems = 0;
        foreach (GameCurrencyPurchasableItem item in items)
        {
            coins += item.costCoins;
            gems += item.costGems;

            GameCurrencyPurchase purchase = new GameCurrencyPurchase();
            purchase.tag = item.tag;
            purchase.dateOfPurchase = PersistedDateTime.Now();
            purchase.hasConsumed = false;
            purchaseHistory.purchases.Add(purchase);
        }

        UpdateWallet(-coins, -gems);
    }

    /// <summary>
    /// True for an unconsumed purchase with the item's tag, or for anything once everything is
    /// unlocked.
    /// </summary>
    public bool HasPurchasedItem(GameCurrencyPurchasableItem item)
    {
        if (hasPayedToUnlockEverything)
        {
            return true;
        }

        return HasUnconsumedPurchase(item.tag);
    }

    public bool HasUnconsumedPurchase(string tag)
    {
        foreach (GameCurrencyPurchase purchase in purchaseHistory.purchases)
        {
            if (purchase.tag == tag && !purchase.hasConsumed)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Marks every purchase of a consumable item (the pre-game powers) as consumed.
    /// </summary>
    public void MarkConsumablePurchasedItems()
    {
        bool changed = false;
        foreach (GameCurrencyPurchase purchase in purchaseHistory.purchases)
        {
            GameCurrencyPurchasableItem item = GameCurrencyPurchasableItem.ItemForTag(purchase.tag);
            if (item != null && item.isConsumable && !purchase.hasConsumed)
            {
                purchase.hasConsumed = true;
                changed = true;
            }
        }

        if (changed)
        {
            Save();
        }
    }

    public void UnlockEverything()
    {
        hasPayedToUnlockEverything = true;
        Save();
    }

    #endregion

    #region Skinner box

    /// <summary>
    /// Records the box as opened now and pays its reward into the wallet.
    /// </summary>
    public void OpenSkinnerBox(SkinnerBox box)
    {
        box.dateOpened = PersistedDateTime.Now();
        skinnerBoxHistory.openedBoxes.Add(box);
        skinnerBoxHistory.freeBoxAvailable = false;

        // Saves as well.
        UpdateWallet(box.coinsReward, box.gemsReward);
    }

    public void ResetSkinnerBox()
    {
        skinnerBoxHistory.freeBoxAvailable = true;
        Save();
    }

    #endregion

    #region Sessions

    /// <summary>
    /// Appends the finished session and credits what it collected to the wallet.
    /// </summary>
    public void AppendGameSession(GameSession session)
    {
        gameSessions.Add(session);
        UpdateWallet(session.coinsCollected, session.gemsCollected);
    }

    /// <summary>
    /// The highest-numbered checkpoint of the level in the saved sessions, or null if none.
    /// </summary>
    public Checkpoint LastCheckpointForLevel(string levelID)
    {
        Checkpoint last = null;
        foreach (GameSession session in gameSessions)
        {
            if (session.checkPoints == null)
                continue;

            foreach (Checkpoint checkpoint in session.checkPoints)
            {
                if (checkpoint.levelID == levelID && (last == null || checkpoint.number > last.number))
                {
                    last = checkpoint;
                }
            }
        }
        return last;
    }

    #endregion

    public List<ShownAd> GetShownAds()
    {
        return shownAds;
    }
}
