using UnityEngine;

/// <summary>
/// 网络和资源的设置
/// </summary>
public class NetInterface
{
    //Resources 下的图片文件夹
    public static string fruits = "Texture/Fruits";
    //树, 图片名 "0".."24": 5 * 种子 + 阶段
    public static string seedPath = "Texture/Tree";
    public static string moneyPath = "Texture/Money";
    public static string seed = "Texture/Seed";
    public static string ChangeRedBagPath = "Texture/ChangeRedBag";

    /// <summary>
    /// 配置的本地缓存 (still encrypted).
    /// </summary>
    public static string readJsonPathLocal
    {
        get { return Application.persistentDataPath + "/config_local.txt"; }
    }

    /// <summary>
    /// 服务器配置地址. Here the server stand-in's answer file.
    /// </summary>
    public static string configUrl
    {
        get { return "file://" + Application.dataPath + "/../stubs/server/config.txt"; }
    }

    //AES-128 key, 16 ASCII chars
    public static string aesKey = "OrchardConfigKey";
}
