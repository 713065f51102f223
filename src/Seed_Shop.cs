/// <summary>
/// 种子商店的一行. BuyType: 1 金币, 2 红包, 3 看视频. Unlocking: "None", "-1" (看视频解锁) or a level.
/// </summary>
public class Seed_Shop
{
    public string id;
    public string SeedName;
    public string BuyType;
    public string BuyPrice;
    public string Unlocking;
    public string SellPriceRed;
    public string SellPriceGold;
    public string ProgressBar;
    public string Growth;
    public string FruitsNum;
    public string GenerateRatio;
    public string exp;
}
