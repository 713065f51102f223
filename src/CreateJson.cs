/*
 * Loads a LitJson config file into class-wide static lists and turns the first General entry's
 * WaterNum text into the static WaterNum_min and WaterNum_max pair, which every reader sees after
 * the last ReadJson call. Awake registers the singleton and builds three paths under the data
 * folder; ReadJson reads whatever path it is passed. SaveToLocal separately writes a small JSON
 * text into the streaming assets folder.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using System.Json;
using Newtonsoft.Json.Linq;
using System.Text;

public class CreateJson : MonoBehaviour
{
    public static CreateJson Instance;  //单例模式
    public static List<General> listGeneral = new List<General>();
    public static List<Seed_Shop> listSeed = new List<Seed_Shop>();
    public static List<Level> listLevel = new List<Level>();
    public static List<Props> listProps = new List<Props>();
    public static int WaterNum_min;
    public static int WaterNum_max;
    private string readPath;
    private string writePath;
    private string nicknamePath;
    public void Awake()
    {

        Instance = this;
        readPath = Application.dataPath + "/json/Config.json";
        writePath = Application.dataPath + "/json/form.json";
        nicknamePath = Application.dataPath + "/json/Nickname.json";
    }
    // Start is called before the first frame update
    public void Start()
    {       
    }
    /// <summary>
    /// 只读取配置文件
    /// </summary>
    public void ReadJson(string path)
    {
        StreamReader sr = new StreamReader(path);
        string data = sr.ReadToEnd();
        sr.Close();
        sr.Dispose();
        LitJson.JsonData dataPerson = LitJson.JsonMapper.ToObject(data);
        // Cleared first so that repeated calls do not stack entries from earlier files.
        listGeneral.Clear();
        for (int i = 0; i < dataPerson["General"].Count; i++)
        {
            new General().WaterNum = dataPerson["General"][i]["WaterNum"].ToString();
        }

        // Only the first General entry is parsed, so the list must hold at least one entry or the
        // index throws.
        string strA = listGeneral[0].WaterNum.ToString();
        SplitString(strA, out WaterNum_min, out WaterNum_max);
    }
    /// <summary>
    /// 截取字符串
    /// </summary>
    /// <param name="sss">需要截取的字符串</param>
    /// <param name="min">最小数值</param>
    /// <param name="max">最大数值</param>
    public void SplitString(string sss, out int min, out int max)
    {
        string[] words = sss.Split(new Char[] { ',' });  //逗号拆分
        string[] words1 = words[0].Split(new Char[] { '[' });
        string[] words2 = words[1].Split(new Char[] { ']' });
        min = int.Parse(words1[1]);
        max = int.Parse(words2[0]);
    }
    public void SaveToLocal()
    {
        string json = "111,222";
        string path = Application.streamingAssetsPath + "/Json.json";
        // A StreamWriter opened on a path replaces any file already there.
        StreamWriter sw = new StreamWriter(path);
        // A JsonData wrapping a string serializes as a quoted JSON string, so the text written
        // first is "111,222" in quotes, not an array.
        string txt = new LitJson.JsonData(json).ToJson();
        JsonObject jsonObj = new JsonObject();
        byte[] bytes = Encoding.ASCII.GetBytes(txt.ToCharArray());
        sw.Write(txt);
        jsonObj.Save(sw);
        sw.Close();
        Debug.Log("储存成功");
    }
}
