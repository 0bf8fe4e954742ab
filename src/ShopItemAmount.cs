/// <summary>
/// Coins and gems ("nuts") given by each store pack.
/// </summary>
[System.Serializable]
public class ShopItemAmount
{
    public int coinBox1;
    public int coinBox2;
    public int coinBox3;
    public int coinBox4;

    public int nutBox1;
    public int nutBox2;
    public int nutBox3;
    public int nutBox4;
}
