/*
 * Runs the main scene's panel. Each frame it writes the gold, red-bag and water totals and the
 * level bar to the UI, counts down the protection time, and drops water onto a free orchard spot
 * on a configured timer. Awake caches the shop, storehouse, invite, withdraw, welfare and history
 * scripts by object name and records where the fly-out images start; Start wires taps through
 * UIEventListener. Watering, the shop and storehouse openers and the guide's last target move
 * PersonYinDao on only when the guide's spotlight rests on that step's target. Video buttons ask
 * NorroBexCallback for a video by location string; the PlayVideoCallBack methods add configured
 * amounts to DataManager, refresh and save, and GetSlider holds a level-up while an unclaimed
 * reward popup is open.
 */
using DG.Tweening;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The main scene's panel on "Panel": its popups and totals, watering, the seed shop and
/// storehouse buttons, level progress and rewards, the video reward callbacks, the fly-outs and the
/// water drops on the player's orchard.
/// </summary>
public class ControlPanel : MonoBehaviour
{
    public GameObject m_seedStore_Par;
    public GameObject m_wareHouse_Par;
    public GameObject m_getLevel_Par;
    public GameObject m_BgPanel;
    public GameObject m_BgPanel_1;
    public GameObject m_NewPersonMoney_Par;
    public GameObject m_drawingMoney_Par;
    public GameObject m_drawFailMoney_Par;
    public GameObject m_drawFailMoneyCollect_Par;
    public GameObject m_drawSuccessMoney_Par;
    public GameObject m_saveMoney;
    public GameObject m_withDraw;
    public GameObject m_LimitedTimeReward;
    public GameObject m_LimitedTimeReward_Par;
    public GameObject m_Bth_LimitedTimeReward;
    public Button m_timeReward;
    public Text m_TotalRed;
    public Text m_TotalGlod;
    public Text m_UserName;
    public RawImage m_UserHead;

    [Header("按钮")]
    public GameObject m_WaterBut;               //浇水按钮
    public GameObject m_SeedStoreBut;           //种子商店按钮
    public GameObject m_WareHouseBut;           //仓库按钮
    public GameObject m_SeedStoreClose;         //种子商店关闭按钮(m_seedStore_Par 内)
    public GameObject m_WareHouseClose;         //仓库关闭按钮(m_wareHouse_Par 内)
    public GameObject m_NewPersonMoneyClose;    //新人红包关闭按钮(m_NewPersonMoney_Par 内)
    public GameObject m_ProtectBut;             //看视频领防护罩按钮
    public GameObject m_DoubleStealBut;         //看视频领双倍偷取按钮
    [Header("弹窗")]
    public GameObject m_FreeGold_Par;           //金币不足弹窗,点弹窗本身关闭
    public GameObject m_FreeGoldBut;            //看视频领金币按钮(m_FreeGold_Par 内)
    public GameObject m_FreeWater_Par;          //水滴不足弹窗,点弹窗本身关闭
    public GameObject m_FreeWaterBut;           //看视频领水滴按钮(m_FreeWater_Par 内)
    public GameObject m_Lock_Par;               //种子解锁弹窗,点弹窗本身关闭
    public Text m_LockText;                     //解锁弹窗的文字(m_Lock_Par 内)
    public GameObject m_getLevelBut;            //看视频领升级奖励按钮(m_getLevel_Par 内)
    public Text m_getLevelText;                 //升级奖励文字(m_getLevel_Par 内)
    [Header("总数")]
    public Text m_TotalWater;                   //水滴总数
    public Text m_Level;                        //等级
    public Slider m_LevelSlider;                //经验进度条(0..1)
    [Header("飞行")]
    public GameObject m_GoldFly;                //飞出的金币图片(起点即其场景位置)
    public GameObject m_RedFly;                 //飞出的红包图片(起点即其场景位置)
    public GameObject m_GoldTarget;             //金币飞向处(金币总数图标)
    public GameObject m_RedTarget;              //红包飞向处(红包总数图标)
    public GameObject m_CollectTarget;          //红包飞向收集有礼处
    /// <summary>
    /// WaterDrop walks these in array order and fills the first one that has no active child.
    /// </summary>
    public GameObject[] m_WaterPlace;           //自己果园上的水滴位置

    // Seconds of protection left, from the protection prop's (防护罩) CountdownOfProps.
    public static float ProtectTime;

