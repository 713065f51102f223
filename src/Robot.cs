/// <summary>
/// 机器人邻居
/// </summary>
public class Robot
{
    public int id;
    public string level;
    public string nickname;
    public string heat_img;
}
