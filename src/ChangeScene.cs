/*
 * Runs the visit-and-steal screen. A button slides the main panel over to a neighbour whose name,
 * level and portrait come from jsonChange.list.robot. The neighbour's tree state, fruit count and
 * fruit type are rolled from ratios in the loaded JSON settings, and tapping the tree moves part
 * of its fruit into the player's stock. Steal tries live in DataManager.recordStealTimes: without
 * tries, GetFruits opens a popup that offers a reward video, GetStealNum adds tries, and Update
 * resets them once per calendar day. TreeAndGuozi fills fruitsNum and GteFruitID, which GetFruits
 * consumes, so a visit must roll a fruiting tree before a steal can succeed. Each change to the
 * player's fruit stock is saved at once through RecordJson.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using System;

public class ChangeScene : MonoBehaviour {

    [HeaderAttribute("mainScene")]
    public GameObject m_TotalPanel;
    /// <summary>
    /// Start tags m_Home, m_HomeSteal and m_NextHome with 2, 1 and 3. ShitPanel switches on that
    /// tag to go home, start a visit, or move to another neighbour.
    /// </summary>
    public GameObject m_Home;
    public GameObject m_HomeSteal;

    public GameObject m_NextHome;
    public Text m_Text;

    [HeaderAttribute("机器人")]
    public Text m_PerName;
    public RawImage m_PerImage;
    public Text m_PerLevel;
    /// <summary>
    /// This is the visited player's tree. Tapping it calls GetFruits, and TreeAndGuozi disables its
    /// image when the roll gives no tree.
    /// </summary>
    public RawImage m_TreeImage;
    /// <summary>
    /// Update rewrites this text every frame with the remaining steal tries.
    /// </summary>
    public Text m_stealNum;
    public GameObject m_stealToVideo;

    private jsonChange jschange;
    private ReceiveNetData netdata;
    private SeedStore seedstore;
    private growthTree growthtree;
    [HeaderAttribute("弹窗")]
    public GameObject m_StealContent;
    public GameObject m_PlayVideo;

    [HeaderAttribute("弹窗")]
    public GameObject m_enemyTree;
    public GameObject m_Tree;
    public GameObject enemy1;
    /// <summary>
    /// This is the fruit type of the visited tree. TreeAndGuozi sets it to 0–2 for a bare tree and
    /// 0–4 for a fruiting one. GetFruits uses it as the index into _GuoShiNum and
    /// seedstore.listSeed.
    /// </summary>
    public int GteFruitID;
    [HideInInspector]
    public bool isCanSteal = false; //偷取状态
    /// <summary>
    /// This is a roll from 0 to 99 that picks which of the three tree states TreeAndGuozi builds.
    /// </summary>
    private int random3;

    public static ChangeScene Instance = null;
    /// <summary>
    /// This is the fruit left on the visited tree. It is 0 unless the last roll gave a fruiting
    /// tree (1–14), and each successful steal lowers it.
    /// </summary>
    private int fruitsNum;
    [HideInInspector]
    public DateTime stealResetDay;   //上次重置偷取次数的日期

    /// <summary>
    /// The helpers are looked up by object name. GameObject.Find only returns active objects, so
    /// each named object must exist and be active when this component wakes, or GetComponent is
    /// called on null. Instance exposes this component through a static field.
    /// </summary>
    void Awake()
    {
        jschange = GameObject.Find("Main Control").GetComponent<jsonChange>();
        netdata = GameObject.Find("GetData").GetComponent<ReceiveNetData>();
        seedstore = GameObject.Find("SeedStore").GetComponent<SeedStore>();
        growthtree = GameObject.Find("treeGrowth").GetComponent<growthTree>();
        Instance = this;
    }
    void OnEnable()
    {
    }

    void Start()
    {
        UIEventListener.Get(m_Home, 2).onIntClick += ShitPanel;
        UIEventListener.Get(m_HomeSteal, 1).onIntClick += ShitPanel;
        UIEventListener.Get(m_NextHome, 3).onIntClick += ShitPanel;

        UIEventListener.Get(m_PlayVideo).onClick += PlayVideo;
        UIEventListener.Get(m_TreeImage.gameObject).onClick += GetFruits;
        // Starting at today's date means the daily reset in Update first fires when the date
        // changes, not on launch.
        stealResetDay = DateTime.Now.Date;
    }




    /// <summary>
    /// Both visit cases slide the panel 771 units left over 0.1 s and roll a fresh neighbour. Case
    /// 3 also posts event 100402, and case 2 slides back to x = 0 and posts 100401. Any other tag
    /// does nothing.
    /// </summary>
    public void ShitPanel(GameObject g, int i)
    {
        switch (i)
        {
            case 1:
                m_NextHome.SetActive(true);
                m_TotalPanel.transform.DOLocalMoveX(-771, 0.1f);
                netdata.visit();
                Visit();
                break;
            case 2:
                m_TotalPanel.transform.DOLocalMoveX(0, 0.1f);
                NorroBexCallback.Instance.eventRidPost(DetailId.m_100401, 1);
                break;
            case 3:
                m_NextHome.SetActive(true);
                m_TotalPanel.transform.DOLocalMoveX(-771, 0.1f);
                netdata.visit();
                Visit();
                NorroBexCallback.Instance.eventRidPost(DetailId.m_100402, 1);
                break;

        }
    }
    /// <summary>
    /// The tree is rolled 0.1 s later in ITreeAndGuozi, which is the same duration as the panel
    /// slide in ShitPanel.
    /// </summary>
    public void Visit()
    {
        m_PerName.text = jsonChange.list.robot.nickname;
        m_PerLevel.text = jsonChange.list.robot.level;
        StartCoroutine(LoadRobotImage(jsonChange.list.robot.heat_img));
        StartCoroutine(ITreeAndGuozi());
    }

    IEnumerator ITreeAndGuozi()
    {
        yield return new WaitForSeconds(0.1f);
        TreeAndGuozi();
    }


    /// <summary>
    /// Yielding the WWW waits until the download finishes, and the downloaded texture is then
    /// assigned to the portrait.
    /// </summary>
    IEnumerator LoadRobotImage(string path)
    {
        WWW www = new WWW(path);
        yield return www;
        m_PerImage.texture = www.texture;
    }
    /// <summary>
    /// The popup opens only when no tries are left. It is labelled with the FreeSteal amount that
    /// GetStealNum will add, e.g. FreeSteal "3" shows "x3". int.Parse throws if the setting is not
    /// a whole number.
    /// </summary>
    public void ShitWindow()
    {
        if (DataManager.recordStealTimes <= 0)
        {
            m_StealContent.transform.FindChild("Num/Text").GetComponent<Text>().text = "x" + int.Parse(jsonChange.list.General.FreeSteal);
            m_StealContent.active = true;
        }
    }
    /// <summary>
    /// This posts event 100405 and requests a reward video tagged "stealNum". The tries themselves
    /// are added in GetStealNum.
    /// </summary>
    public void PlayVideo(GameObject g)
    {
        NorroBexCallback.Instance.eventRidPost(DetailId.m_100405, 1);
        NorroBexCallback.Instance.playNowRewardVideo(false, "stealNum");
    }
    /// <summary>
    /// Adds FreeSteal to the tries, e.g. 0 + 3 = 3. The message shows the new total rather than the
    /// amount added; the method then closes the popup and saves.
    /// </summary>
    public void GetStealNum()
    {

        UnityEngine.Debug.Log("成功获取偷取次数");
        DataManager.recordStealTimes += int.Parse(jsonChange.list.General.FreeSteal);
        seedstore.TextMove("获得" + DataManager.recordStealTimes + "次偷取次数", new Vector3(768, -271, 0), new Vector3(768, 329, 0));
        m_StealContent.active = false;
        UnityEngine.Debug.Log("SaveToLocal9--");
        RecordJson.Instance.SaveToLocal();
    }
    public void CloseStealNum()
    {
        NorroBexCallback.Instance.eventRidPost(DetailId.m_100406, 1);
    }

    /// <summary>
    /// Steals a random share of fruitsNum of type GteFruitID and adds it to the player's stock.
    /// With no tries it opens the refill popup, and with an empty tree it only shows a message.
    /// </summary>
    public void GetFruits(GameObject g)
    {
        UnityEngine.Debug.Log(GteFruitID + "：果实ID");

        int num = 0;
        if (DataManager.recordStealTimes <= 0)
        {
            ShitWindow();
            return;
        }
        System.Random rand1 = new System.Random();
        if (fruitsNum != 0)
        {
            // Next's upper bound is exclusive, so a tree of 10 gives 1–9 and at least one fruit
            // stays behind. With a single fruit, Next(1, 1) returns 1 and the tree is emptied.
            num = rand1.Next(1, fruitsNum);
        }
        else
        {
            num = 0;
        }
        UnityEngine.Debug.Log("当前全部果实" + fruitsNum + "偷取果实" + num);
        // num is 0 only when the tree was empty, which leads to the no-fruit message.
        if (num <= fruitsNum && num > 0)
        {
            fruitsNum = fruitsNum - num;
            NorroBexCallback.Instance.eventRidPost("100503", 1);
            // A double-steal charge is spent after the tree was already reduced, so the tree loses
            // num while the player gets twice num. For example, 4 taken from the tree gives 8 to
            // the player.
            if (DataManager.Steal_two > 0)
            {
                DataManager.Steal_two--;
                int ratio = int.Parse(jsonChange.list.General.FruitProportion) % 100;
                num *= 2;
            }
            else
            { int ratio = int.Parse(jsonChange.list.General.FruitProportion) % 100;
            }
            // ProduceGuoZi adds to _GuoShiNum[GteFruitID] and saves.
            ProduceGuoZi(GteFruitID, num);
            fruitMove.Instance.StartApp(1);
            seedstore.TextMove("获得" + seedstore.listSeed[GteFruitID].name + "x" + num, new Vector3(768, -271, 0), new Vector3(768, 329, 0));
        }
        else
        {
            seedstore.TextMove("没有可偷取的果实哦~~", new Vector3(768, -271, 0), new Vector3(768, 329, 0));
               
        }

    }

    /// <summary>
    /// random3 in 0–99 is compared with the JSON ratios. Below TreeRatio_1 there is no tree, up to
    /// TreeRatio_2 + 20 a tree without fruit, and above that a tree with fruit. E.g. with 30 and
    /// 40, rolls 0–29 give no tree, 30–60 a bare tree and 61–99 fruit. Each branch also shows 0–4
    /// small trees and places them with setPos; the method then saves and returns the fruit type.
    /// </summary>
    public int TreeAndGuozi()
    {
        System.Random rand1 = new System.Random();
        int noFruitsRatio = int.Parse(jsonChange.list.General.TreeRatio_1);
        int noStealRatio = int.Parse(jsonChange.list.General.TreeRatio_2);
        int CanStealRatio = int.Parse(jsonChange.list.General.TreeRatio_3);

        random3 = rand1.Next(0, 100);
        int OnSaoDang = int.Parse(jsonChange.list.General.StealFWRatio);
        int OnShouGe = int.Parse(jsonChange.list.General.StealFruitsRatio);
        int OnGetWater = int.Parse(jsonChange.list.General.StealWaterRatio);

        // random2 (0–98) picks the bare-tree variant against StealWaterRatio and also serves as
        // that tree's growth value for its picture.
        int random2 = rand1.Next(0, 99);
        int random4 = rand1.Next(100);

        //reset
        for (int i = 0; i < m_enemyTree.transform.childCount; i++)
        {
            // All small trees are hidden first, so only those switched on below stay visible. When
            // 0 is rolled, none appear.
            m_enemyTree.transform.GetChild(i).gameObject.active = false;
        }

        if (random3 < noFruitsRatio)
        {
            isCanSteal = false;
            UnityEngine.Debug.Log("五果树无果实");
            fruitsNum = 0;
            m_TreeImage.GetComponent<RawImage>().enabled = false;
            UnityEngine.Debug.Log("果树隐藏");
            // Next(0, 5) gives 0 to 4, so only children 0–3 can be shown here. Each shows its
            // "two" marker while a double-steal charge is held, plus a water figure drawn from
            // [WaterNum_min, WaterNum_max).
            int enemtrees = rand1.Next(0, 5);
            for (int ii = 0; ii < enemtrees; ii++)
            {
                int enemywater = rand1.Next(jsonChange.WaterNum_min, jsonChange.WaterNum_max);
                m_enemyTree.transform.GetChild(ii).gameObject.active = true;
                if (DataManager.Steal_two > 0)
                {
                    m_enemyTree.transform.GetChild(ii).FindChild("two").gameObject.active = true;
                }
                else
                {
                    m_enemyTree.transform.GetChild(ii).FindChild("two").gameObject.active = false;
                }

                m_enemyTree.transform.GetChild(ii).FindChild("Text").GetComponent<Text>().text = "" + enemywater;
                m_enemyTree.transform.GetChild(ii).localPosition = new Vector3(rand1.Next(-200, 200), rand1.Next(100, 255), 0);
            }
            for (int ii = 0; ii < m_enemyTree.transform.childCount; ii++)
            {
                // setPos runs on every child, shown or hidden, and replaces any position set in
                // the loop above.
                setPos(m_enemyTree.transform.GetChild(ii).gameObject, ii);
            }
            seedstore.TextMove("该玩家还没有种植果树哦", new Vector3(768, -271, 0), new Vector3(768, 329, 0));
        }
        else if (random3 >= noFruitsRatio && random3 <= noStealRatio + 20)
        {
            isCanSteal = false;
            UnityEngine.Debug.Log("有果树，无果实");
            fruitsNum = 0;
          
            if (random2 < OnGetWater)
            {
                UnityEngine.Debug.Log("1");
                GteFruitID = rand1.Next(0, 3);

                // random2 becomes the growth value here, e.g. 45 selects picture stage 2 in
                // ChangeTreePic.
                ChangeTreePic(m_TreeImage, GteFruitID, random2);
                int enemtrees = rand1.Next(0, 5);
                int enemyfruits = rand1.Next(0, 9);
                for (int ii = 0; ii < enemtrees; ii++)
                {
                    int enemywater = rand1.Next(jsonChange.WaterNum_min, jsonChange.WaterNum_max);
                    m_enemyTree.transform.GetChild(ii).gameObject.active = true;
                    if (DataManager.Steal_two > 0)
                    {
                        m_enemyTree.transform.GetChild(ii).FindChild("two").gameObject.active = true;
                    }
                    else
                    {
                        m_enemyTree.transform.GetChild(ii).FindChild("two").gameObject.active = false;
                    }
                    m_enemyTree.transform.GetChild(ii).FindChild("Text").GetComponent<Text>().text = "" + enemywater;

                }
                for (int k = 0; k < m_enemyTree.transform.childCount; k++)
                {
                    setPos(m_enemyTree.transform.GetChild(k).gameObject, k);
                }
            }
            else if (random2 >= OnGetWater)
            {
                isCanSteal = false;
                UnityEngine.Debug.Log("有果树，不可收割");
                GteFruitID = rand1.Next(0, 3);
                fruitsNum = 0;
                int enemtrees = rand1.Next(0, 5);
                int enemyfruits = rand1.Next(0, 4);
                ChangeTreePic(m_TreeImage, GteFruitID, random2);
                //有果树无果子
                for (int i = 0; i < enemtrees; i++)
                {
                    int enemywater = rand1.Next(jsonChange.WaterNum_min, jsonChange.WaterNum_max);
                    m_enemyTree.transform.GetChild(i).gameObject.active = true;
                    if (DataManager.Steal_two > 0)
                    {
                        m_enemyTree.transform.GetChild(i).FindChild("two").gameObject.active = true;
                    }
                    else
                    {
                        m_enemyTree.transform.GetChild(i).FindChild("two").gameObject.active = false;
                    }
                    m_enemyTree.transform.GetChild(i).FindChild("Text").GetComponent<Text>().text = "" + enemywater;
                }
            }
            for (int ii = 0; ii < m_enemyTree.transform.childCount; ii++)
            {
                setPos(m_enemyTree.transform.GetChild(ii).gameObject, ii);
            }
        }
        else if (random3 > noStealRatio + 20)
        {
            // get fruit    
            fruitsNum = rand1.Next(1, 15);
            // fruitsNum is set to 1–14 on the line above. The fruit type here ranges over 0–4,
            // which is wider than in the bare-tree branches, and the value 100 passed below always
            // selects full-grown stage 4.
            GteFruitID = rand1.Next(0, 5);
            growthtree.ChangeFruitsPic(GteFruitID);
            
            int enemtrees = rand1.Next(0, 5);
            ChangeTreePic(m_TreeImage, GteFruitID, 100);
            //有果树有果子
            for (int i = 0; i < enemtrees; i++)
            {
                int enemywater = rand1.Next(jsonChange.WaterNum_min, jsonChange.WaterNum_max);
                m_enemyTree.transform.GetChild(i).gameObject.active = true;
                if (DataManager.Steal_two > 0)
                {
                    m_enemyTree.transform.GetChild(i).FindChild("two").gameObject.active = true;
                }
                else
                {
                    m_enemyTree.transform.GetChild(i).FindChild("two").gameObject.active = false;
                }
                m_enemyTree.transform.GetChild(i).FindChild("Text").GetComponent<Text>().text = "" + enemywater;
            }
            for (int ii = 0; ii < m_enemyTree.transform.childCount; ii++)
            {
                setPos(m_enemyTree.transform.GetChild(ii).gameObject, ii);
            }
        }
        UnityEngine.Debug.Log("SaveToLocal12--");
        RecordJson.Instance.SaveToLocal();
        return GteFruitID;
    }

    /// <summary>
    /// Sets the "two" marker on the first five children of both m_enemyTree and m_Tree; GetChild
    /// throws if either has fewer. Update calls this every frame, so the markers follow Steal_two
    /// whatever TreeAndGuozi set.
    /// </summary>
    public void IsCloseTreeTwo(bool b)
    {
        for (int ii = 0; ii < 5; ii++)
        {
            m_enemyTree.transform.GetChild(ii).FindChild("two").gameObject.active = b;
        }

        for (int i = 0; i < 5; i++)
        {
            m_Tree.transform.GetChild(i).FindChild("two").gameObject.active = b;
        }
    }
    /// <summary>
    /// Adds an exact count of fruit type guozi and saves. guozi must be a valid index into
    /// _GuoShiNum.
    /// </summary>
    public void ProduceGuoZi(int guozi,int stealNum)
    {
        DataManager._GuoShiNum[guozi] += stealNum;
        UnityEngine.Debug.Log("SaveToLocal16--");
        RecordJson.Instance.SaveToLocal();
    }
    /// <summary>
    /// Adds a random 10–29 of the fruit, because Next's upper bound is exclusive, then saves.
    /// </summary>
    public void ProduceGuoZi(int guozi)
    {
        System.Random rand4 = new System.Random();
        int dd = rand4.Next(10, 30);
        DataManager._GuoShiNum[guozi] += dd;
        UnityEngine.Debug.Log("SaveToLocal17--");
        RecordJson.Instance.SaveToLocal();
    }
    /// <summary>
    /// Maps a growth value to one of five picture stages: up to 1 gives 0, up to 30 gives 1, up to
    /// 60 gives 2, up to 99 gives 3, and above 99 gives 4. For example, 45 gives stage 2 and 100
    /// gives stage 4.
    /// </summary>
    public void ChangeTreePic(RawImage image,int treeId, float val)
    {
        if (val <= 1)
        {
            seedstore.TreePic(image, treeId,0);
        }
        else if (val > 1 && val <= 30)
        {
            seedstore.TreePic(image, treeId,1);
        }
        else if (val > 30 && val <= 60)
        {
            seedstore.TreePic(image, treeId,2);
        }
        else if (val > 60 && val <= 99)
        {
            seedstore.TreePic(image, treeId,3);
        }
        else if (val > 99)
        {
            seedstore.TreePic(image, treeId,4);
        }

    }

    /// <summary>
    /// The daily reset fires once, on the first frame of a new day, also when no frame ran at
    /// midnight (the app paused). It sets tries to StealTimes rather than adding to them.
    /// </summary>
    public void Update()
    {
        if (stealResetDay != DateTime.Now.Date)
        {
            stealResetDay = DateTime.Now.Date;
            DataManager.recordStealTimes = (int.Parse(jsonChange.list.General.StealTimes));
            RecordJson.Instance.SaveToLocal();
        }
        
        // Negative tries are clamped to zero before the counter text is refreshed each frame.
        if (DataManager.recordStealTimes < 0)
            DataManager.recordStealTimes = 0;
        m_stealNum.text = "剩余偷取次数:" + DataManager.recordStealTimes;
        // This is applied every frame, so once GetFruits spends the last double-steal charge, the
        // markers hide on the next frame.
        if (DataManager.Steal_two <= 0)
        {
            IsCloseTreeTwo(false);
        }
        else
        {
            IsCloseTreeTwo(true);
        }
    }

   /// <summary>
   /// Places child i in one of five horizontal bands, from 0 leftmost to 4 rightmost; any other i
   /// leaves the position unchanged. The height uses r in 1–19, with w in [−10r, 50 + 10r) and h in
   /// [81 + 10r, 100 + 10r). This keeps w below h, so Next(w, h) is valid; e.g. r = 5 gives w in
   /// [−50, 100) and h in [131, 150).
   /// </summary>
   public void setPos(GameObject enemyIns, int i)
    {
        System.Random rd = new System.Random();
        int r = rd.Next(1, 20);
        int w = rd.Next(-r * 10, 50 + r * 10);
        int h = rd.Next(81 + r * 10 , 100 + r * 10);
        // Each call blocks the calling thread for 100 ms, so a loop over five children takes about
        // half a second.
        System.Threading.Thread.Sleep(100);
        switch (i)
        {
            case 0: enemyIns.transform.localPosition = new Vector3(rd.Next(-200,  -120), rd.Next(w, h), 0); break;
            case 1: enemyIns.transform.localPosition = new Vector3(rd.Next(-80,  0), rd.Next(w, h), 0); break;
            case 2: enemyIns.transform.localPosition = new Vector3(rd.Next(40,  80), rd.Next(w, h), 0); break;
            case 3: enemyIns.transform.localPosition = new Vector3(rd.Next(120,  150), rd.Next(w, h), 0); break;
            case 4: enemyIns.transform.localPosition = new Vector3(rd.Next(180,  220), rd.Next(w, h), 0); break;
        }
    }
}
