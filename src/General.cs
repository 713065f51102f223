/// <summary>
/// 通用配置. Ranges such as WaterNum and PiggyBank are written "[a,b]".
/// </summary>
public class General
{
    public string WaterMax;
    public string WaterNum;
    public string GenerateWater;
    public string WateringNum;
    public string WaterProportion;
    public string FruitProportion;
    public string StealTimes;
    public string TreeRatio_1;
    public string TreeRatio_2;
    public string TreeRatio_3;
    public string StealFWRatio;
    public string StealFruitsRatio;
    public string StealWaterRatio;
    public string PiggyBank;
    public string FreeGold;
    public string FreeWater;
    public string FreeSteal;

    /// <summary>
    /// Every General made is added to CreateJson.listGeneral, in the order made.
    /// </summary>
    public General()
    {
        CreateJson.listGeneral.Add(this);
    }
}
