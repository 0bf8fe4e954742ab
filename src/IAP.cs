/*
 * Describes a store product for Unity IAP: its id, its product type and the coins or gems it
 * grants. The static instances take their amounts from the GameVariables shop items when IAP's
 * static fields initialize. The GameVariables singleton must therefore be reachable by the first
 * use of any of them. Gem boxes use the nutBox amounts, and the unlock-everything product is
 * non-consumable and grants no currency.
 */
using UnityEngine;
using UnityEngine.Purchasing;


class IAP
{
    public string identifier;
    public ProductType type;

    public int coinAmount;
    public int gemAmount;

    public IAP(string identifier, int coinAmount, int gemAmount, ProductType type = ProductType.Consumable)
    {
        this.identifier = identifier;
        this.type = type;
        this.gemAmount = gemAmount;
        this.coinAmount = coinAmount;
    }

    /// <summary>
    /// Registers only the id and type; the amounts stay on this object.
    /// </summary>
    public void AddToBuilder(ConfigurationBuilder builder)
    {
        builder.AddProduct(identifier, type);
    }

    public static IAP CoinBox1 = new IAP("coinbox1", Singleton<GameVariables>.Instance.shopItems.coinBox1, 0);
    public static IAP CoinBox2 = new IAP("coinbox2", Singleton<GameVariables>.Instance.shopItems.coinBox2, 0);
    public static IAP CoinBox3 = new IAP("coinbox3", Singleton<GameVariables>.Instance.shopItems.coinBox3, 0);
    public static IAP CoinBox4 = new IAP("coinbox4", Singleton<GameVariables>.Instance.shopItems.coinBox4, 0);

    public static IAP GemsBox1 = new IAP("gembox1", 0, Singleton<GameVariables>.Instance.shopItems.nutBox1);
    public static IAP GemsBox2 = new IAP("gembox2", 0, Singleton<GameVariables>.Instance.shopItems.nutBox2);
    public static IAP GemsBox3 = new IAP("gembox3", 0, Singleton<GameVariables>.Instance.shopItems.nutBox3);
    public static IAP GemsBox4 = new IAP("gembox4", 0, Singleton<GameVariables>.Instance.shopItems.nutBox4);

    public static IAP PayToWin = new IAP("unlockeverything", 0, 0, ProductType.NonConsumable);
}
