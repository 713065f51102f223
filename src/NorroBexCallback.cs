/*
 * Connects the Unity game scene to an Android Java bridge class through static calls. Native code
 * reports results by calling callback with a JSON string, and its "type" field picks a branch.
 * Closed reward videos go through handleVideoLoc, which routes by location string to the
 * limited-time reward, collection, seed, gold, water, steal and protection handlers. Withdrawal
 * and share results refresh the content lists through flushWithDrawUI, which clears containers and
 * refills them via ControlPanel.sdkUpdateData. Shared state lives in static DataManager fields,
 * and most state-changing paths end with RecordJson.Instance.SaveToLocal. Awake must run first,
 * because it assigns javaClass and the scene components.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;
using LitJson;


//回调类

public class NorroBexCallback : MonoBehaviour        
{
    /// <summary>
    /// Static handle set in Awake, so the last instance to wake wins; the click lambda in
    /// setSaveMoneyBtn and ItimeDay reach calculateTime through it.
    /// </summary>
    public static NorroBexCallback Instance;

    #region Fields

    /// <summary>
    /// Every Android call in this class goes through static methods of this class handle, so it
    /// must be assigned in Awake before any of them run.
    /// </summary>
    public AndroidJavaClass javaClass;

    private AndroidJavaObject currenActivity;
    private AndroidJavaClass unityPlayer;

    public Text showText;

    /// <summary>
    /// Public, but Awake overwrites it with the component on the object named "Panel", so an
    /// Inspector assignment is replaced.
    /// </summary>
    public ControlPanel controlPanel;

    /// <summary>
    /// Found by object name in Awake; seedStore and changescene receive the seed and steal video
    /// callbacks routed by handleVideoLoc.
    /// </summary>
    private SeedStore seedStore;
    private SaveMoney saveMoney;
    private ChangeScene changescene;
    private WareHouse wareHouse;

    public Button m_textBut;
    public Button m_textBtn2;
    public Button m_textBtn3;
    public Button m_textBtn4;

    /// <summary>
    /// Item containers that clearContent empties; indexes 1 to 5 select them in the order declared
    /// here.
    /// </summary>
    public GameObject m_contentDynamic;
    public GameObject m_contentFriend;
    public GameObject m_contentWithdraw;
    public GameObject m_contentWelfare;
    public GameObject m_contentWithdrawHis;
    #endregion


    void Awake()
    {
        Instance = this;
        javaClass = new AndroidJavaClass("com.sdk.UnityBridge");

        // GameObject.Find only sees active objects and returns null otherwise, so GetComponent
        // would throw here; all five named objects must be active when Awake runs.
        controlPanel = GameObject.Find("Panel").GetComponent<ControlPanel>();
        seedStore = GameObject.Find("SeedStore").GetComponent<SeedStore>();
        saveMoney = GameObject.Find("SaveMoney").GetComponent<SaveMoney>();
        changescene = GameObject.Find("ChangeScene").GetComponent<ChangeScene>();
        wareHouse = GameObject.Find("WareHouse").GetComponent<WareHouse>();

    }

    void OnEnable()
    {




    }


    // Use this for initialization
    void Start()
    {

    }


    #region 回调方法

    /// <summary>
    /// 播放成功回调
    /// </summary>
    /// <param name="jsonData"></param>
    public void callback(string jsonData)
    {
        System.Random rand = new System.Random();
        // Every branch below reads json["type"], so the payload must be a JSON object with a type
        // field.
        JsonData json = JsonMapper.ToObject(jsonData);

        // Types not matched here, such as coupon_success or insert_error, change no state.
        if (json["type"].ToString() == "wx_success")
        {
            showToast("微信绑定成功");
            WxSuccess(json["jsonData"]);
            RecordJson.Instance.SaveToLocal();

        }

        else if (json["type"].ToString() == "wx_fail")
        {
            showToast("微信绑定失败");

        }

        else if (json["type"].ToString() == "reward_error")
        {


        }

        else if (json["type"].ToString() == "reward_close")
        {

            // The location is the same string that was passed to playNowRewardVideo, so
            // handleVideoLoc can tell which reward the closed video belongs to.
            string loc = json["jsonData"]["location"].ToString();

            handleVideoLoc(loc);
            // Random.Next excludes its upper bound: with min 5 and max 10 the piggy bank gains 5
            // to 9. This runs after the location handler for every closed reward video.
            int saveMoney = rand.Next(jsonChange.saveMoney_min, jsonChange.saveMoney_max);
            DataManager.saveMoney += saveMoney;

            setSaveMoneyText();

            RecordJson.Instance.SaveToLocal();
        }
        else if (json["type"].ToString() == "money_fail")
        {
            // Hides the in-progress panel that getGameWithDraw shows for the Welfare type and
            // replaces it with the failure panel.
            controlPanel.m_drawingMoney_Par.SetActive(false);
            controlPanel.m_drawFailMoney_Par.SetActive(true);

            playNativeExpress("money_fail");
            playInsertScreenRatio("money_fail");

            RecordJson.Instance.SaveToLocal();

        }
        else if (json["type"].ToString() == "money_success")
        {
            controlPanel.m_drawingMoney_Par.SetActive(false);
            controlPanel.m_drawSuccessMoney_Par.SetActive(true);
            playNativeExpress("money_success");
            playInsertScreenRatio("money_success");
            // Lists are rebuilt first; with_draw_type must look like "Withdraw_<amount>" for
            // handleWithDraw to deduct anything.
            flushWithDrawUI(-1);
            string drawtype = json["jsonData"]["with_draw_type"].ToString();
            handleWithDraw(drawtype);
            RecordJson.Instance.SaveToLocal();

        }
        else if (json["type"].ToString() == "money_list")
        {
            // The Java side delivers the money list as a payload, and mode 2 tells ControlPanel
            // which list to fill.
            controlPanel.sdkUpdateData(json["jsonData"], 2);

        }

        else if (json["type"].ToString() == "wxshare_success")
        {
            // A successful share only rebuilds the friend list (mode 3), not the other containers.
            flushWithDrawUI(1);
            RecordJson.Instance.SaveToLocal();

        }




        // This block only logs; saving has already happened inside the branches that need it.
        if (json["type"].ToString() != "coupon_success" && json["type"].ToString() != "coupon_fail" &&
            json["type"].ToString() != "insert_error")
        {
            Debug.Log("SaveToLocal4——" + json["type"].ToString());
            Debug.Log("SaveToLocal4");
        }


    }

    public void setSaveMoneyText()
    {
        // The child path must exist under m_saveMoney, or Find returns null and GetComponent
        // throws.
        controlPanel.m_saveMoney.transform.Find("saveImageSale/RawImage/Text").GetComponent<Text>().text =
            DataManager.saveMoney.ToString();
    }

    //显示红包
    public void showRPMoney()
    {

        controlPanel.m_withDraw.transform.Find("with/RawImage/redPackage").GetComponent<Text>().text = DataManager.TotalRedBag.ToString();
        // Shows the raw total and a derived amount, (total - 50) / 10000 with two decimals: 10050
        // gives "1.00", 30050 gives "3.00", and a total under 50 shows a negative value.
        controlPanel.m_withDraw.transform.Find("with/RawImage/redPackage/realMoney").GetComponent<Text>().text = ((DataManager.TotalRedBag - 50) / 10000f).ToString("#0.00") + "元";
    }

    //增加红包
    public void addRedPackage(int rpAmount)
    {
        // TotalRedBag is the only value that carries the added amount into showRPMoney; TotalMoney
        // leaves this method as 0.
        DataManager.TotalRedBag += rpAmount;
        DataManager.TotalMoney = (DataManager.TotalRedBag - 50) / 10000f;
        DataManager.TotalMoney = 0;
        showRPMoney();
    }

    #endregion

    #region Public Methods

    //记录DataManager.DataPush;
    public void saveRecord(string record, string key)
    {
        // Storage is delegated to the Java side by key; getRecord reads back the string stored
        // under the same key.
        javaClass.CallStatic("saveRecord", record, key);
    }

    //获取DataManager.DataPush;
    public string getRecord(string key)
    {
        return javaClass.CallStatic<string>("getRecord", key);
    }


    //储蓄罐设置按钮为领取
    public void setSaveMoneyBtn(string btnText)
    {
        Debug.Log("领取");
        controlPanel.m_saveMoney.transform.Find("getButGray").gameObject.active = false;
        controlPanel.m_saveMoney.transform.Find("getBut").gameObject.active = true;
        // Clearing first keeps repeated calls from stacking handlers, so one click credits once.
        controlPanel.m_saveMoney.transform.Find("getBut").GetComponent<Button>().onClick.RemoveAllListeners();
        controlPanel.m_saveMoney.transform.Find("getBut").GetComponent<Button>().onClick.AddListener(
            () =>
            {
                // The lambda reads saveMoneyWithdraw at click time, not when it was attached, then
                // zeroes it; a second click on the still-visible button adds 0.
                addRedPackage(DataManager.saveMoneyWithdraw);
                // The claim date comes from the Java clock through calculateTime, stored as a
                // short date string.
                DataManager.saveDate = Instance.calculateTime().ToShortDateString();
                DataManager.saveMoneyWithdraw = 0;
            });
    }

    public void setSaveListener()
    {
        // Reverses setSaveMoneyBtn by showing the gray button, but leaves the listener on the
        // hidden one in place.
        controlPanel.m_saveMoney.transform.Find("getButGray").gameObject.active = true;
        controlPanel.m_saveMoney.transform.Find("getBut").gameObject.active = false;
    }

    //限时奖励设置领取完成
    public void setRewardDisable()
    {
        controlPanel.m_timeReward.transform.Find("Text").GetComponent<Text>().text = "预约成功";
        controlPanel.m_timeReward.enabled = false;
        controlPanel.m_timeReward.transform.Find("Image").gameObject.active = false;

        Debug.Log("setRewardDisable:+预约成功" + DataManager.timeRewardDays);

        // timeRewardDays is used as a list index, so it must be below timeRewardMoney.Count or the
        // indexer throws ArgumentOutOfRangeException.
        controlPanel.m_LimitedTimeReward.transform.Find("lrImageSale/lrTitleText").GetComponent<Text>().text =
            "明日登录即可领取" + (DataManager.timeRewardMoney[DataManager.timeRewardDays] / 100).ToString() + "元";

        controlPanel.m_LimitedTimeReward.transform.Find("lrImageSale/Text").GetComponent<Text>().text =
            (DataManager.timeRewardMoney[DataManager.timeRewardDays] / 100).ToString() + "元";



        // FindChild behaves like Find; the label is centered because the icon is hidden above.
        controlPanel.m_timeReward.transform.FindChild("Text").localPosition = new Vector3(0f,0f,0f);


    }

    //限时红包开启状态
    public void setTimeRewardStatus(string showText)
    {

        // The label text is the state: ItimeDay reads it back to decide between claiming and
        // reserving, so only the exact strings checked below lead to an action.
        controlPanel.m_timeReward.transform.Find("Text").GetComponent<Text>().text = showText;
        controlPanel.m_timeReward.enabled = true;
        Debug.Log("SHowtextShow:" + showText);

        // Reserve state: hides the icons, centers the labels and previews the amount at index
        // timeRewardDays.
        if (showText == "立即预约")
        {

            Debug.Log("立即预约1");
            Debug.Log(DataManager.timeRewardMoney.Count);
            

            Debug.Log(DataManager.timeRewardDays);

            controlPanel.m_LimitedTimeReward.transform.Find("getMoneyBut/Image").gameObject.SetActive(false);
            Debug.Log("立即预约2");
            controlPanel.m_LimitedTimeReward.transform.Find("getMoneyBut/Text").localPosition = new Vector3(0f, 0f, 0f);
            controlPanel.m_LimitedTimeReward.transform.Find("lrImageSale/lrTitleText").GetComponent<Text>().text =
            "明日登录即可领取" + (DataManager.timeRewardMoney[DataManager.timeRewardDays] / 100).ToString()+"元";
            Debug.Log("立即预约3");
            controlPanel.m_LimitedTimeReward.transform.Find("lrImageSale/Text").GetComponent<Text>().text =
                (DataManager.timeRewardMoney[DataManager.timeRewardDays] / 100).ToString() + "元";

            Debug.Log("立即预约4");
            controlPanel.m_LimitedTimeReward.transform.Find("getMoneyBut/Image").gameObject.SetActive(false);

            Debug.Log("领取1");

             controlPanel.m_timeReward.transform.Find("Image").gameObject.active = false;


            Debug.Log("立即预约");


        }

        else if (showText == "立即领取")
        {
            Debug.Log((DataManager.timeRewardMoney[DataManager.timeRewardDays] / 100).ToString());
            Debug.Log(DataManager.timeRewardDays);


            // Claim state: the title is cleared, and the icon is shown with the label shifted 20
            // units to make room for it.
            controlPanel.m_LimitedTimeReward.transform.Find("lrImageSale/lrTitleText").GetComponent<Text>().text = "";

            controlPanel.m_LimitedTimeReward.transform.Find("lrImageSale/Text").GetComponent<Text>().text =
                (DataManager.timeRewardMoney[DataManager.timeRewardDays] / 100).ToString() + "元";

            controlPanel.m_LimitedTimeReward.transform.Find("getMoneyBut/Image").gameObject.SetActive(true);
            controlPanel.m_timeReward.enabled = true;

            controlPanel.m_timeReward.transform.FindChild("Text").localPosition = new Vector3(20f, 0f, 0f);
            controlPanel.m_timeReward.transform.FindChild("Image").GetComponent<Image>().enabled =true;

        }


        // The listener is replaced rather than added, so each call leaves a single handler on the
        // button.
        controlPanel.m_timeReward.onClick.RemoveAllListeners();
        controlPanel.m_timeReward.onClick.AddListener(
            () =>
            {
                this.ItimeDay();
               
            });




    }

    private void ItimeDay()
    {
        Debug.Log("点击触发");
        // The decision is made by the displayed text, so it depends on whichever of
        // setTimeRewardStatus, setRewardDisable or handleVideoLoc wrote the label last.
        string textShow = controlPanel.m_timeReward.transform.Find("Text").GetComponent<Text>().text;
        controlPanel.m_timeReward.enabled = true;
        Debug.Log("textShow:"+ textShow);
        Debug.Log("DataManager.timeRewardDays:" + DataManager.timeRewardDays);
        if (textShow == "立即领取")
        {
            controlPanel.m_LimitedTimeReward.transform.Find("lrImageSale/lrTitleText").GetComponent<Text>().text = "";
            // Separate event ids report a claim and a reservation.
            eventRidPost("100602", 1);
            // The video's close arrives later as reward_close with location "timeReward".
            // handleVideoLoc then credits index timeRewardDays - 1, so the increment below must
            // happen here: days 0 becomes 1 and the callback credits index 0.
            playNowRewardVideo(false, "timeReward");
            Debug.Log("领取,播放视频");
            // The counter reaches timeRewardMoney.Count after the last amount; handleVideoLoc then
            // hides the button instead of reading the next day's amount.
            if (DataManager.timeRewardDays < DataManager.timeRewardMoney.Count)
            {
                DataManager.timeRewardDays++;
            }

            else
            {
                controlPanel.m_Bth_LimitedTimeReward.SetActive(false);
                showToast("已领取全部奖励");
            }

        }

        else if (textShow == "立即预约")
        {
            // Reserving disables the button, stores flag 1 and today's date from the Java clock;
            // handleVideoLoc resets the flag to 0 after a claim video.
            eventRidPost("100601", 1);
            controlPanel.m_timeReward.transform.Find("Text").GetComponent<Text>().text = "预约成功";
            controlPanel.m_timeReward.enabled = false;
            controlPanel.m_timeReward.transform.Find("Text").localPosition = new Vector3(0f,0f,0f);

            controlPanel.m_timeReward.transform.Find("Image").gameObject.active = false;

            controlPanel.m_LimitedTimeReward.transform.Find("lrImageSale/lrTitleText").GetComponent<Text>().text =
                "明日登录即可领取" + (DataManager.timeRewardMoney[DataManager.timeRewardDays] / 100).ToString()+"元";
            controlPanel.m_LimitedTimeReward.transform.Find("lrImageSale/Text").GetComponent<Text>().text =
               (DataManager.timeRewardMoney[DataManager.timeRewardDays] / 100).ToString() + "元";
            DataManager.timeRewardFlag = 1;

            DataManager.dateDay = Instance.calculateTime().ToShortDateString();
            Debug.Log("SaveToLocal5");

        }
       
        // Runs for both branches and also for any other label text, so a click always persists
        // state.
        RecordJson.Instance.SaveToLocal();
    }

    //处理提现
    public void handleWithDraw(string videoLoc)
    {
        // IndexOf matches "Withdraw" anywhere, but Substring assumes the string begins with
        // "Withdraw_". For "Withdraw_3000" the suffix "3000" is parsed and 3000 is deducted; a
        // non-numeric suffix makes float.Parse throw FormatException.
        if (videoLoc.IndexOf("Withdraw") >= 0)
        {
            string drawMoneyStr = videoLoc.Substring("Withdraw_".Length);
            float drawMoney = float.Parse(drawMoneyStr);
            DataManager.TotalRedBag -= drawMoney;

            // Uses the same (x - 50) / 10000 conversion as showRPMoney: drawing 3000 lowers
            // TotalMoney by 0.295.
            DataManager.TotalMoney -= ((drawMoney - 50) / 10000f);
            showRPMoney();
        }
    }

    //处理回调
    public void handleVideoLoc(string videoLoc)
    {


        //刷新提现页面
        flushWithDrawUI(-1);
        Debug.Log("回调刷新");
        // Exact names are compared first, then prefixes with IndexOf. Any location that matches no
        // branch only gets the list refresh above.
        if (videoLoc == "timeReward")
        {
            DataManager.timeRewardFlag = 0;

            // Credits the day just claimed, since ItimeDay has already advanced the counter: days
            // 3 credits index 2, and days 0 is clamped to index 0.
            int listIndex = DataManager.timeRewardDays - 1;
            if (listIndex < 0)
            {
                listIndex = 0;
            }

            controlPanel.GoldMoveRed();
            Debug.Log("飘红包");

            DataManager.rewardTotalMoney = DataManager.rewardTotalMoney + DataManager.timeRewardMoney[listIndex];
            Debug.Log("飘红包"+ DataManager.rewardTotalMoney+"::"+ DataManager.timeRewardMoney[listIndex]);
            // rewardTotalMoney is shown divided by 100f, so 250 displays as "2.5", next to the
            // remaining daily ad count.
            CollectMoney.Instance.SetDrawMoneyAmount((DataManager.rewardTotalMoney / 100f).ToString(), DataManager.adNumPerDay.ToString());

            controlPanel.m_BgPanel.SetActive(false);
            controlPanel.m_BgPanel_1.SetActive(false);
            controlPanel.m_LimitedTimeReward_Par.SetActive(false);


             // The button is reset to the reserve state so the next click on it reserves the
             // following day.
             controlPanel.m_timeReward.transform.Find("Text").GetComponent<Text>().text = "立即预约";
             controlPanel.m_timeReward.transform.Find("Text").localPosition = new Vector3(0f, 0f, 0f);
            
            controlPanel.m_timeReward.transform.Find("Image").gameObject.active = false;

            controlPanel.m_LimitedTimeReward.transform.Find("getMoneyBut/Image").gameObject.SetActive(false);

            // After the last amount there is no next day to show: the button is hidden, as in
            // ItimeDay and RecordJson.ReadJson.
            if (DataManager.timeRewardDays >= DataManager.timeRewardMoney.Count)
            {
                controlPanel.m_Bth_LimitedTimeReward.SetActive(false);
            }
            else
            {
                controlPanel.m_LimitedTimeReward.transform.Find("lrImageSale/lrTitleText").GetComponent<Text>().text =
                        "明日登录即可领取" + (DataManager.timeRewardMoney[DataManager.timeRewardDays] / 100).ToString()+"元";
                controlPanel.m_LimitedTimeReward.transform.Find("lrImageSale/Text").GetComponent<Text>().text =
                  (DataManager.timeRewardMoney[DataManager.timeRewardDays] / 100).ToString() + "元";
            }

            Debug.Log("SaveToLocal6");

            RecordJson.Instance.SaveToLocal();
        }
        else if (videoLoc == "collection")
        {
            // Each collection video uses one of the day's ads. At exactly 0 the watch button is
            // disabled; a count already at 0 goes negative and takes the else branch.
            DataManager.adNumPerDay -= 1;
            Debug.Log("DataManager.adNumPerDay" + DataManager.adNumPerDay);
            Debug.Log(DataManager.rewardTotalMoney.ToString());
            Debug.Log(DataManager.rewardTotalMoney.ToString());
            Debug.Log(DataManager.adNumPerDay + "：DataManager.adNumPerDay");
            if (DataManager.adNumPerDay == 0)
            {
                CollectMoney.Instance.SetDrawMoneyAmount((DataManager.rewardTotalMoney / 100f).ToString(), "0");
                CollectMoney.Instance.m_collectWindow.transform.Find("LookGd/LookMoveBut").GetComponent<Button>().enabled =false;
            }

            else
            {
                CollectMoney.Instance.SetDrawMoneyAmount((DataManager.rewardTotalMoney / 100f).ToString(), DataManager.adNumPerDay.ToString());
            }


            Debug.Log("收集有礼");
            CollectMoney.Instance.WatchAdUpdate();
            Debug.Log("SaveToLocal7");

            RecordJson.Instance.SaveToLocal();
        }
        else if (videoLoc.IndexOf("seed_") >= 0)
        {
            // The whole location string is passed on, so SeedStore parses whatever follows the
            // prefix.
            seedStore.LookVideoNoLock(videoLoc);
        }
        else if (videoLoc.IndexOf("seedBuy_") >= 0)
        {
            seedStore.LookVideoPlant(videoLoc);
        }
        else if (videoLoc == "freeGold")
        {
            controlPanel.PlayVideoCallBackGetGold();
        }
        else if (videoLoc == "freeWater")
        {
            controlPanel.PlayVideoCallBackGetWater();
        }
        else if (videoLoc == "stealNum")
        {
            changescene.GetStealNum();
        }
        else if (videoLoc.IndexOf("BagGold_") >= 0)
        {
            controlPanel.PlayVideoCallBackBagOrGold(videoLoc);
        }

        else if (videoLoc == "Protected")
        {
            controlPanel.PlayVideoCallBackProto();
        }

        else if (videoLoc == "DoubleSteal")
        {
            controlPanel.PlayVideoCallBackDoubleSteal();
        }

    }


    //刷新提现界面
    public void flushWithDrawUI(int index)
    {
        Debug.Log("邀请好友，新人福利等：：" + index);
        // Index -1 rebuilds containers 2 to 5 with mode 1, index 1 rebuilds only the friend list
        // with mode 3, and index 2 rebuilds containers 3 and 4 with modes 4 and 5. Other values
        // only reach recordMoneyList.
        if (index == -1)
        {
            //首次读取数据

            clearContent(2);
            clearContent(3);
            clearContent(4);
            clearContent(5);

            // Each refresh fetches fresh mission JSON from the Java side rather than reusing an
            // earlier payload.
            JsonData WithDraw = JsonMapper.ToObject(getWithDraw());

            controlPanel.sdkUpdateData(WithDraw, 1);

        }
        else if (index == 1)
        {
            //清除新人及邀请好友内容
            clearContent(2);
            JsonData WithDraw = JsonMapper.ToObject(getWithDraw());
            controlPanel.sdkUpdateData(WithDraw, 3);


        }

        else if (index == 2)
        {
            clearContent(3);
            clearContent(4);
            JsonData WithDraw = JsonMapper.ToObject(getWithDraw());
            controlPanel.sdkUpdateData(WithDraw, 4);
            controlPanel.sdkUpdateData(WithDraw, 5);
            Debug.Log("进入新人福利");
        }

        // Runs for every index, clearing the history container and asking the Java side for the
        // money list.
        recordMoneyList();
    }

    //是否绑定微信成功
    public void WxSuccess(JsonData json)
    {
        Debug.Log(json.ToString());
        json["user_info_id"].ToString();
        json["wx_open_id"].ToString();
        // The nickname fills both name labels right away; the avatar follows asynchronously from
        // the image path.
        string wxnickname = json["wx_nickname"].ToString();
        string wximgpaht = json["wx_img_path"].ToString();

        controlPanel.m_UserName.text = wxnickname;
        RecordJson.Instance.userID.text = wxnickname;
        StartCoroutine(LoadUserImage(wximgpaht));

        flushWithDrawUI(-1);

    }

    //加载头像
    public IEnumerator LoadUserImage(string path)
    {
        WWW www = new WWW(path);
        yield return www;
        // The texture is applied only when the download has no error; the request is disposed
        // either way.
        if (string.IsNullOrEmpty(www.error))
        {
            controlPanel.m_UserHead.texture = www.texture;
        }
        www.Dispose();
    }

    #endregion

    #region AndroidStaticMethods

    public string getUserInfo()
    {
        return javaClass.CallStatic<string>("getUserInfo");
    }

    //清空菜单
    public void clearContent(int index)
    {
        // An index outside 1 to 5 leaves item null, and item.transform below throws
        // NullReferenceException.
        GameObject item = null;
        if (index == 1)
        {
            item = m_contentDynamic;
        }
        else if (index == 2)
        {
            item = m_contentFriend;
        }
        else if (index == 3)
        {
            item = m_contentWithdraw;
        }
        else if (index == 4)
        {
            item = m_contentWelfare;
        }
        else if (index == 5)
        {
            item = m_contentWithdrawHis;
        }

        // Destroy is deferred to the end of the frame, so childCount does not shrink during the
        // loop and GetChild(i) stays valid; the old children still exist while sdkUpdateData runs
        // in the same frame.
        for (int i = 0; i < item.transform.childCount; i++)
        {
            Destroy(item.transform.GetChild(i).gameObject);
        }
    }


    public void getWxBind()
    {
        javaClass.CallStatic("getWxBind");
    }

    public void getGameWithDraw(string with_draw_id, string with_draw_type)
    {
        Debug.Log("提现ID" + with_draw_id + "提现类型：" + with_draw_type);
        // Without a binding no withdrawal is attempted; the Java side is asked to start binding
        // instead.
        if (isWXBind())
        {

            // Only the Welfare type shows the in-progress panel; the money_success or money_fail
            // callback hides it again.
            if (with_draw_type == "Welfare")
            {
                controlPanel.m_drawingMoney_Par.SetActive(true);
                this.controlPanel.PlayVideoTanWindow();

                Debug.Log("提现中");
            }
            javaClass.CallStatic("getGameWithDraw", with_draw_id, with_draw_type);

            Debug.Log("提现成功");
        }
        else
        {
            Debug.Log("绑定微信");
            javaClass.CallStatic("getWxBind");
        }


    }

    //去好友提现
    public void getInviteFriendWithDraw()
    {

        StartCoroutine(IgetInviteFriendWithDraw());

    }

    //提现窗口显示
    IEnumerator IgetInviteFriendWithDraw()
    {

        controlPanel.m_drawingMoney_Par.SetActive(true);

        // The panel sequence runs as a coroutine, so it needs this component active; after one
        // second the failure panel replaces the in-progress one.
        yield return new WaitForSeconds(1f);

        controlPanel.m_drawFailMoney_Par.SetActive(true);
        controlPanel.m_drawingMoney_Par.SetActive(false);
        controlPanel.PlayVideoTanWindow();

    }

    public void getCollectWithDraw()
    {
        if (isWXBind())
        {
            // The threshold is compared before division: 2000 displays as 20 in handleVideoLoc's
            // /100 format. Either way a failure panel opens and ads are requested.
            if (DataManager.rewardTotalMoney > 2000)
            {
                controlPanel.m_drawFailMoney_Par.SetActive(true);
            }

            else
            {
                controlPanel.m_drawFailMoneyCollect_Par.SetActive(true);
            }

            playNativeExpress("collect_money_fail");
            playInsertScreenRatio("collect_money_fail");
        }
        else
        {
            javaClass.CallStatic("getWxBind");
        }

    }


    public string getWithDraw()
    {
        // The Java method name differs from this wrapper's name; the string returned must be JSON,
        // because flushWithDrawUI parses it with JsonMapper.
        return javaClass.CallStatic<string>("getDrawMission");
    }

    public void recordMoneyList()
    {
        Debug.Log("记录moneyList");
        // Clears the history container before asking the Java side, so entries added afterwards do
        // not pile onto stale ones.
        clearContent(5);
        javaClass.CallStatic("recordMoneyList");
    }

    public void loadAllAdVideo()
    {
        javaClass.CallStatic("loadAllAdVideo");

    }

    /// <summary>
    /// 播放激励视频广告
    /// </summary>
    public void playNowRewardVideo(bool isdirection, string location)
    {
        // Picks the second argument by order of tests: "freeGold" and "seedBuy_3" get B, while
        // "collection" and "stealNum" fall through to C. A location containing both "free" and
        // "seed" is decided by the "free" test.
        if (location == "welfare")
        {
            javaClass.CallStatic("playfromRewardVideo", location, "A");
        }
        else if (location.IndexOf("Withdraw_") >= 0)
        {
            javaClass.CallStatic("playfromRewardVideo", location, "A");
        }
        else if (location.IndexOf("timeReward") >= 0)
        {
            javaClass.CallStatic("playfromRewardVideo", location, "A");
        }
        else if (location.IndexOf("free") >= 0)
        {
            javaClass.CallStatic("playfromRewardVideo", location, "B");
        }

        else if (location.IndexOf("seed") >= 0)
        {
            javaClass.CallStatic("playfromRewardVideo", location, "B");
        }

        else
        {
            javaClass.CallStatic("playfromRewardVideo", location, "C");
        }
    }

    /// <summary>
    /// 播放开开屏广告
    /// </summary>
    /// <param name="location"></param>
    public void playFullScreen(string location)
    {
        javaClass.CallStatic("playFullScreen", location);
    }
    /// <summary>
    /// 有几率播放插屏
    /// </summary>
    /// <param name="location"></param>
    public void playInsertScreenRatio(string location)
    {
        System.Random rand = new System.Random();
        // Next(0, 100) yields 0 to 99, so values 51 to 99 play at once. Otherwise a miss counter
        // grows, and when it exceeds 2 the ad plays anyway: at most two calls in a row pass
        // without an interstitial.
        if (rand.Next(0, 100) > 50)
        {
            playInsertScreen(location);
            DataManager.insertAdNum = 0;
        }
        else
        {
            DataManager.insertAdNum++;
        }
        if (DataManager.insertAdNum > 2)
        {
            playInsertScreen(location);
            DataManager.insertAdNum = 0;
        }
    }
    /// <summary>
    ///  播放插屏广告
    /// </summary>
    /// <param name="location"></param>
    public void playInsertScreen(string location)
    {
        // Only "freeWater" gets variant A; every other location gets B, the same split as
        // playNativeExpress.
        if (location == "freeWater")
        {
            javaClass.CallStatic("playInsertScreen", location, "A");
        }
        else
        {
            javaClass.CallStatic("playInsertScreen", location, "B");
        }
    }
    /// <summary>
    /// 播放原生广告
    /// </summary>
    /// <param name="location"></param>
    public void playNativeExpress(string location)
    {
        if (location == "freeWater")
        {
            javaClass.CallStatic("playNativeExpress", location, "A");
        }
        else
        {
            javaClass.CallStatic("playNativeExpress", location, "B");
        }
    }
    /// <summary>
    /// 关闭原生广告
    /// </summary>
    public void playNativeExpressClose() {
        javaClass.CallStatic("playNativeExpressClose");
    }
    
    public void PlaySelfPolicy(int i)
    {
        javaClass.CallStatic("startWebView", i);
    }

    /// <summary>
    /// sdk事件上报
    /// </summary>
    /// <param name="app_rid">REY(10020:进入游戏,10008:用户ID上传,10045:长按下载次数	)</param>
    /// <param name="value">有价值的数据,如下载点击</param>
    public void eventRidPost(string app_rid, long value = 1)
    {
        javaClass.CallStatic("eventRidPost", app_rid, value);
    }

    //获取手机参数
    public static string getUnityInfoData()
    {
        return null;
    }

    public long getCurrentTime()
    {
        // Queries the Java clock three times; the value returned comes from the last call.
        Debug.Log(javaClass.CallStatic<long>("getCurrentTime"));
        javaClass.CallStatic<long>("getCurrentTime");
        return javaClass.CallStatic<long>("getCurrentTime");
    }


    //毫秒转换为时间
    public DateTime calculateTime()
    {

        long timeStamp = getCurrentTime();

        // Converts milliseconds to seconds with integer division, so the sub-second part is
        // dropped.
        timeStamp = timeStamp / 1000;

        Debug.Log(timeStamp);

        return GetDateTime(timeStamp);
    }

    private DateTime GetDateTime(long timeStamp)
    {
        // The epoch has Unspecified kind, which TimeZone.ToLocalTime treats as UTC, so the result
        // is local time. Seconds times 10^7 gives ticks: 86400 adds exactly one day.
        DateTime time1 = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
        long lTime = timeStamp * 10000000L;
        TimeSpan toNow = new TimeSpan(lTime);
        return time1.Add(toNow);
    }

    private DateTime GetDateTime(string timeStamp)
    {
        DateTime time1 = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
        // Appending seven zeros to the seconds string equals multiplying by 10^7 ticks, as in the
        // long overload; a non-numeric string makes long.Parse throw.
        long lTime = long.Parse(timeStamp + "0000000");
        TimeSpan toNow = new TimeSpan(lTime);
        time1.Add(toNow);
        return time1.Add(toNow);
    }


    /// <summary>
    /// 手机红包（用户余额）
    /// </summary>
    /// <returns></returns>
    public static string getRedNumber()
    {
        return null;
    }


    /// <summary>
    /// 消费红包（用户提现扣钱）
    /// </summary>
    /// <param name="item_id"></param>
    /// <param name="item_count"></param>
    public static void SaleGoods(string item_id, int item_count)
    {

    }

    /// <summary>
    /// 用Toast类显示提示。 
    /// 
    /// </summary>
    /// <param name="tes">Tes.</param>
    public void showToast(string tes)
    {
        // Toast text is passed through as is; callback uses it for the binding results.
        javaClass.CallStatic("showToast", tes);
    }


    /// <summary>
    /// 转发获取数据
    /// </summary>
    public void getWxShared()
    {
        javaClass.CallStatic("getWxShared");
    }



    public void levelInfoPost(string level, string rp_amount, string gold_amount)
    {
        javaClass.CallStatic("levelInfoPost", level, rp_amount, gold_amount);
    }

    /// <summary>
    /// 是否绑定微信
    /// </summary>
    /// <returns></returns>
    public bool isWXBind()
    {
        // Binding state is read from the Java side on every call, not cached here.
        return javaClass.CallStatic<bool>("isWXBind");
    }

    public void BindWx()
    {

        // Hides the withdraw panel while binding starts; a later wx_success callback refreshes the
        // lists but does not show the panel again.
        if (!isWXBind())
        {
            controlPanel.m_withDraw.SetActive(false);
            javaClass.CallStatic("getWxBind");
        }

        else
        {
            controlPanel.m_withDraw.SetActive(true);
        }
    }

    /// <summary>
    /// 获取渠道
    /// </summary>
    /// <returns></returns>
    public string getQuDao()
    {
        // Calls the Java side twice, once for the log and once for the returned value.
        Debug.Log(javaClass.CallStatic<string>("getChannelUnityApp"));
        return javaClass.CallStatic<string>("getChannelUnityApp");
    }

    /// <summary>
    /// 获取时间
    /// 真则获取下个零点时间
    /// 假则获取现在时间
    /// </summary>
    public void setTime(bool b)
    {
        // Nothing is returned here; the Java call's result is not read by this method.
        if (b)
        {
            javaClass.CallStatic("getNextDayTime");
        }
        else
        {
            javaClass.CallStatic("getNowTime");
        }
    }

    /// <summary>
    /// 获取广点通开关
    /// </summary>
    /// <returns></returns>
    public void OpenGd(bool b)
    {
        // Switches between two Java methods by flag; no state is kept on this side.
        if (b)
        {
            javaClass.CallStatic("adShow");
        }
        else
        {
            javaClass.CallStatic("adHide");
        }
    }

    #endregion

    // Update is called once per frame
    public void Update()
    {

    }






}
