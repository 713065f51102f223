using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LitJson;

/// <summary>
/// Saves DataManager's game state as JSON in the SDK's record store (saveRecord/getRecord) and
/// puts it back on screen, with the daily resets judged by the SDK's time.
/// </summary>
public class RecordJson : MonoBehaviour
{
    public static RecordJson Instance;

    public GameObject m_YinDaoPage;       //新手引导遮罩(挂PersonYinDao的物体),在0,0,0显示,0,3000,0隐藏
    public Text userID;                   //玩家昵称

    //存档在SDK里的键
    const string RecordKey = "DataManager";
    //收集有礼每天可看视频次数(配置里没有这个值)
    const int AdNumPerDay = 5;

    SeedStore seedStore;
    WareHouse wareHouse;
    /// <summary>
    /// False until ReadJson has put the saved game back, and again while it does. Saves in that
    /// time are skipped so a saved game is never overwritten with the starting values.
    /// </summary>
    bool isLoaded = false;

    void Awake()
    {
        Instance = this;
        seedStore = GameObject.Find("SeedStore").GetComponent<SeedStore>();
        wareHouse = GameObject.Find("WareHouse").GetComponent<WareHouse>();
    }

    //保存数据
    public void SaveToLocal()
    {
        if (!isLoaded)
        {
            Debug.Log("存档未读取,不保存");
            return;
        }
        Dictionary<string, object> record = new Dictionary<string, object>();
        record["TotalMoney"] = DataManager.TotalMoney;
        record["TotalWater"] = DataManager.TotalWater;
        record["TotalGlod"] = DataManager.TotalGlod;
        record["TotalRedBag"] = DataManager.TotalRedBag;
        record["_GuoShiNum"] = DataManager._GuoShiNum;
        record["level"] = DataManager.level;
        record["Exp"] = DataManager.Exp;
        record["_isHavaTree"] = DataManager._isHavaTree;
        record["treeId"] = DataManager.treeId;
        record["treeIdPic"] = DataManager.treeIdPic;
        record["treeSlider"] = DataManager.treeSlider;
        record["getTree"] = DataManager.getTree;
        record["isPlay"] = DataManager.isPlay;
        record["isvideoLock"] = DataManager.isvideoLock;
        record["isPlant"] = DataManager.isPlant;
        record["collectFruitNum"] = DataManager.collectFruitNum;
        record["isCollect"] = DataManager.isCollect;
        record["rewardTotalMoney"] = DataManager.rewardTotalMoney;
        record["adNumPerDay"] = DataManager.adNumPerDay;
        record["recordStealTimes"] = DataManager.recordStealTimes;
        record["Steal_two"] = DataManager.Steal_two;
        record["saveMoney"] = DataManager.saveMoney;
        record["saveMoneyWithdraw"] = DataManager.saveMoneyWithdraw;
        record["timeRewardFlag"] = DataManager.timeRewardFlag;
        record["timeRewardDays"] = DataManager.timeRewardDays;
        record["YinDaoId"] = DataManager.YinDaoId;
        record["IsOverYinDao"] = DataManager.IsOverYinDao;
        // A date never set is kept as "", which differs from every day like a new day does.
        record["saveDate"] = DataManager.saveDate ?? "";
        record["dateDay"] = DataManager.dateDay ?? "";
        record["recordStealDay"] = DataManager.recordStealDay ?? "";
        string json = JsonMapper.ToJson(record);
        Debug.Log("SaveToLocal:" + json);
        NorroBexCallback.Instance.saveRecord(json, RecordKey);
    }

