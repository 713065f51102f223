/// <summary>
/// 等级: the exp the level needs and its reward (RewardType 1 or 2, RewardNum).
/// </summary>
public class Level
{
    public string id;
    public string Exp;
    public string RewardType;
    public string RewardNum;
}
