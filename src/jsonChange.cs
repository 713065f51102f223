/*
 * Loads the game's configuration. IReadJson reads an encrypted file, decrypts it through
 * ReceiveNetData and parses it with LitJson, keeping a local copy to fall back on when parsing
 * fails. The parsed values go into the static ListClass list and the static water and piggy-bank
 * ranges, which other scripts read without an instance. Once the tables are filled, it calls the
 * seed store, warehouse and record initializers in order, starts the agreement slider, and feeds
 * the SDK's withdraw JSON to the friend, withdraw and welfare panels. The two nickname readers use
 * the same read, decrypt and parse steps for robot entries.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using System;
using System.IO;
using UnityEngine.UI;
//对应自开发json
public class jsonChange : MonoBehaviour
{

    public static jsonChange Instance;

    /// <summary>
    /// Shared by every instance and never cleared here, so each load appends to its lists; a second
    /// ReadJson would add every entry again.
    /// </summary>
    public static ListClass list = new ListClass();
    /// <summary>
    /// Filled by SplitString from General.WaterNum and General.PiggyBank.
    /// </summary>
    public static int WaterNum_min;
    public static int WaterNum_max;
    public static int WaterGetTime;
    public static int saveMoney_min;
    public static int saveMoney_max;
    public static bool _isLoadDataOver = false;
    SeedStore seedstore;
    WareHouse wareHouse;
    InviteFriend inviteFriend;
    WithDraw withDraw;
    PersonWelfare personWelfare;
    WithDrawHis withDrawHis;
    EnemyDynamic enemydynamic;
    RecordJson recordJson;
    public void Awake()
    {
        // Every lookup by name runs in Awake, so each of these objects must be in the scene by
        // then. A missing one makes GameObject.Find return null, and the GetComponent call then
        // throws.
        Instance = this;
        seedstore = GameObject.Find("SeedStore").GetComponent<SeedStore>();
        wareHouse = GameObject.Find("WareHouse").GetComponent<WareHouse>();
        inviteFriend = GameObject.Find("InviteFriend").GetComponent<InviteFriend>();
        withDraw = GameObject.Find("WithDraw").GetComponent<WithDraw>();
        personWelfare = GameObject.Find("Welfare").GetComponent<PersonWelfare>();
        withDrawHis = GameObject.Find("WithDrawHis").GetComponent<WithDrawHis>();
        enemydynamic = GameObject.Find("Dynamic").GetComponent<EnemyDynamic>();
        recordJson = GameObject.Find("Record").GetComponent<RecordJson>();
    }

    public void Start()
    {

    }
    //解析本地json
    public void ReadJson(string path)
    {
        StartCoroutine(IReadJson(path));
    }
    public IEnumerator IReadJson(string path)
    {
        FileInfo jsonFile = new FileInfo(path);
        // A missing file is created empty (and closed) so the reader below does not throw. The empty
        // text then fails to parse and falls through to the cached copy.
        if (!File.Exists(path))
        {
            jsonFile.CreateText().Close();
        }
        StreamReader reader = new StreamReader(path);
        // Yielding a plain object waits one frame before the file is read.
        yield return reader;
        string data_0 = reader.ReadToEnd();
        reader.Close();
        reader.Dispose();
        //来自网络的数据解析path
        string data_1 = ReceiveNetData.Decrypt(data_0);
        JsonData data;
        try
        {
            data = JsonMapper.ToObject(data_1);

            // Reached only when parsing succeeded, so this code writes the cache only with text
            // that parsed. CreateText creates or overwrites the file in either branch.
            FileInfo localFile = new FileInfo(NetInterface.readJsonPathLocal);
            StreamWriter localWrite;
            if (localFile.Exists)
            {
                localWrite = localFile.CreateText();
            }
            else
            {
                localWrite = localFile.CreateText();
            }
            localWrite.Write(data_0);
            localWrite.Flush();
            localWrite.Dispose();
            localWrite.Close();
        }
        catch (Exception)
        {

            // If no cached file exists yet, this constructor throws and the coroutine ends before
            // any table is filled. A cache that also fails to parse throws from ToObject the same
            // way.
            StreamReader localread = new StreamReader(NetInterface.readJsonPathLocal);
            string str = localread.ReadToEnd();
            localread.Close();
            localread.Dispose();
            data = JsonMapper.ToObject(ReceiveNetData.Decrypt(str));
        }

        for (int i = 0; i < data["data"]["list"]["Appointment"].Count; i++)
        {
            // Only each entry's Money is kept, parsed as an int.
            list.Appointment.Add(int.Parse(data["data"]["list"]["Appointment"][i]["Money"].ToString()));
        }
        for (int i = 0; i < data["data"]["list"]["AppointmentRed"].Count; i++)
        {
            FruitReward _appointment = new FruitReward();
            _appointment.id = data["data"]["list"]["AppointmentRed"][i]["id"].ToString();
            _appointment.total = data["data"]["list"]["AppointmentRed"][i]["total"].ToString();
            _appointment.Money = data["data"]["list"]["AppointmentRed"][i]["Money"].ToString();
            _appointment.AppNum = data["data"]["list"]["AppointmentRed"][i]["AppNum"].ToString();
            list.AppointmentRed.Add(_appointment);
        }
        // The body reads the General object itself, not entry i, so each pass builds the same
        // record and replaces list.General. With any entries, the result is a single General
        // holding those fields.
        for (int i = 0; i < data["data"]["list"]["General"].Count; i++)
        {
            General _general = new General();
            _general.WaterMax = data["data"]["list"]["General"]["WaterMax"].ToString();
            _general.WaterNum = data["data"]["list"]["General"]["WaterNum"].ToString();
            _general.GenerateWater = data["data"]["list"]["General"]["GenerateWater"].ToString();
            _general.WateringNum = data["data"]["list"]["General"]["WateringNum"].ToString();
            _general.WaterProportion = data["data"]["list"]["General"]["WaterProportion"].ToString();
            _general.FruitProportion = data["data"]["list"]["General"]["FruitProportion"].ToString();
            _general.StealTimes = data["data"]["list"]["General"]["StealTimes"].ToString();
            _general.TreeRatio_1 = data["data"]["list"]["General"]["TreeRatio_1"].ToString();
            _general.TreeRatio_2 = data["data"]["list"]["General"]["TreeRatio_2"].ToString();
            _general.TreeRatio_3 = data["data"]["list"]["General"]["TreeRatio_3"].ToString();
            _general.StealFWRatio = data["data"]["list"]["General"]["StealFWRatio"].ToString();
            _general.StealFruitsRatio = data["data"]["list"]["General"]["StealFruitsRatio"].ToString();
            _general.StealWaterRatio = data["data"]["list"]["General"]["StealWaterRatio"].ToString();
            _general.PiggyBank = data["data"]["list"]["General"]["PiggyBank"].ToString();
            _general.FreeGold = data["data"]["list"]["General"]["FreeGold"].ToString();
            _general.FreeWater = data["data"]["list"]["General"]["FreeWater"].ToString();
            _general.FreeSteal = data["data"]["list"]["General"]["FreeSteal"].ToString();
            list.General = _general;

        }
        // These conversions need list.General set by the loop above, and GenerateWater must be a
        // plain integer string.
        WaterGetTime = int.Parse(list.General.GenerateWater.ToString());
        string wn = list.General.WaterNum.ToString();
        string saveMoney = list.General.PiggyBank.ToString();
        //splitring
        SplitString(wn, out WaterNum_min, out WaterNum_max);
        SplitString(saveMoney, out saveMoney_min, out saveMoney_max);

        //是随机数范围
        for (int i = 0; i < data["data"]["list"]["Seed_Shop"].Count; i++)
        {
            Seed_Shop _seeds = new Seed_Shop();
            _seeds.id = data["data"]["list"]["Seed_Shop"][i]["id"].ToString();
            _seeds.SeedName = data["data"]["list"]["Seed_Shop"][i]["SeedName"].ToString();
            _seeds.BuyType = data["data"]["list"]["Seed_Shop"][i]["BuyType"].ToString();
            _seeds.BuyPrice = data["data"]["list"]["Seed_Shop"][i]["BuyPrice"].ToString();
            _seeds.Unlocking = data["data"]["list"]["Seed_Shop"][i]["Unlocking"].ToString();
            _seeds.SellPriceRed = data["data"]["list"]["Seed_Shop"][i]["SellPriceRed"].ToString();
            _seeds.SellPriceGold = data["data"]["list"]["Seed_Shop"][i]["SellPriceGold"].ToString();
            _seeds.ProgressBar = data["data"]["list"]["Seed_Shop"][i]["ProgressBar"].ToString();
            _seeds.Growth = data["data"]["list"]["Seed_Shop"][i]["Growth"].ToString();
            _seeds.FruitsNum = data["data"]["list"]["Seed_Shop"][i]["FruitsNum"].ToString();
            _seeds.GenerateRatio = data["data"]["list"]["Seed_Shop"][i]["GenerateRatio"].ToString();
            _seeds.exp = data["data"]["list"]["Seed_Shop"][i]["exp"].ToString();
            list.Seed_Shop.Add(_seeds);
        }
        for (int i = 0; i < data["data"]["list"]["Level"].Count; i++)
        {
            Level _level = new Level();
            _level.id = data["data"]["list"]["Level"][i]["id"].ToString();
            _level.Exp = data["data"]["list"]["Level"][i]["Exp"].ToString();
            _level.RewardType = data["data"]["list"]["Level"][i]["RewardType"].ToString();
            _level.RewardNum = data["data"]["list"]["Level"][i]["RewardNum"].ToString();
            list.Level.Add(_level);
        }
        for (int i = 0; i < data["data"]["list"]["Props"].Count; i++)
        {
            Props _prop = new Props();
            _prop.id = data["data"]["list"]["Props"][i]["id"].ToString();
            _prop.PropsName = data["data"]["list"]["Props"][i]["PropsName"].ToString();
            _prop.Ratio = data["data"]["list"]["Props"][i]["Ratio"].ToString();
            _prop.PropsFrequency = data["data"]["list"]["Props"][i]["PropsFrequency"].ToString();
            _prop.CountdownOfProps = data["data"]["list"]["Props"][i]["CountdownOfProps"].ToString();
            _prop.Desc = data["data"]["list"]["Props"][i]["Desc"].ToString();
            list.Props.Add(_prop);
        }
        Debug.Log("初始化动态");
        // Robots from the dynamic block are appended to TenRobot, the same list GetDynamicnickName
        // fills.
        JsonData destributeArry = data["data"]["dynamic"]["data"];
        for (int i = 0; i < destributeArry.Count; i++)
        {
            Robot _robot = new Robot();
            _robot.id = int.Parse(destributeArry[i]["id"].ToString());
            _robot.level = destributeArry[i]["level"].ToString();
            _robot.nickname = destributeArry[i]["nickname"].ToString();
            _robot.heat_img = destributeArry[i]["heat_img"].ToString();
            list.TenRobot.Add(_robot);
        }
        Debug.Log("初始化种子");
        // These run only after every table above is filled, in this order: seed store, warehouse,
        // then the saved record.
        seedstore.InitSeed();
        Debug.Log("初始化商店");
        wareHouse.Initwarehouse();
        Debug.Log("初始化后 读json");
        Debug.Log("资源初始化");
        recordJson.ReadJson();
        Debug.Log("初始化后 sdk钱");
        // Starts the agreement screen's loading slider, which hides its background when full.
        getWindow.Instance.isagree(1);
        Debug.Log("初始化后 sdk钱11");
        string strData = NorroBexCallback.Instance.getWithDraw();
        Debug.Log("strData" + strData);
        // One JsonData parsed from the SDK string is handed to all three panels below. A string
        // that is not JSON throws here, and none of them is set up.
        JsonData data_wthdrw = JsonMapper.ToObject(strData);
        Debug.Log("sdk1——1");
        inviteFriend.InitFriendList(data_wthdrw);
        Debug.Log("初始化提现");
        withDraw.InitWithDraw(data_wthdrw);
        Debug.Log("sdk3");
        personWelfare.InitPersonWelfare(data_wthdrw);
        Debug.Log("sdk4");
        NorroBexCallback.Instance.recordMoneyList();
        Debug.Log("初始化后 sdk");
        Debug.Log("加载数据完毕");
    }
    //解析本地json
    public void GetnickName(string path)
    {
        StartCoroutine(IGetnickName(path));

    }
    /// <summary>
    /// Unlike IReadJson there is no fallback: a parse failure throws before the first yield.
    /// </summary>
    public IEnumerator IGetnickName(string path)
    {
        FileInfo jsonFile = new FileInfo(path);
        if (!File.Exists(path))
        {
            jsonFile.CreateText().Close();
        }
        StreamReader reader = new StreamReader(path);
        string data_0 = reader.ReadToEnd();
        reader.Close();
        reader.Dispose();
        string data_1 = ReceiveNetData.Decrypt(data_0);
        JsonData data = JsonMapper.ToObject(data_1);
        // Waits one frame after parsing before the robot is stored.
        yield return data;
        // data["data"] is read as a single object. Each pass reads the same id, level, nickname
        // and heat_img and replaces list.robot, so one robot results.
        for (int i = 0; i < data["data"].Count; i++)
        {
            Robot _robot = new Robot();
            _robot.id = int.Parse(data["data"]["id"].ToString());
            _robot.level = data["data"]["level"].ToString();
            _robot.nickname = data["data"]["nickname"].ToString();
            _robot.heat_img = data["data"]["heat_img"].ToString();
            list.robot = _robot;
        }
    }
    /// <summary>
    /// Synchronous reader that takes a list under data.list and appends every entry to TenRobot, so
    /// repeated calls add the same robots again.
    /// </summary>
    public void GetDynamicnickName(string path)
    {
        FileInfo jsonFile = new FileInfo(path);
        if (!File.Exists(path))
        {
            jsonFile.CreateText().Close();
        }
        StreamReader reader = new StreamReader(path);
        string data_0 = reader.ReadToEnd();
        reader.Close();
        reader.Dispose();
        //来自网络的数据解析path
        string data_1 = ReceiveNetData.Decrypt(data_0);
        JsonData data = JsonMapper.ToObject(data_1);
        for (int i = 0; i < data["data"]["list"].Count; i++)
        {
            Robot _robot = new Robot();
            _robot.id = int.Parse(data["data"]["list"][i]["id"].ToString());
            _robot.level = data["data"]["list"][i]["level"].ToString();
            _robot.nickname = data["data"]["list"][i]["nickname"].ToString();
            _robot.heat_img = data["data"]["list"][i]["heat_img"].ToString();
            list.TenRobot.Add(_robot);
        }
    }
    /// <summary>
    /// Splits on the comma, then strips the leading '[' from the first part and the trailing ']'
    /// from the second. For example, "[3,8]" becomes "[3" and "8]", so min is 3 and max is 8. Text
    /// without a comma or without the brackets throws from the indexing or from int.Parse.
    /// </summary>
    public void SplitString(string sss, out int min, out int max)
    {
        string[] strwn = sss.Split(',');
        string[] strMin = strwn[0].Split('[');
        string[] strMax = strwn[1].Split(']');
        min = int.Parse(strMin[1]);
        max = int.Parse(strMax[0]);
    }

    public void Update()
    {

    }
}
