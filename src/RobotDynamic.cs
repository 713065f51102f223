/// <summary>
/// 机器人偷水滴的动态, kept in DataManager.robotDynamicIns; nothing reads it yet.
/// </summary>
public class RobotDynamic
{
}
