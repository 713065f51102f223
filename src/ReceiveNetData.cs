using System;
using System.Collections;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

/// <summary>
/// On "GetData": fetches the config from the server, decrypts server answers and picks the
/// neighbour to visit.
/// </summary>
public class ReceiveNetData : MonoBehaviour
{
    private jsonChange jschange;

    void Awake()
    {
        jschange = GameObject.Find("Main Control").GetComponent<jsonChange>();
    }

    void Start()
    {
        StartCoroutine(GetConfig());
    }

    /// <summary>
    /// Writes the server's answer to a file and hands it to jsonChange. A failed fetch writes an
    /// empty file, which fails to parse, so jsonChange falls back to its cached copy.
    /// </summary>
    IEnumerator GetConfig()
    {
        WWW www = new WWW(NetInterface.configUrl);
        yield return www;
        string path = Application.persistentDataPath + "/config_net.txt";
        if (string.IsNullOrEmpty(www.error))
        {
            File.WriteAllText(path, www.text);
        }
        else
        {
            Debug.Log("获取配置失败:" + www.error);
            File.WriteAllText(path, "");
        }
        jschange.ReadJson(path);
    }

    /// <summary>
    /// AES-128 (ECB, PKCS7) over Base64 text, key NetInterface.aesKey. Never throws: text it
    /// cannot decrypt, or that decrypts to nothing, comes back as "解密失败", which is not JSON.
    /// </summary>
    public static string Decrypt(string str)
    {
        try
        {
            byte[] data = Convert.FromBase64String(str);
            using (Aes aes = Aes.Create())
            {
                aes.Key = Encoding.UTF8.GetBytes(NetInterface.aesKey);
                aes.Mode = CipherMode.ECB;
                aes.Padding = PaddingMode.PKCS7;
                string text = Encoding.UTF8.GetString(aes.CreateDecryptor().TransformFinalBlock(data, 0, data.Length));
                // LitJson reads empty or blank text without an error, so that counts as a failure too.
                if (text.Trim().Length > 0)
                {
                    return text;
                }
            }
        }
        catch (Exception e)
        {
            Debug.Log("解密失败:" + e.Message);
        }
        return "解密失败";
    }

    /// <summary>
    /// 随机选一个机器人邻居 from the config's robots, for ChangeScene.Visit to show.
    /// </summary>
    public void visit()
    {
        jsonChange.list.robot = jsonChange.list.TenRobot[UnityEngine.Random.Range(0, jsonChange.list.TenRobot.Count)];
    }
}