    /// <summary>
    /// Filled in Awake with GameObject.Find, which finds only active objects, so these scene
    /// objects must be active when this panel wakes.
    /// </summary>
    private SeedStore seedStore;
    private WareHouse wareHouse;
    private InviteFriend inviteFriend;
    private WithDraw withDraw;
    private PersonWelfare personWelfare;
    private WithDrawHis withDrawHis;
    /// <summary>
    /// The scene positions of the fly images. Fly puts an image back here before and after each
    /// flight, so a flight started while another is running still begins from the same spot.
    /// </summary>
    private Vector3 goldStart;
    private Vector3 redStart;
    /// <summary>
    /// Seconds since the last drop. It is reset to 0 when a drop is due, so any time past the
    /// threshold is dropped, not carried over.
    /// </summary>
    private float waterTime;
    /// <summary>
    /// Lets CloseNewPersonMoney advance the guide only when the popup was opened by guide step 7.
    /// </summary>
    private bool newPersonYinDao;             //新人红包由引导第7步打开

    void Awake()
    {
        seedStore = GameObject.Find("SeedStore").GetComponent<SeedStore>();
        wareHouse = GameObject.Find("WareHouse").GetComponent<WareHouse>();
        inviteFriend = GameObject.Find("InviteFriend").GetComponent<InviteFriend>();
        withDraw = GameObject.Find("WithDraw").GetComponent<WithDraw>();
        personWelfare = GameObject.Find("Welfare").GetComponent<PersonWelfare>();
        withDrawHis = GameObject.Find("WithDrawHis").GetComponent<WithDrawHis>();
        // The start positions are read before the images are hidden.
        goldStart = m_GoldFly.transform.position;
        redStart = m_RedFly.transform.position;
        m_GoldFly.SetActive(false);
        m_RedFly.SetActive(false);
    }

    void Start()
    {
        UIEventListener.Get(m_WaterBut).onClick += Watering;
        UIEventListener.Get(m_SeedStoreBut).onClick += OpenSeedStore;
        UIEventListener.Get(m_WareHouseBut).onClick += OpenWareHouse;
        UIEventListener.Get(m_SeedStoreClose).onClick += CloseSeedStore;
        UIEventListener.Get(m_WareHouseClose).onClick += CloseWareHouse;
        UIEventListener.Get(m_NewPersonMoneyClose).onClick += CloseNewPersonMoney;
        // The guide's eighth target. Taps reach YinDaoLast, which acts only when the guide is
        // stopped on this target.
        UIEventListener.Get(PersonYinDao.Instance.m_YinDao1[7]).onClick += YinDaoLast;
        UIEventListener.Get(m_FreeGoldBut).onClick += delegate { NorroBexCallback.Instance.playNowRewardVideo(false, "freeGold"); };
        UIEventListener.Get(m_FreeWaterBut).onClick += delegate { NorroBexCallback.Instance.playNowRewardVideo(false, "freeWater"); };
        UIEventListener.Get(m_ProtectBut).onClick += delegate { NorroBexCallback.Instance.playNowRewardVideo(false, "Protected"); };
        UIEventListener.Get(m_DoubleStealBut).onClick += delegate { NorroBexCallback.Instance.playNowRewardVideo(false, "DoubleSteal"); };
        // The location is built at tap time. GetSlider has already raised the level before showing
        // the popup, so at level 5 this sends "BagGold_5", and the callback parses it back to the
        // row of the level just reached.
        UIEventListener.Get(m_getLevelBut).onClick += delegate { NorroBexCallback.Instance.playNowRewardVideo(false, "BagGold_" + DataManager.level); };
        // These popups close when the popup object itself is tapped; Hide deactivates whatever
        // object it is given.
        UIEventListener.Get(m_FreeGold_Par).onClick += Hide;
        UIEventListener.Get(m_FreeWater_Par).onClick += Hide;
        UIEventListener.Get(m_Lock_Par).onClick += Hide;
    }

    void Update()
    {
        // Runs every frame, so the totals, the level bar and showRPMoney are refreshed even when
        // nothing changed.
        ShowTotals();
        if (ProtectTime > 0)
        {
            // The value can end slightly below zero after the last frame. Only a value above zero
            // counts as protection.
            ProtectTime -= Time.deltaTime;
        }
        // The drop timer runs only once the config has set WaterGetTime.
        if (jsonChange.WaterGetTime > 0)
        {
            waterTime += Time.deltaTime;
            if (waterTime >= jsonChange.WaterGetTime)
            {
                waterTime = 0;
                // If every water place is occupied, WaterDrop adds nothing and the timer simply
                // starts again.
                WaterDrop();
            }
        }
    }