    /// <summary>
    /// Reads the saved game back (nothing saved yet: the starting values stand), applies the daily
    /// rules and shows it all. Runs at start after the seed shop and storehouse are built, and
    /// again from the test panel, so every step can run more than once.
    /// </summary>
    public void ReadJson()
    {
        isLoaded = false;
        string json = NorroBexCallback.Instance.getRecord(RecordKey);
        Debug.Log("ReadJson:" + json);
        if (!string.IsNullOrEmpty(json))
        {
            JsonData data = JsonMapper.ToObject(json);
            DataManager.TotalMoney = (double)data["TotalMoney"];
            DataManager.TotalWater = (double)data["TotalWater"];
            DataManager.TotalGlod = (double)data["TotalGlod"];
            DataManager.TotalRedBag = (double)data["TotalRedBag"];
            DataManager.level = (int)data["level"];
            DataManager.Exp = (double)data["Exp"];
            DataManager._isHavaTree = (bool)data["_isHavaTree"];
            DataManager.treeId = (int)data["treeId"];
            DataManager.treeIdPic = (int)data["treeIdPic"];
            DataManager.treeSlider = (double)data["treeSlider"];
            DataManager.getTree = (bool)data["getTree"];
            DataManager.isPlay = (bool)data["isPlay"];
            DataManager.rewardTotalMoney = (double)data["rewardTotalMoney"];
            DataManager.adNumPerDay = (int)data["adNumPerDay"];
            DataManager.recordStealTimes = (int)data["recordStealTimes"];
            DataManager.Steal_two = (int)data["Steal_two"];
            DataManager.saveMoney = (int)data["saveMoney"];
            DataManager.saveMoneyWithdraw = (int)data["saveMoneyWithdraw"];
            DataManager.timeRewardFlag = (int)data["timeRewardFlag"];
            DataManager.timeRewardDays = (int)data["timeRewardDays"];
            DataManager.YinDaoId = (int)data["YinDaoId"];
            DataManager.IsOverYinDao = (bool)data["IsOverYinDao"];
            DataManager.saveDate = (string)data["saveDate"];
            DataManager.dateDay = (string)data["dateDay"];
            DataManager.recordStealDay = (string)data["recordStealDay"];
            // The lists already have their sizes (Initwarehouse, CollectMoney.Awake), so they are
            // filled in place.
            for (int i = 0; i < data["_GuoShiNum"].Count && i < DataManager._GuoShiNum.Count; i++)
            {
                DataManager._GuoShiNum[i] = (int)data["_GuoShiNum"][i];
            }
            for (int i = 0; i < data["isvideoLock"].Count && i < DataManager.isvideoLock.Count; i++)
            {
                DataManager.isvideoLock[i] = (int)data["isvideoLock"][i];
            }
            for (int i = 0; i < data["isPlant"].Count && i < DataManager.isPlant.Count; i++)
            {
                DataManager.isPlant[i] = (int)data["isPlant"][i];
            }
            for (int i = 0; i < data["collectFruitNum"].Count && i < DataManager.collectFruitNum.Count; i++)
            {
                DataManager.collectFruitNum[i] = (int)data["collectFruitNum"][i];
            }
            for (int i = 0; i < data["isCollect"].Count && i < DataManager.isCollect.Count; i++)
            {
                DataManager.isCollect[i] = (bool)data["isCollect"][i];
            }
        }

        // The timed reward amounts come from the config, once: setTimeRewardStatus and
        // setRewardDisable index them.
        if (DataManager.timeRewardMoney.Count == 0)
        {
            DataManager.timeRewardMoney.AddRange(jsonChange.list.Appointment);
        }

        ControlPanel controlPanel = NorroBexCallback.Instance.controlPanel;
        string today = NorroBexCallback.Instance.calculateTime().ToShortDateString();
        Debug.Log("今天:" + today);

        //新的一天:偷取次数和收集有礼视频次数重置
        if (DataManager.recordStealDay != today)
        {
            DataManager.recordStealTimes = int.Parse(jsonChange.list.General.StealTimes);
            DataManager.adNumPerDay = AdNumPerDay;
            DataManager.recordStealDay = today;
        }

        //储蓄罐:前几天存的金币今天可以提现
        if (DataManager.saveDate != today)
        {
            DataManager.saveMoneyWithdraw += DataManager.saveMoney;
            DataManager.saveMoney = 0;
            DataManager.saveDate = today;
        }
        if (DataManager.saveMoneyWithdraw > 0)
        {
            NorroBexCallback.Instance.setSaveMoneyBtn("领取");
        }
        else
        {
            NorroBexCallback.Instance.setSaveListener();
        }
        NorroBexCallback.Instance.setSaveMoneyText();

        //定时奖励:未预约 / 今天预约 / 之前预约
        if (DataManager.timeRewardDays >= DataManager.timeRewardMoney.Count)
        {
            // Every amount has been claimed; the status calls would index past the list.
            controlPanel.m_Bth_LimitedTimeReward.SetActive(false);
        }
        else if (DataManager.timeRewardFlag != 1)
        {
            NorroBexCallback.Instance.setTimeRewardStatus("立即预约");
        }
        else if (DataManager.dateDay == today)
        {
            NorroBexCallback.Instance.setRewardDisable();
        }
        else
        {
            NorroBexCallback.Instance.setTimeRewardStatus("立即领取");
        }

        //金币 红包 等级
        controlPanel.m_TotalRed.text = DataManager.TotalRedBag.ToString();
        controlPanel.m_TotalGlod.text = DataManager.TotalGlod.ToString();
        controlPanel.ShowLevel(DataManager.level);

        //果树
        growthTree growthtree = growthTree.Instance;
        seedStore.isHavaTree = DataManager._isHavaTree;
        growthTree.isPlay = DataManager.isPlay;
        growthtree.getTree = DataManager.getTree;
        // sellTree harvests only when this reads exactly 100.
        growthtree.shitGrowthNum = (float)DataManager.treeSlider;
        seedStore.Tree.enabled = DataManager._isHavaTree;
        growthtree.m_growthSlider.gameObject.SetActive(DataManager._isHavaTree);
        if (DataManager._isHavaTree)
        {
            seedStore.treeId = DataManager.treeId;
            // Stage -1 (a growth value between the stages) has no picture.
            if (DataManager.treeIdPic >= 0)
            {
                seedStore.TreePic(DataManager.treeId, DataManager.treeIdPic);
            }
            growthtree.CalculateGrowthNum((float)DataManager.treeSlider);
        }

        //仓库
        wareHouse.Initwarehouse();
        wareHouse.SetFruitsNum();

        //种子商店
        seedStore.ResetSeedBut();

        //收集有礼:行只建一次,之后由CollectMoney自己更新
        if (CollectMoney.Instance.m_Content.transform.childCount == 0)
        {
            CollectMoney.Instance.InitFruitReward();
        }
        CollectMoney.Instance.SetDrawMoneyAmount((DataManager.rewardTotalMoney / 100f).ToString(), DataManager.adNumPerDay.ToString());

        //昵称
        JsonData user = JsonMapper.ToObject(NorroBexCallback.Instance.getUserInfo());
        if (user.ContainsKey("wx_nickname"))
        {
            userID.text = user["wx_nickname"].ToString();
        }

        //新手引导
        if (controlPanel.InYinDao())
        {
            m_YinDaoPage.transform.localPosition = new Vector3(0, 0, 0);
            // ChangeYinDao(i) moves on from step i, and YinDaoId records the i whose move the game
            // is at, so it is replayed. Not started (0) begins at -1. Step 5 points into the
            // single-sell window, which a restart closed, so it goes back to opening the storehouse.
            int step = DataManager.YinDaoId;
            if (step == 0)
            {
                step = -1;
            }
            else if (step == 5)
            {
                step = 4;
            }
            Debug.Log("引导继续:" + step);
            PersonYinDao.Instance.ChangeYinDao(null, step);
        }
        else
        {
            m_YinDaoPage.transform.localPosition = new Vector3(0, 3000, 0);
        }

        isLoaded = true;
        // Stores what the daily rules changed.
        SaveToLocal();
    }
}
