/// <summary>
/// 道具
/// </summary>
public class Props
{
    /// <summary>
    /// Each field holds the config's text as read; no value is converted here.
    /// </summary>
    public string id;
    public string PropsName;
    public string Ratio;
    public string PropsFrequency;
    public string CountdownOfProps;
    public string Desc;
}