    void ShowTotals()
    {
        m_TotalRed.text = DataManager.TotalRedBag.ToString();
        m_TotalGlod.text = DataManager.TotalGlod.ToString();
        m_TotalWater.text = DataManager.TotalWater.ToString();
        ShowLevel(DataManager.level);
        NorroBexCallback.Instance.showRPMoney();
    }

    void Hide(GameObject g)
    {
        g.SetActive(false);
    }

    //新手引导中(渠道 app_game001 没有引导)
    public bool InYinDao()
    {
        return !DataManager.IsOverYinDao && NorroBexCallback.Instance.getQuDao() != "app_game001";
    }

    //引导停在第 k 个目标上
    bool AtYinDao(int k)
    {
        // True only while the guide runs and EventPenetrate's target is the RawImage of guide
        // object k.
        return InYinDao() && EventPenetrate.Instance.target == PersonYinDao.Instance.m_YinDao1[k].GetComponent<RawImage>();
    }

    /// <summary>
    /// 浇水
    /// </summary>
    public void Watering(GameObject g)
    {
        // The checks run in a fixed order: no tree, then a tree flagged by DataManager.getTree,
        // then too little water. Each stops before any water is spent.
        if (!seedStore.isHavaTree)
        {
            seedStore.TextMove(4);
            return;
        }
        if (DataManager.getTree)
        {
            seedStore.TextMove(3);
            return;
        }
        // WateringNum is parsed on each tap. For example, with 30 water and a need of 10, watering
        // leaves 20.
        double need = double.Parse(jsonChange.list.General.WateringNum);
        if (DataManager.TotalWater < need)
        {
            m_FreeWater_Par.SetActive(true);
            return;
        }
        // Read before watering: a full tree moves the guide's target on to the tree.
        bool step = AtYinDao(2);
        DataManager.TotalWater -= need;
        ShowTotals();
        // treeGggg saves, the water already spent included.
        if (InYinDao())
        {
            seedStore.treeGgggYinDao();
        }
        else
        {
            seedStore.treeGggg();
        }
        if (step)
        {
            // The step flag was read before watering, so the guide advances even though watering
            // may have moved the spotlight.
            PersonYinDao.Instance.ChangeYinDao(g, 2);
        }
    }

    public void OpenSeedStore(GameObject g)
    {
        m_BgPanel.SetActive(true);
        m_seedStore_Par.SetActive(true);
        // The seed buttons are rebuilt on every opening, so a level or money change since the last
        // visit shows up.
        seedStore.ResetSeedBut();
        if (AtYinDao(0))
        {
            // YinDaoId stays 0: a restart replays the guide from the seed shop button.
            PersonYinDao.Instance.ChangeYinDao(g, 0);
        }
    }

    public void OpenWareHouse(GameObject g)
    {
        m_BgPanel.SetActive(true);
        m_wareHouse_Par.SetActive(true);
        // The sell totals are recomputed each time the storehouse opens.
        wareHouse.ShowTotalSell();
        if (AtYinDao(4))
        {
            // A restart replays ChangeYinDao(4), which opens the storehouse again.
            DataManager.YinDaoId = 4;
            PersonYinDao.Instance.ChangeYinDao(g, 4);
        }
    }

    public void CloseSeedStore(GameObject g)
    {
        m_seedStore_Par.SetActive(false);
        m_BgPanel.SetActive(false);
    }

    public void CloseWareHouse(GameObject g)
    {
        m_wareHouse_Par.SetActive(false);
        m_BgPanel.SetActive(false);
    }

    //引导最后一个目标:结束引导,打开新人红包
    public void YinDaoLast(GameObject g)
    {
        if (AtYinDao(7))
        {
            PersonYinDao.Instance.ChangeYinDao(g, 7);
            newPersonYinDao = true;
            // The popup opens with the flag set, so closing it later advances the guide to step 8.
            m_NewPersonMoney_Par.SetActive(true);
        }
    }

    public void CloseNewPersonMoney(GameObject g)
    {
        m_NewPersonMoney_Par.SetActive(false);
        if (newPersonYinDao)
        {
            newPersonYinDao = false;
            // The flag is cleared first, so a later close of the same popup does not step the
            // guide again.
            PersonYinDao.Instance.ChangeYinDao(g, 8);
        }
    }

