/*
 * Builds and updates a collection reward list with one row per jsonChange.list.AppointmentRed
 * entry. Each row shows a collected count against the entry's total; once full, a claim button
 * adds the entry's money to DataManager.rewardTotalMoney. Harvests raise progress through
 * UpdateFruitReward and reward videos through WatchAdUpdate. Both look rows up by the name
 * "collect_i", so InitFruitReward must build the rows first. Counts and claimed flags live in
 * DataManager lists and are saved through RecordJson, while the remaining setters update the
 * window's money text, video count and failure panels.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using Newtonsoft.Json.Linq;

public class CollectMoney : MonoBehaviour {

    public GameObject m_Content;
    public GameObject m_collectWindow;

    private SeedStore seedstore;
    /// <summary>
    /// These display names are indexed by entry id minus one, so ids must lie from 1 to 5.
    /// </summary>
    List<string> m_fruitName;
    public static CollectMoney Instance = null;
    /// <summary>
    /// m_fruitName holds five names, so each DataManager list gains five starting entries.
    /// isCollect is then replaced by a new list of five false values, so every row starts
    /// unclaimed.
    /// </summary>
    void Awake()
    {
        seedstore = GameObject.Find("SeedStore").GetComponent<SeedStore>();
        Instance = this;
        //所有的果实数量初始化为0
        for (int i = 0; i < m_fruitName.Count; i++)
        {
            DataManager.collectFruitNum.Add(0);
            DataManager.isCollect.Add(false);
            DataManager.isvideoLock.Add(0);
            DataManager.isPlant.Add(0);
        }

        List<bool> clist = new List<bool>();
        clist.Add(false);
        clist.Add(false);
        clist.Add(false);
        clist.Add(false);
        clist.Add(false);

        DataManager.isCollect = clist;

        // The video button requests a reward video tagged "collection", and the withdraw button
        // forwards to getCollectWithDraw.
        m_collectWindow.transform.Find("LookGd/LookMoveBut").GetComponent<Button>().onClick.AddListener(() => {
            NorroBexCallback.Instance.playNowRewardVideo(false, "collection");
        });

        m_collectWindow.transform.Find("drawBg/withDrawBut").GetComponent<Button>().onClick.AddListener(() => {
            NorroBexCallback.Instance.getCollectWithDraw();
        });

    }

    void Update()
    {
    }

    /// <summary>
    /// money is shown as given, followed by 元. An adNum of exactly "0" disables the video button;
    /// any other string, including an empty one, enables it.
    /// </summary>
    public void SetDrawMoneyAmount(string money, string adNum)
    {
        m_collectWindow.transform.Find("drawBg/drawText").GetComponent<Text>().text = money + "元";
        Debug.Log("xian1");
        m_collectWindow.transform.Find("LookGd/leftText/Text").GetComponent<Text>().text = adNum;
        Debug.Log("xian2");

        if (adNum == "0")
        {
            m_collectWindow.transform.Find("LookGd/LookMoveBut").GetComponent<Button>().enabled = false;
        }
        else
        {
            m_collectWindow.transform.Find("LookGd/LookMoveBut").GetComponent<Button>().enabled = true;
        }
    }

    /// <summary>
    /// true shows the general failure panel and hides the collection one, and false does the
    /// reverse. In both cases the video popup then opens.
    /// </summary>
    public void SetWithDrawMoney(bool disabled)
    {
        if (disabled)
        {
            NorroBexCallback.Instance.controlPanel.m_drawFailMoneyCollect_Par.SetActive(false);
            NorroBexCallback.Instance.controlPanel.m_drawFailMoney_Par.SetActive(true);
        }
        else {
            NorroBexCallback.Instance.controlPanel.m_drawFailMoneyCollect_Par.SetActive(true);
            NorroBexCallback.Instance.controlPanel.m_drawFailMoney_Par.SetActive(false);
        }
        
        NorroBexCallback.Instance.controlPanel.PlayVideoTanWindow();
    }

    /// <summary>
    /// Shows the in-progress panel for one second, then swaps it for the failure panel and opens
    /// the video popup. It only runs when started as a coroutine.
    /// </summary>
    public IEnumerator ISetDraw() {
        NorroBexCallback.Instance.controlPanel.m_drawingMoney_Par.SetActive(true);

        yield return new WaitForSeconds(1);

        NorroBexCallback.Instance.controlPanel.m_drawingMoney_Par.SetActive(false);
        NorroBexCallback.Instance.controlPanel.m_drawFailMoney_Par.SetActive(true);

        NorroBexCallback.Instance.controlPanel.PlayVideoTanWindow();
    }

    //根据json去区分滑动进度条的果实种类
    public void InitFruitReward() {
        for (int i = 0; i < jsonChange.list.AppointmentRed.Count; i++)
        {
            // Each row is named collect_i by its position i and takes the app picture at the same
            // position.
            GameObject go = (GameObject)GameObject.Instantiate(Resources.Load("Prefab/collectWR/collectImageSlider"), m_Content.transform);
            go.transform.FindChild("Image").GetComponent<RawImage>().texture = growthTree.Instance.AppPic[i];
            // Money is stored in hundredths, so "150" is shown as 1.5 元.
            Double dMoney = double.Parse(jsonChange.list.AppointmentRed[i].Money);
            string money_str = (dMoney / 100).ToString();
            go.name = "collect_" + i.ToString();
            go.transform.Find("Text").GetComponent<Text>().text = m_fruitName[int.Parse(jsonChange.list.AppointmentRed[i].id) - 1];
            go.transform.Find("saleMoney").GetComponent<Text>().text = money_str + "元";
            go.transform.FindChild("Image").GetComponent<RawImage>().SetNativeSize();

            //滑动进度条
            int index = (int.Parse(jsonChange.list.AppointmentRed[i].id)) - 1;
            // Progress is a percentage: 30 collected out of a total of 120 gives 25, which shows
            // as "25%" with the slider at 0.25.
            float values = (((float)(DataManager.collectFruitNum[index]) / float.Parse(jsonChange.list.AppointmentRed[i].total))) * 100;
            // Each row position gets its own event id, starting at 100606 for the first row.
            int Id = 100606 + i;
            if (DataManager.isCollect[index] == false)
            {
                // One claim listener per unclaimed row: the button shows once the row is full.
                go.transform.Find("collectWRBtn").GetComponent<Button>().onClick.AddListener(() => {
                    // The listener captures this row's dMoney, index and object. Claiming adds the
                    // money, in hundredths, to rewardTotalMoney, zeroes the row's count and marks
                    // it claimed, so a later InitFruitReward shows the row as taken.
                    DataManager.rewardTotalMoney += dMoney;
                    DataManager.collectFruitNum[index] = 0;
                    money_str = (DataManager.rewardTotalMoney / 100).ToString();
                    m_collectWindow.transform.Find("drawBg/drawText").GetComponent<Text>().text = money_str + "元";
                    go.transform.Find("levelSlider").gameObject.SetActive(false);
                    go.transform.Find("collectWRBtn").gameObject.SetActive(false);
                    go.transform.Find("collectHaved").gameObject.SetActive(true);
                    Debug.Log("领取");
                    DataManager.isCollect[index] = true;
                    Debug.Log("SaveToLocal19--");
                    RecordJson.Instance.SaveToLocal();
                    NorroBexCallback.Instance.eventRidPost(Id.ToString(), 1);
                });
                if (values >= 100)
                {
                    go.transform.Find("levelSlider").gameObject.SetActive(false);
                    go.transform.Find("collectWRBtn").gameObject.SetActive(true);
                    Debug.Log("领取");
                }
                else
                {
                    // "###0.###" keeps up to three decimals and drops trailing zeros, e.g. 33.3333
                    // becomes "33.333" and 25 becomes "25".
                    string value = ((values).ToString("###0.###")) + "%";
                    go.transform.Find("levelSlider/fruitRatio").GetComponent<Text>().text = value;
                    go.transform.Find("levelSlider").GetComponent<Slider>().value = values / 100;
                }
            }
            else
            {
                go.transform.Find("levelSlider").gameObject.SetActive(true);
                // Claimed rows keep the slider active but move it 3000 units up, out of the row,
                // and show the taken badge.
                go.transform.Find("levelSlider").gameObject.transform.localPosition = new Vector3(0, 3000, 0);

                go.transform.Find("collectWRBtn").gameObject.SetActive(false);
                go.transform.Find("collectHaved").gameObject.SetActive(true);
            }

        }
    }

    //收割完果实后，果实数量显示
        public void UpdateFruitReward(int index)
    {
        // Adds the player's whole current stock of fruit index to the row's count, not just the
        // new harvest. index serves as data index, AppointmentRed position and row name alike;
        // these line up only when each entry's id is its position plus one.
        DataManager.collectFruitNum[index] += DataManager._GuoShiNum[index];
        float values = (((float)(DataManager.collectFruitNum[index]) / float.Parse(jsonChange.list.AppointmentRed[index].total))) * 100;
        if (DataManager.isCollect[index] == false)
        {
            if (values >= 100)
            {

                m_Content.transform.Find("collect_" + index + "/levelSlider").gameObject.SetActive(false);
                m_Content.transform.Find("collect_" + index + "/collectWRBtn").gameObject.SetActive(true);
            }
            else
            {
                string value = ((values).ToString("###0.###")) + "%";
                m_Content.transform.Find("collect_" + index + "/levelSlider/fruitRatio").GetComponent<Text>().text = value;
                m_Content.transform.Find("collect_" + index + "/levelSlider").GetComponent<Slider>().value = values / 100;
            }
        }
        // This saves even for claimed rows, whose count still grows.
        RecordJson.Instance.SaveToLocal();
    }


    /// <summary>
    /// After a reward video, adds each entry's AppNum to its progress. A row that reaches full
    /// shows its claim button in place of the slider, as a sale does.
    /// </summary>
    public void WatchAdUpdate()
    {
        //观看完视频进度自然增加
        for (int i = 0; i < jsonChange.list.AppointmentRed.Count; i++)
        {

            // Each entry's AppNum is added even to claimed rows, but only unclaimed rows get their
            // display refreshed. collectFruitNum and isCollect need at least as many entries as
            // AppointmentRed.
            DataManager.collectFruitNum[i] += int.Parse(jsonChange.list.AppointmentRed[i].AppNum);
            Debug.Log(DataManager.collectFruitNum[i]);

            Debug.Log(DataManager.collectFruitNum[i]);

            float values = (float)DataManager.collectFruitNum[i] / (float.Parse(jsonChange.list.AppointmentRed[i].total));
            if (DataManager.isCollect[i] == false)
            {
                if (values * 100 >= 100)
                {
                    m_Content.transform.Find("collect_" + i + "/levelSlider").gameObject.SetActive(false);
                    m_Content.transform.Find("collect_" + i + "/collectWRBtn").gameObject.SetActive(true);
                }
                else
                {
                    string value = ((values * 100).ToString("###0.###")) + "%";
                    m_Content.transform.Find("collect_" + i + "/levelSlider/fruitRatio").GetComponent<Text>().text = value;
                    // values here is already a fraction, so it feeds the slider directly, while
                    // the text above multiplies it by 100.
                    m_Content.transform.Find("collect_" + i + "/levelSlider").GetComponent<Slider>().value = values;
                }
            }
        }
        RecordJson.Instance.SaveToLocal();
    }

    /// <summary>
    /// The constructor runs before Awake, which relies on these five names.
    /// </summary>
    public CollectMoney()
    {
        this.m_fruitName = new List<string>
        {
            "苹果",
            "金苹果",
            "百香果",
            "哈密瓜",
            "橙子"
        };
    }


}
