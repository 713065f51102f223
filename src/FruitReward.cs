/// <summary>
/// 集果实领红包: fruit id, the fruit total that fills the row, its Money and the AppNum a video adds.
/// </summary>
public class FruitReward
{
    public string id;
    public string total;
    public string Money;
    public string AppNum;
}