    /// <summary>
    /// 刷新提现列表:1 三个列表,2 提现记录,3 邀请好友,4 提现,5 新人福利
    /// </summary>
    public void sdkUpdateData(JsonData data, int index)
    {
        Debug.Log("sdkUpdateData:" + index);
        // An index outside 1 to 5 is only logged. Index 1 passes the same data to the invite,
        // withdraw and welfare lists.
        switch (index)
        {
            case 1:
                inviteFriend.InitFriendList(data);
                withDraw.InitWithDraw(data);
                personWelfare.InitPersonWelfare(data);
                break;
            case 2:
                withDrawHis.InitWithDrawHis(data);
                break;
            case 3:
                inviteFriend.InitFriendList(data);
                break;
            case 4:
                withDraw.InitWithDraw(data);
                break;
            case 5:
                personWelfare.InitPersonWelfare(data);
                break;
        }
    }

    //弹窗广告
    public void PlayVideoTanWindow()
    {
        NorroBexCallback.Instance.playNativeExpress("tanWindow");
        NorroBexCallback.Instance.playInsertScreenRatio("tanWindow");
    }

    //关闭弹窗广告
    public void CloseHengFu()
    {
        NorroBexCallback.Instance.playNativeExpressClose();
    }

    //金币不足
    public void GoldWondow()
    {
        m_FreeGold_Par.SetActive(true);
    }

    public void PlayVideoCallBackGetGold()
    {
        // FreeGold comes from the config. The popup closes before the totals refresh and the save.
        DataManager.TotalGlod += double.Parse(jsonChange.list.General.FreeGold);
        m_FreeGold_Par.SetActive(false);
        ShowTotals();
        RecordJson.Instance.SaveToLocal();
    }

    public void PlayVideoCallBackGetWater()
    {
        DataManager.TotalWater += double.Parse(jsonChange.list.General.FreeWater);
        m_FreeWater_Par.SetActive(false);
        ShowTotals();
        RecordJson.Instance.SaveToLocal();
    }

    //种子解锁弹窗
    public void LockWondow(string seedName, int i)
    {
        Debug.Log("解锁种子" + i);
        m_LockText.text = seedName + "已解锁";
        m_Lock_Par.SetActive(true);
    }

    //Level 行 id 为等级:该行的 Exp 是升到该级所需的累计经验,奖励在升到该级时领取
    Level FindLevel(int level)
    {
        // Ids are compared as strings: level 3 matches id "3" only. It returns null when there is
        // no such row, as past the top level.
        return jsonChange.list.Level.Find(l => l.id == level.ToString());
    }

    public void ShowLevel(int level)
    {
        m_Level.text = "Lv." + level;
        Level next = FindLevel(level + 1);
        // With no next row the bar shows full. With Exp 150 and a next-level Exp of "300", the bar
        // shows 0.5. A ratio above 1 is clamped by the Slider's range.
        m_LevelSlider.value = next == null ? 1f : (float)(DataManager.Exp / double.Parse(next.Exp));
    }

    /// <summary>
    /// 经验进度;经验够下一级时升一级并弹出该级奖励
    /// </summary>
    public void GetSlider()
    {
        ShowLevel(DataManager.level);
        Level next = FindLevel(DataManager.level + 1);
        // A level reward still waiting to be claimed holds the next level back.
        if (next == null || DataManager.Exp < double.Parse(next.Exp) || m_getLevel_Par.activeSelf)
        {
            return;
        }
        // Each call climbs one level. Suppose level 2 with Exp 500, where level 3 needs 300 and
        // level 4 needs 450. This call reaches 3 and shows its reward, and claiming it reaches 4
        // through the GetSlider call in the callback.
        DataManager.level += 1;
        Debug.Log("升级:" + DataManager.level);
        ShowLevel(DataManager.level);
        // The unlock popup appears only when some shop seed's Unlocking value equals the new
        // level.
        if (jsonChange.list.Seed_Shop.Exists(s => s.Unlocking == DataManager.level.ToString()))
        {
            seedStore.LockShow();
        }
        // ResetSeedBut saves the new level.
        seedStore.ResetSeedBut();
        NorroBexCallback.Instance.levelInfoPost(DataManager.level.ToString(), DataManager.TotalRedBag.ToString(), DataManager.TotalGlod.ToString());
        // RewardType "2" is labelled as red bags and any other type as gold.
        m_getLevelText.text = next.RewardNum + (next.RewardType == "2" ? "红包" : "金币");
        m_getLevel_Par.SetActive(true);
    }

    //升级奖励:location 为 "BagGold_" + 等级
    public void PlayVideoCallBackBagOrGold(string location)
    {
        Level row = FindLevel(int.Parse(location.Split('_')[1]));
        // Once the popup is closed, a repeated callback for the same reward pays nothing.
        if (row == null || !m_getLevel_Par.activeSelf)
        {
            return;
        }
        // A row whose type is neither "1" nor "2" pays nothing, but the popup still closes and the
        // state is saved.
        if (row.RewardType == "1")
        {
            DataManager.TotalGlod += double.Parse(row.RewardNum);
            GoldMove();
        }
        else if (row.RewardType == "2")
        {
            DataManager.TotalRedBag += double.Parse(row.RewardNum);
            RedMove();
        }
        m_getLevel_Par.SetActive(false);
        ShowTotals();
        RecordJson.Instance.SaveToLocal();
        // Exp may already reach the level after this one.
        GetSlider();
    }

    //双倍偷取:名字含"双倍"的道具,加 PropsFrequency 次
    public void PlayVideoCallBackDoubleSteal()
    {
        // This takes the first prop whose name contains "双倍". A PropsFrequency of "3" adds three
        // double steals.
        Props prop = jsonChange.list.Props.Find(p => p.PropsName.IndexOf("双倍") >= 0);
        if (prop == null)
        {
            Debug.Log("没有双倍偷取道具");
            return;
        }
        DataManager.Steal_two += int.Parse(prop.PropsFrequency);
        NorroBexCallback.Instance.showToast("获得" + prop.PropsFrequency + "次双倍偷取");
        RecordJson.Instance.SaveToLocal();
    }

    //保护:名字含"护罩"的道具(防护罩/保护罩),持续 CountdownOfProps 秒
    public void PlayVideoCallBackProto()
    {
        Props prop = jsonChange.list.Props.Find(p => p.PropsName.IndexOf("护罩") >= 0);
        if (prop == null)
        {
            Debug.Log("没有保护道具");
            return;
        }
        // This replaces any protection time left rather than adding to it. Update counts it down
        // each frame.
        ProtectTime = float.Parse(prop.CountdownOfProps);
        NorroBexCallback.Instance.showToast(prop.PropsName + "已开启" + prop.CountdownOfProps + "秒");
    }

    public void GoldMove()
    {
        Fly(m_GoldFly, goldStart, m_GoldTarget);
    }

    public void RedMove()
    {
        Fly(m_RedFly, redStart, m_RedTarget);
    }

    //红包飞向收集有礼
    public void GoldMoveRed()
    {
        Fly(m_RedFly, redStart, m_CollectTarget);
    }

    void Fly(GameObject fly, Vector3 start, GameObject target)
    {
        // The image is repositioned before it is shown, so a flight that is already running is
        // overridden from the start point.
        fly.transform.position = start;
        fly.SetActive(true);
        // The image flies for half a second to where the target is at launch. It does not follow
        // the target if the target moves later.
        fly.transform.DOMove(target.transform.position, 0.5f).OnComplete(delegate
        {
            fly.SetActive(false);
            fly.transform.position = start;
            // The totals are refreshed again on landing, so the amount shown changes as the image
            // arrives.
            ShowTotals();
        });
    }

    //在空着的水滴位置生成一个水滴
    void WaterDrop()
    {
        for (int i = 0; i < m_WaterPlace.Length; i++)
        {
            Transform place = m_WaterPlace[i].transform;
            bool free = true;
            // An inactive child, such as a drop that has been hidden, leaves the place free. Only
            // an active child marks it as taken.
            for (int j = 0; j < place.childCount; j++)
            {
                if (place.GetChild(j).gameObject.activeSelf)
                {
                    free = false;
                }
            }
            if (free)
            {
                // The new drop is parented under the free place.
                GameObject drop = GameObject.Instantiate(Resources.Load<GameObject>("Prefab/water/waterDrop"), place);
                // If these bounds are ints, Random.Range excludes its upper bound, and the +1 lets
                // WaterNum_max itself come up. With bounds 5 and 10, that gives 5 to 10.
                drop.transform.Find("Text").GetComponent<Text>().text = Random.Range(jsonChange.WaterNum_min, jsonChange.WaterNum_max + 1).ToString();
                // Only one drop is made per timer tick, even when several places are free.
                return;
            }
        }
    }
}
