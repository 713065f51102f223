/*
 * Runs the seed shop of a tree-planting game: it builds one shop row per Seed_Shop config entry,
 * keeps each row's buttons in step with player level, video unlocks and the planted tree, and
 * handles buying and planting. Awake finds the control panel and growth tree, loads tree,
 * currency, seed and exchange textures from Resources, and fills the toast text list that TextMove
 * reads by index. InitSeed builds the rows into listSeed, seedAttributes and m_GetGame, then
 * getSeed hooks the first five rows' buttons to ChooseTree and SwitchToVideoGetLock. BuyType and
 * the LockButActon and BuyButAction helpers switch each row's child objects on and off from
 * DataManager.level, isvideoLock and isPlant. A purchase goes through ChooseTree directly, or
 * through a reward video whose callbacks, LookVideoNoLock and LookVideoPlant, read the row index
 * after the '_' in their string; TreePic shows the tree and RecordJson.Instance.SaveToLocal
 * persists the state.
 */
using DG.Tweening;
using LitJson;
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class SeedStore : MonoBehaviour
{
    public Text m_Text;
    public Text m_Text1;
    public Text m_Text2;
    /// <summary>
    /// Shop rows in config order. Index i here is the same i used for Seed_Shop entries, seedTex2d,
    /// DataManager.isPlant, DataManager.isvideoLock, SendId and the TreePic species, so rows must
    /// only be appended by InitSeed.
    /// </summary>
    public List<GameObject> listSeed = new List<GameObject>();                                  //种子集合
    /// <summary>
    /// Config copy for each row, keyed by the row object. BuyType is "1" or "2" for a currency
    /// purchase and "3" for a video purchase; Unlocking is "None", "-1" for a video unlock, or a
    /// level number as text.
    /// </summary>
    public Dictionary<GameObject, Seed_Shop> seedAttributes = new Dictionary<GameObject, Seed_Shop>();     //种子属性集合
    /// <summary>
    /// Rows looked up by SeedName, which InitSeed also sets as the object name; Dictionary.Add
    /// throws if two config entries share a name.
    /// </summary>
    public Dictionary<string, GameObject> m_GetGame = new Dictionary<string, GameObject>();

    [HideInInspector]
    public List<Texture2D> allTex2d = new List<Texture2D>();               //点币或红包图片
    //搬运
    public List<Texture2D> seedTex2d = new List<Texture2D>();                  //种子
    /// <summary>
    /// Only index 0 is read, as the icon for non-"1" rows on the app_game001 channel while the
    /// tutorial is not fully done.
    /// </summary>
    public List<Texture2D> ChangeRedBag = new List<Texture2D>();              //兑换红包
    private List<Sprite> allTex2d_sp = new List<Sprite>();               //点币或红包图片
    [HideInInspector]
    public List<Vector3> InitPicPos = new List<Vector3> {new Vector3(11,0,0), new Vector3(11, 0, 0), new Vector3(11, 0, 0), new Vector3(11, 0, 0), new Vector3(11, 0, 0) };

    /// <summary>
    /// Tree textures keyed by asset name. TreePic builds keys as 5 * species + stage, so the tree
    /// assets must be named "0", "1", "2" and so on for the lookups to hit.
    /// </summary>
    public Dictionary<string, Texture2D> _DicTree = new Dictionary<string, Texture2D>();

    /// <summary>
    /// Display for the planted tree; the two-argument and three-argument TreePic overloads change
    /// its texture and size.
    /// </summary>
    public RawImage Tree;
    public GameObject m_Content;
    //搬运

    public bool isHavaTree = false;
    /// <summary>
    /// Set once InitSeed has built the rows; it keeps later calls from building a second set.
    /// </summary>
    public bool isHaveSeed = false;

    /// <summary>
    /// Toast texts in Awake's Add order. TextMove(0) is used when a tree is already planted and
    /// TextMove(1) after planting, so inserting a line before these shifts what those calls show.
    /// </summary>
    private List<string> showTipStr = new List<string>();

    Vector3 vStartPos = new Vector3(0, -200, 0);
    Vector3 vEndPos = new Vector3(0, 200, 0);

    public Text m_showTip;

    /// <summary>
    /// The ControlPanel found in Awake; ChooseTree and LookVideoPlant hide its shop and background
    /// panels, and it shows the gold and unlock popups.
    /// </summary>
    private ControlPanel panel;
    private growthTree growthtree;
    /// <summary>
    /// Row index of the planted seed. treeGggg and treeGgggYinDao read the planted seed's
    /// ProgressBar through it, so it must be a valid listSeed index once the growth bar is used.
    /// </summary>
    public int treeId ;

    /// <summary>
    /// Awake runs before any other method here, which matters because InitSeed, BuyType and TreePic
    /// all read the textures and panel this sets up.
    /// </summary>
    public void Awake()
    {
        // GameObject.Find only returns active objects, so "Panel" and "treeGrowth" must be active
        // in the scene when this component wakes, or GetComponent is called on null.
        this.panel = GameObject.Find("Panel").GetComponent<ControlPanel>();

        growthtree = GameObject.Find("treeGrowth").GetComponent<growthTree>();

        // The growth slider stays hidden until treeGggg or treeGgggYinDao shows it.
        growthtree.m_growthSlider.gameObject.SetActive(false);
        //加载树
        ResoAll(NetInterface.seedPath, _DicTree);
        //加载金钱，或者什么Money/1
        ResoAll(NetInterface.moneyPath, allTex2d);
        //加载种子图片，或者
        ResoAll(NetInterface.seed, seedTex2d);
        //加载换红包
        ResoAll(NetInterface.ChangeRedBagPath, ChangeRedBag);
        //显示，如果没有选择树木，显示当前种植，
        showTipStr.Add("当前已种植果树,快去浇水吧");
        // Index 1, shown after a successful planting.
        showTipStr.Add("种植成功");
        showTipStr.Add("快去浇水让它茁壮成长吧!");
        //浇水完成，可以收取，
        showTipStr.Add("可收货");
        // Indexes 4 and 5 are not passed to TextMove anywhere in this class.
        showTipStr.Add("请先种植一棵果树吧");
        showTipStr.Add("没有果实哦,快去种植吧");
    }

    public void OnEnable()
    {
    }

    /// <summary>
    /// Hooks the buttons of exactly the first five rows, so listSeed must hold at least five rows
    /// and each needs "seed", "seedVideo" and "seedVideoBuy" children, or Find returns null and the
    /// call throws.
    /// </summary>
    public void getSeed()
    {
        // The buy button sends its row index to ChooseTree; the treeId given here is its value at
        // the moment getSeed runs, which InitSeed triggers on the first build.
        UIEventListener.Get(listSeed[0].transform.Find("seed").gameObject, 0, treeId).onDoubleIntClick += ChooseTree;
        UIEventListener.Get(listSeed[1].transform.Find("seed").gameObject, 1, treeId).onDoubleIntClick += ChooseTree;
        UIEventListener.Get(listSeed[2].transform.Find("seed").gameObject, 2, treeId).onDoubleIntClick += ChooseTree;
        UIEventListener.Get(listSeed[3].transform.Find("seed").gameObject, 3, treeId).onDoubleIntClick += ChooseTree;
        UIEventListener.Get(listSeed[4].transform.Find("seed").gameObject, 4, treeId).onDoubleIntClick += ChooseTree;

        // The video-unlock button only starts a reward video; the row opens later in
        // LookVideoNoLock.
        UIEventListener.Get(listSeed[0].transform.Find("seedVideo").gameObject, 0).onIntClick += SwitchToVideoGetLock;
        UIEventListener.Get(listSeed[1].transform.Find("seedVideo").gameObject, 1).onIntClick += SwitchToVideoGetLock;
        UIEventListener.Get(listSeed[2].transform.Find("seedVideo").gameObject, 2).onIntClick += SwitchToVideoGetLock;
        UIEventListener.Get(listSeed[3].transform.Find("seedVideo").gameObject, 3).onIntClick += SwitchToVideoGetLock;
        UIEventListener.Get(listSeed[4].transform.Find("seedVideo").gameObject, 4).onIntClick += SwitchToVideoGetLock;

        // The video-buy button also goes through ChooseTree, whose case 3 hands over to
        // SwitchToVideoBuy, so it still respects the already-planted check.
        UIEventListener.Get(listSeed[0].transform.Find("seedVideoBuy").gameObject, 0).onDoubleIntClick += ChooseTree;
        UIEventListener.Get(listSeed[1].transform.Find("seedVideoBuy").gameObject, 1).onDoubleIntClick += ChooseTree;
        UIEventListener.Get(listSeed[2].transform.Find("seedVideoBuy").gameObject, 2).onDoubleIntClick += ChooseTree;
        UIEventListener.Get(listSeed[3].transform.Find("seedVideoBuy").gameObject, 3).onDoubleIntClick += ChooseTree;
        UIEventListener.Get(listSeed[4].transform.Find("seedVideoBuy").gameObject, 4).onDoubleIntClick += ChooseTree;
    }

    void Start()
    {
    }
    //当商店刷新的时候调用这个函数
    public void ResetSeedBut()
    {
        Debug.Log("当前等级" + DataManager.level);
        //判断玩家等级来进行刷新
        BuyType();
        // Saves after the refresh, so the isPlant and isvideoLock values that BuyType reads are
        // stored together with the new button state.
        RecordJson.Instance.SaveToLocal();
    }
    //种子按钮
    public void BuyType()
    {
        // seedAttributes and listSeed grow together in InitSeed, so the counts match;
        // DataManager.isPlant and isvideoLock must be at least this long as well.
        for (int i = 0; i < seedAttributes.Count; i++)
        {
            // Level-unlocked rows. Unlocking must be a number here or int.Parse throws; a row
            // whose level isn't reached yet is left exactly as it is. Example: Unlocking "5" with
            // level 4 leaves the "Lv.5" label; at level 5 the row opens.
            if (seedAttributes[listSeed[i]].Unlocking != "-1" && seedAttributes[listSeed[i]].Unlocking != "None")           //解锁条件
            {
                if (DataManager.level >= int.Parse(seedAttributes[listSeed[i]].Unlocking))
                {
                    // A currency row hides the video and level buttons and the lock overlay, then
                    // shows either the buy button or the "当前种植" label.
                    if (seedAttributes[listSeed[i]].BuyType == "1" || seedAttributes[listSeed[i]].BuyType == "2")    //点币或红包
                    {
                        listSeed[i].transform.FindChild("seedVideo").gameObject.active = false;
                        listSeed[i].transform.FindChild("seedLevel").gameObject.active = false;
                        listSeed[i].transform.FindChild("seedVideoBuy").gameObject.active = false;
                        listSeed[i].transform.FindChild("appImage/lockImage").GetComponent<RawImage>().enabled = false;
                        listSeed[i].transform.Find("appImage/lockImage/Image").GetComponent<RawImage>().enabled = false;

                        // With a tree planted, the row marked -1 in isPlant gets the label instead
                        // of the buy button. Without a tree, every currency row shows its buy
                        // button, even if isPlant still holds -1.
                        if (DataManager._isHavaTree)
                        {
                            if (DataManager.isPlant[i] == -1)                  //如果现在植株的种类有这个
                            {
                                listSeed[i].transform.FindChild("seedNone").gameObject.active = true;
                                listSeed[i].transform.FindChild("seedNone/Text").GetComponent<Text>().text = "当前种植";
                                listSeed[i].transform.FindChild("seed").gameObject.active = false;
                            }
                            else
                            {
                                listSeed[i].transform.FindChild("seedNone").gameObject.active = false;
                                listSeed[i].transform.FindChild("seedNone/Text").GetComponent<Text>().text = "";
                                listSeed[i].transform.FindChild("seed").gameObject.active = true;
                            }

                        }
                        else
                        {
                            listSeed[i].transform.FindChild("seedNone").gameObject.active = false;
                            listSeed[i].transform.FindChild("seedNone/Text").GetComponent<Text>().text = "";
                            listSeed[i].transform.FindChild("seed").gameObject.active = true;
                        }
                    }
                    else            //看视频购买
                    {
                        // A video-purchase row does not check _isHavaTree; it shows seedVideoBuy
                        // unless its isPlant entry is -1.
                        listSeed[i].transform.FindChild("seed").gameObject.active = false;
                        listSeed[i].transform.FindChild("seedLevel").gameObject.active = false;
                        listSeed[i].transform.FindChild("seedVideo").gameObject.active = false;
                        listSeed[i].transform.FindChild("appImage/lockImage").GetComponent<RawImage>().enabled = false;
                        listSeed[i].transform.Find("appImage/lockImage/Image").GetComponent<RawImage>().enabled = false;

                        if (DataManager.isPlant[i] == -1)                  //如果现在植株的种类有这个
                        {
                            listSeed[i].transform.FindChild("seedNone").gameObject.active = true;
                            listSeed[i].transform.FindChild("seedNone/Text").GetComponent<Text>().text = "当前种植";
                            listSeed[i].transform.FindChild("seedVideoBuy").gameObject.active = false;
                        }
                        else
                        {
                            listSeed[i].transform.FindChild("seedNone").gameObject.active = false;
                            listSeed[i].transform.FindChild("seedNone/Text").GetComponent<Text>().text = "";
                            listSeed[i].transform.FindChild("seedVideoBuy").gameObject.active = true;
                        }
                    }
                }
            }
            else if (seedAttributes[listSeed[i]].Unlocking == "-1")        //看视频解锁
            {
                // Video-unlock rows change only after isvideoLock[i] is -1, which LookVideoNoLock
                // or LockButActon case 2 set; until then the row keeps the lock overlay and video
                // button from InitSeed.
                if (DataManager.isvideoLock[i] == -1)
                {
                    if (seedAttributes[listSeed[i]].BuyType == "1" || seedAttributes[listSeed[i]].BuyType == "2")    //点币或红包
                    {
                        // Unlike the level branch, this one leaves "seedLevel" and "seedVideoBuy"
                        // as they were, which InitSeed already turned off for "-1" rows.
                        listSeed[i].transform.FindChild("seedVideo").gameObject.active = false;
                        listSeed[i].transform.FindChild("appImage/lockImage").GetComponent<RawImage>().enabled = false;
                        listSeed[i].transform.Find("appImage/lockImage/Image").GetComponent<RawImage>().enabled = false;
                        if (DataManager._isHavaTree)
                        {
                            if (DataManager.isPlant[i] == -1)                  //如果现在植株的种类有这个
                            {
                                listSeed[i].transform.FindChild("seedNone").gameObject.active = true;
                                listSeed[i].transform.FindChild("seedNone/Text").GetComponent<Text>().text = "当前种植";
                                listSeed[i].transform.FindChild("seed").gameObject.active = false;
                            }
                            else
                            {
                                listSeed[i].transform.FindChild("seedNone").gameObject.active = false;
                                listSeed[i].transform.FindChild("seedNone/Text").GetComponent<Text>().text = "";
                                listSeed[i].transform.FindChild("seed").gameObject.active = true;
                            }

                        }
                        else
                        {
                            listSeed[i].transform.FindChild("seedNone").gameObject.active = false;
                            listSeed[i].transform.FindChild("seedNone/Text").GetComponent<Text>().text = "";
                            listSeed[i].transform.FindChild("seed").gameObject.active = true;
                        }

                    }
                    else            //看视频购买
                    {
                        listSeed[i].transform.FindChild("seed").gameObject.active = false;
                        listSeed[i].transform.FindChild("seedLevel").gameObject.active = false;
                        listSeed[i].transform.FindChild("seedVideo").gameObject.active = false;
                        listSeed[i].transform.FindChild("appImage/lockImage").GetComponent<RawImage>().enabled = false;
                        listSeed[i].transform.Find("appImage/lockImage/Image").GetComponent<RawImage>().enabled = false;


                        if (DataManager.isPlant[i] == -1)                  //如果现在植株的种类有这个
                        {
                            listSeed[i].transform.FindChild("seedNone").gameObject.active = true;
                            listSeed[i].transform.FindChild("seedNone/Text").GetComponent<Text>().text = "当前种植";
                            listSeed[i].transform.FindChild("seedVideoBuy").gameObject.active = false;
                        }
                        else
                        {
                            listSeed[i].transform.FindChild("seedNone").gameObject.active = false;
                            listSeed[i].transform.FindChild("seedNone/Text").GetComponent<Text>().text = "";
                            listSeed[i].transform.FindChild("seedVideoBuy").gameObject.active = true;
                        }

                    }
                }
            }
            else if (seedAttributes[listSeed[i]].Unlocking == "None")    //没有解锁条件
            {
                // Rows with no unlock condition get the same currency or video-purchase handling,
                // with no level or unlock check first.
                if (seedAttributes[listSeed[i]].BuyType == "1" || seedAttributes[listSeed[i]].BuyType == "2")    //点币或红包
                {
                    listSeed[i].transform.FindChild("seedVideo").gameObject.active = false;
                    listSeed[i].transform.FindChild("seedLevel").gameObject.active = false;
                    listSeed[i].transform.FindChild("seedVideoBuy").gameObject.active = false;
                    listSeed[i].transform.FindChild("appImage/lockImage").GetComponent<RawImage>().enabled = false;
                    listSeed[i].transform.Find("appImage/lockImage/Image").GetComponent<RawImage>().enabled = false;

                    if (DataManager._isHavaTree)
                    {
                        if (DataManager.isPlant[i] == -1)                  //如果现在植株的种类有这个
                        {
                            listSeed[i].transform.FindChild("seedNone").gameObject.active = true;
                            listSeed[i].transform.FindChild("seedNone/Text").GetComponent<Text>().text = "当前种植";
                            listSeed[i].transform.FindChild("seed").gameObject.active = false;
                        }
                        else
                        {
                            listSeed[i].transform.FindChild("seedNone").gameObject.active = false;
                            listSeed[i].transform.FindChild("seedNone/Text").GetComponent<Text>().text = "";
                            listSeed[i].transform.FindChild("seed").gameObject.active = true;
                        }

                    }
                    else
                    {
                        listSeed[i].transform.FindChild("seedNone").gameObject.active = false;
                        listSeed[i].transform.FindChild("seedNone/Text").GetComponent<Text>().text = "";
                        listSeed[i].transform.FindChild("seed").gameObject.active = true;
                    }

                }
                else            //看视频购买
                {
                    listSeed[i].transform.FindChild("seed").gameObject.active = false;
                    listSeed[i].transform.FindChild("seedLevel").gameObject.active = false;
                    listSeed[i].transform.FindChild("seedVideo").gameObject.active = false;
                    listSeed[i].transform.FindChild("appImage/lockImage").GetComponent<RawImage>().enabled = false;
                    listSeed[i].transform.Find("appImage/lockImage/Image").GetComponent<RawImage>().enabled = false;


                    if (DataManager.isPlant[i] == -1)                  //如果现在植株的种类有这个
                    {
                        listSeed[i].transform.FindChild("seedNone").gameObject.active = true;
                        listSeed[i].transform.FindChild("seedNone/Text").GetComponent<Text>().text = "当前种植";
                        listSeed[i].transform.FindChild("seedVideoBuy").gameObject.active = false;
                    }
                    else
                    {
                        listSeed[i].transform.FindChild("seedNone").gameObject.active = false;
                        listSeed[i].transform.FindChild("seedNone/Text").GetComponent<Text>().text = "";
                        listSeed[i].transform.FindChild("seedVideoBuy").gameObject.active = true;
                    }

                }

            }
        }
        // Persists after every refresh, in addition to the save ResetSeedBut makes after calling
        // this.
        RecordJson.Instance.SaveToLocal();
    }

    /// <summary>
    /// Nothing here records which popups have been shown, so every call opens one for each row
    /// whose level is reached, including ones opened before.
    /// </summary>
    public void LockShow()
    {
        //还需要进行东西的展示
        for (int i = 0; i < seedAttributes.Count; i++)
        {
            // Only level-unlocked rows count; "None" and "-1" rows are skipped, and a non-numeric
            // Unlocking would throw in int.Parse.
            if (seedAttributes[listSeed[i]].Unlocking != "-1" && seedAttributes[listSeed[i]].Unlocking != "None")
            {
                if (DataManager.level >= int.Parse(seedAttributes[listSeed[i]].Unlocking))
                {
                    this.panel.LockWondow(listSeed[i].name, i);
                }
            }

        }
    }
    //果树成长值计算0==0.25(单位量)
    public float treeGggg()
    {

        // Shows the growth slider and lets growthTree compute a growth value from the planted
        // seed's ProgressBar text; treeId picks the row.
        this.growthtree.m_growthSlider.gameObject.SetActive(true);
        return this.growthtree.CalculateGrowthNum(seedAttributes[listSeed[treeId]].ProgressBar);
     }
   
    public float treeGgggYinDao()
    {

        // Same as treeGggg, but the value comes from the growthTree method for the tutorial flow.
        this.growthtree.m_growthSlider.gameObject.SetActive(true);
        return this.growthtree.CalculateGrowthNumYinDao(seedAttributes[listSeed[treeId]].ProgressBar);
    }
    //选择果树，
    public void ChooseTree(GameObject o, int i,int j)
    {
        //等级解锁，以及道具解锁
        if (NorroBexCallback.Instance.getQuDao() == "app_game001")
        {
            
            // ChooseTree runs the same purchase in three branches: the app_game001 channel, the
            // unfinished tutorial, and all other cases. This first branch returns early in both
            // paths, so the save at the end of the method is not reached from here.
            Debug.Log("选择果树");
            //判断是否已经种植
            if (!isHavaTree)
            {
                // BuyType "1" is paid from TotalGlod, "2" from TotalRedBag, and "3" starts a
                // reward video. Any other number matches no case and nothing is bought; text that
                // isn't a number makes int.Parse throw.
                int k = int.Parse(seedAttributes[listSeed[i]].BuyType);
                switch (k)
                {
                    case 1:

                        // Affordability check. Example: price "30" with 25 gold gives -5, so the
                        // gold popup opens; with exactly 30 gold the result is 0, the purchase
                        // goes through and the balance ends at 0.
                        if (DataManager.TotalGlod - double.Parse(seedAttributes[listSeed[i]].BuyPrice) >= 0)
                        {
                            DataManager.TotalGlod -= double.Parse(seedAttributes[listSeed[i]].BuyPrice);
                            // The -1 in isPlant is the mark BuyType and LockButActon use to show
                            // the "当前种植" label on this row.
                            isHavaTree = true;
                            DataManager.isPlant[i] = -1;
                            // j is the stage passed to TreePic, so the tree opens at that stage's
                            // texture.
                            TreePic(i, j);
                            TextMove(1);
                            // Hides the shop and its background once the purchase succeeds; on
                            // failure the shop stays open.
                            panel.m_seedStore_Par.active = false;
                            panel.m_BgPanel.active = false;
                            treeId = i;
                            DataManager.treeId = treeId;
                            // Sends the analytics event for this row; SendId only maps rows 0 to
                            // 4.
                            SendId(i);
                        }
                        else
                        {
                            // A gold shortfall opens a panel popup, while a red bag shortfall
                            // below shows a toast.
                            panel.GoldWondow();
                        }
                        break;
                    case 2:
                        if (DataManager.TotalRedBag - double.Parse(seedAttributes[listSeed[i]].BuyPrice) >= 0)
                        {
                            DataManager.TotalRedBag -= double.Parse(seedAttributes[listSeed[i]].BuyPrice);
                            isHavaTree = true;
                            DataManager.isPlant[i] = -1;
                            TreePic(i, j);
                            TextMove(1);
                            panel.m_seedStore_Par.active = false;
                            panel.m_BgPanel.active = false;
                            treeId = i;
                            DataManager.treeId = treeId;
                            SendId(i);
                        }
                        else
                        {
                            TextMove("红包余额不足！");
                        }
                        break;
                    case 3:
                        // Only starts the video; planting, the isPlant mark and treeId are set
                        // later in LookVideoPlant. Until then isHavaTree stays false.
                        SwitchToVideoBuy(null, i);
                        break;

                }

                // Mirrors the local flag into DataManager, where BuyType reads it.
                DataManager._isHavaTree = isHavaTree;
                return;
            }

            else
            {
                // Already planted: refresh the rows and show toast 0 instead of buying.
                ResetSeedBut();

                TextMove(0);
                return;
            }
    

    }
        else if(DataManager.IsOverYinDao==false)
        {
            //转跳
            
            EventPenetrate.Instance.target = PersonYinDao.Instance.m_YinDao1[2].GetComponent<RawImage>();

            // Tutorial branch, taken when the channel isn't app_game001 and IsOverYinDao is false.
            // It moves the tutorial to step 2 (touch target, close button, circle highlight)
            // before the purchase, so the step advances even if the purchase then fails for lack
            // of funds.
            DataManager.YinDaoId=2;
            PersonYinDao.Instance.CloseBut(2);
            CircleShaderController.Instance.Setcircle(2);
            // Posted on every entry to this branch, whatever the purchase outcome.
            NorroBexCallback.Instance.eventRidPost("70002", 1);
            //判断是否已经种植
            if (!isHavaTree)
            {
                // Same purchase logic as the first branch, but with no early return, so the final
                // save runs.
                int k = int.Parse(seedAttributes[listSeed[i]].BuyType);
                switch (k)
                {
                    case 1:

                        if (DataManager.TotalGlod - double.Parse(seedAttributes[listSeed[i]].BuyPrice) >= 0)
                        {
                            DataManager.TotalGlod -= double.Parse(seedAttributes[listSeed[i]].BuyPrice);
                            isHavaTree = true;
                            DataManager.isPlant[i] = -1;
                            TreePic(i, j);
                            TextMove(1);
                            panel.m_seedStore_Par.active = false;
                            panel.m_BgPanel.active = false;
                            treeId = i;
                            DataManager.treeId = treeId;
                            SendId(i);
                        }
                        else
                        {
                            panel.GoldWondow();
                        }
                        break;
                    case 2:
                        if (DataManager.TotalRedBag - double.Parse(seedAttributes[listSeed[i]].BuyPrice) >= 0)
                        {
                            DataManager.TotalRedBag -= double.Parse(seedAttributes[listSeed[i]].BuyPrice);
                            isHavaTree = true;
                            DataManager.isPlant[i] = -1;
                            TreePic(i, j);
                            TextMove(1);
                            panel.m_seedStore_Par.active = false;
                            panel.m_BgPanel.active = false;
                            treeId = i;
                            DataManager.treeId = treeId;
                            SendId(i);
                        }
                        else
                        {
                            TextMove("红包余额不足！");
                        }
                        break;
                    case 3:
                        SwitchToVideoBuy(null, i);
                        break;

                }

                DataManager._isHavaTree = isHavaTree;
            }

            else
            {
                ResetSeedBut();

                TextMove(0);
            }
        }
      
        else
        {
            // Branch for any other channel once the tutorial is done; the purchase logic is again
            // the same.
            Debug.Log("选择果树");
            //判断是否已经种植
            if (!isHavaTree)
            {
                int k = int.Parse(seedAttributes[listSeed[i]].BuyType);
                switch (k)
                {
                    case 1:

                        if (DataManager.TotalGlod - double.Parse(seedAttributes[listSeed[i]].BuyPrice) >= 0)
                        {
                            DataManager.TotalGlod -= double.Parse(seedAttributes[listSeed[i]].BuyPrice);
                            isHavaTree = true;
                            DataManager.isPlant[i] = -1;
                            TreePic(i, j);
                            TextMove(1);
                            panel.m_seedStore_Par.active = false;
                            panel.m_BgPanel.active = false;
                            treeId = i;
                            DataManager.treeId = treeId;
                            SendId(i);
                        }
                        else
                        {
                            panel.GoldWondow();
                        }
                        break;
                    case 2:
                        if (DataManager.TotalRedBag - double.Parse(seedAttributes[listSeed[i]].BuyPrice) >= 0)
                        {
                            DataManager.TotalRedBag -= double.Parse(seedAttributes[listSeed[i]].BuyPrice);
                            isHavaTree = true;
                            DataManager.isPlant[i] = -1;
                            TreePic(i, j);
                            TextMove(1);
                            panel.m_seedStore_Par.active = false;
                            panel.m_BgPanel.active = false;
                            treeId = i;
                            DataManager.treeId = treeId;
                            SendId(i);
                        }
                        else
                        {
                            TextMove("红包余额不足！");
                        }
                        break;
                    case 3:
                        SwitchToVideoBuy(null, i);
                        break;

                }

                DataManager._isHavaTree = isHavaTree;
            }

            else
            {
                ResetSeedBut();

                TextMove(0);
            }
        }
        // Final save for the second and third branches.
        RecordJson.Instance.SaveToLocal();
    }

    //用于统计使用

    public void SendId(int i)
    {
        // Maps a row index to its analytics id. Row 4 uses m_100206; indexes outside 0 to 4 send
        // nothing.
        switch (i)
        {
            case 0:
                NorroBexCallback.Instance.eventRidPost(DetailId.m_100201, 1);
                break;
            case 1:
                NorroBexCallback.Instance.eventRidPost(DetailId.m_100202, 1);
                break;
            case 2:
                NorroBexCallback.Instance.eventRidPost(DetailId.m_100203, 1);
                break;
            case 3:
                NorroBexCallback.Instance.eventRidPost(DetailId.m_100204, 1);
                break;
            case 4:
                NorroBexCallback.Instance.eventRidPost(DetailId.m_100206, 1);
                break;
        }
    }

    public void LockId(int i)
    {
        // Only rows 4 and 5 send an unlock event; other indexes send nothing.
        switch (i)
        {
            case 4:
                NorroBexCallback.Instance.eventRidPost(DetailId.m_100205, 1);
                break;
            case 5:
                NorroBexCallback.Instance.eventRidPost(DetailId.m_100207, 1);
                break;
        }
    }

    //看视频解锁
    public void SwitchToVideoGetLock(GameObject o, int i)
    {

        Debug.Log("看视频解锁");
        // Sends the unlock event before the video starts, so it counts the attempt, not a finished
        // video.
        LockId(i);
        // The tag "seed_" + i is the form LookVideoNoLock splits, taking the row index after the
        // '_'.
        NorroBexCallback.Instance.playNowRewardVideo(false, "seed_" + i.ToString());
    }

    public void LookVideoNoLock(string str)
    {
        Debug.Log("看视频解锁回调");
        // Expects the index after the first '_'. Example: "seed_3" splits into "seed" and "3", so
        // row 3 is unlocked; a string without '_' makes a[1] throw.
        string[] a = str.Split('_');
        // Marks the row as video-unlocked so later BuyType calls treat it as open.
        DataManager.isvideoLock[int.Parse(a[1])] = -1;



        if (DataManager.isvideoLock[int.Parse(a[1])] == -1)
        {
            // BuyButAction swaps the row straight to its buy button for the row's BuyType, without
            // waiting for the next BuyType refresh.
            BuyButAction(int.Parse(a[1]));

        }
        // Shows the unlock popup for this row, using the row object's name, which InitSeed set to
        // SeedName.
        this.panel.LockWondow(listSeed[int.Parse(a[1])].name, int.Parse(a[1]));
        RecordJson.Instance.SaveToLocal();
    }
    //看视频购买
    public void SwitchToVideoBuy(GameObject o, int i)
    {
        Debug.Log("看视频购买");
        // Sends the row's purchase event when the video starts.
        SendId(i);
        // "seedBuy_" + i is the tag form LookVideoPlant parses for its row index.
        NorroBexCallback.Instance.playNowRewardVideo(false, "seedBuy_" + i.ToString());

    }

    public void LookVideoPlant(string str)
    {
        Debug.Log("看视频种植");
        // Same split as LookVideoNoLock. Example: "seedBuy_2" gives row 2, and TreePic(2, 0) shows
        // texture key "10".
        string[] a = str.Split('_');

        // Video planting always starts at stage 0, where ChooseTree passes on its j.
        TreePic(int.Parse(a[1]), 0);
        isHavaTree = true;
        DataManager._isHavaTree = isHavaTree;
        TextMove(1);
        panel.m_seedStore_Par.active = false;
        panel.m_BgPanel.active = false;
        treeId = int.Parse(a[1]);
        DataManager.treeId = treeId;
        // Marks the row as current so the next BuyType refresh shows the "当前种植" label; no price is
        // deducted on this path.
        DataManager.isPlant[treeId] = -1;
        RecordJson.Instance.SaveToLocal();
    }

    //种子按钮操作
    /// <param name="i">第几个按钮</param>
    /// <param name="j">对应的是，当前种植的按钮</param>
    public void LockButActon(int i, int j)
    {
        Debug.Log("按钮切换");
        // j 1 puts row i back to its locked look for its unlock type; j 2 marks it as the current
        // plant and as video-unlocked. Any other j only logs.
        switch (j)
        {
            case 1:
                // A row with no unlock condition gets the "当前种植" label in the j 1 case.
                if (seedAttributes[listSeed[i]].Unlocking == "None")
                {
                    listSeed[i].transform.FindChild("seed").gameObject.active = false;
                    listSeed[i].transform.FindChild("seedVideo").gameObject.active = false;
                    listSeed[i].transform.FindChild("seedLevel").gameObject.active = false;
                    listSeed[i].transform.FindChild("seedNone").gameObject.active = true;
                    listSeed[i].transform.FindChild("seedNone/Text").GetComponent<Text>().text = "当前种植";
                    listSeed[i].transform.FindChild("seedVideoBuy").gameObject.active = false;
                }
                else if (seedAttributes[listSeed[i]].Unlocking == "-1")
                {
                    // Video-unlock rows show the video button again; the lock overlay is not
                    // touched here.
                    listSeed[i].transform.FindChild("seed").gameObject.active = false;
                    listSeed[i].transform.FindChild("seedVideo").gameObject.active = true;
                    listSeed[i].transform.FindChild("seedLevel").gameObject.active = false;
                    listSeed[i].transform.FindChild("seedNone").gameObject.active = false;
                    listSeed[i].transform.FindChild("seedVideoBuy").gameObject.active = false;
                    listSeed[i].transform.FindChild("seedNone/Text").GetComponent<Text>().text = "";
                }
                else
                {
                    // Any other Unlocking value counts as a level unlock and shows the level
                    // label.
                    listSeed[i].transform.FindChild("seed").gameObject.active = false;
                    listSeed[i].transform.FindChild("seedVideo").gameObject.active = false;
                    listSeed[i].transform.FindChild("seedLevel").gameObject.active = true;
                    listSeed[i].transform.FindChild("seedNone").gameObject.active = false;
                    listSeed[i].transform.FindChild("seedVideoBuy").gameObject.active = false;
                    listSeed[i].transform.FindChild("seedNone/Text").GetComponent<Text>().text = "";
                }


                break;
            case 2:

                listSeed[i].transform.FindChild("seed").gameObject.active = false;
                listSeed[i].transform.FindChild("seedVideo").gameObject.active = false;
                listSeed[i].transform.FindChild("seedLevel").gameObject.active = false;
                listSeed[i].transform.FindChild("seedNone").gameObject.active = true;
                listSeed[i].transform.FindChild("seedVideoBuy").gameObject.active = false;
                listSeed[i].transform.FindChild("seedNone/Text").GetComponent<Text>().text = "当前种植";
                // Also marks the row video-unlocked, so BuyType's video-unlock branch handles it
                // from now on.
                DataManager.isvideoLock[i] = -1;
                Debug.Log("视频种植::" + i + "::" + DataManager.isvideoLock[i]);
                break;
        }
    }
    public void BuyButAction(int i)
    {
        Debug.Log("按钮购买");
        // BuyType "1" and "2" get the same look, with the buy button shown; any other value except
        // "3" leaves the row as it was.
        if (seedAttributes[listSeed[i]].BuyType == "1")
        {
            listSeed[i].transform.FindChild("seed").gameObject.active = true;
            listSeed[i].transform.FindChild("seedVideo").gameObject.active = false;
            listSeed[i].transform.FindChild("seedLevel").gameObject.active = false;
            listSeed[i].transform.FindChild("seedNone").gameObject.active = false;
            listSeed[i].transform.FindChild("seedVideoBuy").gameObject.active = false;
            listSeed[i].transform.FindChild("seedNone/Text").GetComponent<Text>().text = "";

        }
        else if (seedAttributes[listSeed[i]].BuyType == "2")
        {
            listSeed[i].transform.FindChild("seed").gameObject.active = true;
            listSeed[i].transform.FindChild("seedVideo").gameObject.active = false;
            listSeed[i].transform.FindChild("seedLevel").gameObject.active = false;
            listSeed[i].transform.FindChild("seedNone").gameObject.active = false;
            listSeed[i].transform.FindChild("seedVideoBuy").gameObject.active = false;
            listSeed[i].transform.FindChild("seedNone/Text").GetComponent<Text>().text = "";

        }
        else if (seedAttributes[listSeed[i]].BuyType == "3")
        {
            // Only the video-buy case also clears the lock overlay, since it can follow a video
            // unlock.
            listSeed[i].transform.FindChild("seed").gameObject.active = false;
            listSeed[i].transform.FindChild("seedVideo").gameObject.active = false;
            listSeed[i].transform.FindChild("seedLevel").gameObject.active = false;
            listSeed[i].transform.FindChild("seedNone").gameObject.active = false;
            listSeed[i].transform.FindChild("seedVideoBuy").gameObject.active = true;
            listSeed[i].transform.FindChild("appImage/lockImage").GetComponent<RawImage>().enabled = false;
            listSeed[i].transform.FindChild("appImage/lockImage/Image").GetComponent<RawImage>().enabled = false;
            listSeed[i].transform.FindChild("seedNone/Text").GetComponent<Text>().text = "";
        }

    }
    /// <summary>
    /// 图片赋值,传入
    /// </summary>
    /// <param name="i">树木的种类</param>
    /// <param name="j">树木的阶段</param>
    public void TreePic(int i, int j)
    {
        //现在果树
        this.Tree.GetComponent<RawImage>().enabled = true;
        // The texture key is 5 * species + stage. Example: species 3 at stage 2 gives "17". This
        // assumes stages 0 to 4, since stage 5 of species 0 would read species 1's "5". Species
        // outside 0 to 4 leave the old texture, and a missing key throws KeyNotFoundException.
        switch (i)
        {
            case 0:
                Tree.texture = this._DicTree[(j).ToString()];
                break;
            case 1:

                Tree.texture = this._DicTree[(5 + j).ToString()];
                break;
            case 2:

                Tree.texture = this._DicTree[(10 + j).ToString()];
                break;
            case 3:

                Tree.texture = this._DicTree[(15 + j).ToString()];
                break;
            case 4:

                Tree.texture = this._DicTree[(20 + j).ToString()];
                break;
        }
        // Resizes the RawImage to the new texture's pixel size, because the stages can differ in
        // size.
        this.Tree.GetComponent<RawImage>().SetNativeSize();
        // Stores the stage only; the species is kept in DataManager.treeId by the callers.
        DataManager.treeIdPic = j;
        RecordJson.Instance.SaveToLocal();
    }

    /// <summary>
    /// Logs, then does the same as TreePic(i, j): it sets the texture, size, treeIdPic and saves.
    /// </summary>
    public void TreePic(int i, int j, int seedPos)
    {
        Debug.Log("种植");
        //现在果树
        this.Tree.GetComponent<RawImage>().enabled = true;
        switch (i)
        {
            case 0:
                Tree.texture = this._DicTree[(j).ToString()];
                break;
            case 1:

                Tree.texture = this._DicTree[(5 + j).ToString()];
                break;
            case 2:

                Tree.texture = this._DicTree[(10 + j).ToString()];
                break;
            case 3:

                Tree.texture = this._DicTree[(15 + j).ToString()];
                break;
            case 4:

                Tree.texture = this._DicTree[(20 + j).ToString()];
                break;
        }
        this.Tree.GetComponent<RawImage>().SetNativeSize();
        DataManager.treeIdPic = j;

        RecordJson.Instance.SaveToLocal();
    }

    public void TreePos(int i)
    {
    }

    /// <summary>
    /// Same key formula, but it draws on any given RawImage and changes neither treeIdPic nor the
    /// save, so it fits previews.
    /// </summary>
    public void TreePic(RawImage image, int i, int j)
    {
        image.GetComponent<RawImage>().enabled = true;
        switch (i)
        {
            case 0:
                image.texture = this._DicTree[(j).ToString()];
                break;
            case 1:

                image.texture = this._DicTree[(5 + j).ToString()];
                break;
            case 2:

                image.texture = this._DicTree[(10 + j).ToString()];
                break;
            case 3:

                image.texture = this._DicTree[(15 + j).ToString()];
                break;
            case 4:

                image.texture = this._DicTree[(20 + j).ToString()];
                break;
        }
        image.GetComponent<RawImage>().SetNativeSize();
    }
    /// <summary>
    /// 弹窗提示
    /// </summary>
    public void TextMove(int i)
    {

        // An index past the end of showTipStr only logs instead of throwing.
        if (i < showTipStr.Count)
        {
            NorroBexCallback.Instance.showToast(showTipStr[i]);
        }
        else
        {
            Debug.Log("弹窗错误");
        }
    }

    public void TextMove(string str)
    {
        // Shows a message as given, such as the red bag shortfall text in ChooseTree.
        NorroBexCallback.Instance.showToast(str);
    }

    public void TextMove(string str, Vector3 start, Vector3 end)
    {
        NorroBexCallback.Instance.showToast(str);
    }

    //用于加载树
    public void ResoAll(string path, Dictionary<string, Texture2D> DicSp)
    {
        //加载树木
        UnityEngine.Object[] tree = Resources.LoadAll(path);
        // Loads every asset under path, then loads each by name again as a Texture2D. An asset
        // that isn't a texture comes back null and cell.name throws.
        for (int i = 0; i < tree.Length; i++)
        {
            Texture2D cell = Resources.Load<Texture2D>(path + "/" + tree[i].name);

            // Keys on the loaded asset's name and stores a copy made by Instantiate; two assets
            // with the same name make Add throw.
            DicSp.Add(cell.name, Instantiate(cell));
        }
    }
    //用于加载血包或者金币
    public void ResoAll(string path, List<Texture2D> spr2D)
    {

        //加载树木
        UnityEngine.Object[] tree = Resources.LoadAll(path);
        // Same loading as the dictionary overload, but by position: list order follows what
        // Resources.LoadAll returns, and callers index into it.
        for (int i = 0; i < tree.Length; i++)
        {
            Texture2D cell = Resources.Load<Texture2D>(path + "/" + tree[i].name);

            // Each call appends, so calling this twice on one list leaves duplicates and shifts no
            // indexes.
            spr2D.Add(Instantiate(cell));
        }
    }

    //初始化果树，获取种子商店的所有树木
    public void InitSeed()
    {
        // This guard keeps a second call from building duplicate rows and adding the rows' click
        // handlers again. m_GetGame.Add would also throw on a repeated seed name.
        if (!isHaveSeed)
        {
            // One row per config entry; i also indexes seedTex2d, so the config order decides
            // which image each row gets.
            for (int i = 0; i < jsonChange.list.Seed_Shop.Count; i++)
            {
                // Every row comes from the same prefab, placed under m_Content so the scroll
                // content holds them in config order.
                GameObject Obj = GameObject.Instantiate(Resources.Load<GameObject>("Prefab/seed/果树种子"), m_Content.transform);
                Seed_Shop seed = new Seed_Shop();
                seed.id = jsonChange.list.Seed_Shop[i].id;
                seed.SeedName = jsonChange.list.Seed_Shop[i].SeedName;
                seed.BuyType = jsonChange.list.Seed_Shop[i].BuyType;
                seed.BuyPrice = jsonChange.list.Seed_Shop[i].BuyPrice;
                seed.Unlocking = jsonChange.list.Seed_Shop[i].Unlocking;
                seed.SellPriceRed = jsonChange.list.Seed_Shop[i].SellPriceRed;
                seed.SellPriceGold = jsonChange.list.Seed_Shop[i].SellPriceGold;
                seed.ProgressBar = jsonChange.list.Seed_Shop[i].ProgressBar;
                seed.Growth = jsonChange.list.Seed_Shop[i].Growth;
                seed.FruitsNum = jsonChange.list.Seed_Shop[i].FruitsNum;
                seed.GenerateRatio = jsonChange.list.Seed_Shop[i].GenerateRatio;
                seed.exp = jsonChange.list.Seed_Shop[i].exp;

                // The name set here is the key for m_GetGame and the name passed to LockWondow.
                Obj.name = seed.SeedName;
                Obj.transform.Find("name").GetComponent<Text>().text = seed.SeedName;
                Obj.transform.Find("seedsMoney").GetComponent<Text>().text = seed.BuyPrice.ToString();
                // Shows SellPriceRed as text; it is not parsed here.
                Obj.transform.Find("sell").GetComponent<Text>().text ="售价:"+ seed.SellPriceRed + "红包/个";
                // A config longer than seedTex2d makes this index throw before the row is stored.
                Obj.transform.FindChild("appImage").GetComponent<RawImage>().texture = seedTex2d[i];
                Obj.transform.FindChild("appImage").GetComponent<RawImage>().SetNativeSize();

                //未解锁类型:0:无(表示默认解锁)、1:等级解锁、2:看视频解锁。。解锁需要列出id
                if (seed.Unlocking == "None")
                {
                    // "None": open from the start, with the buy button shown and the lock overlay
                    // hidden.
                    Obj.transform.Find("appImage/lockImage").GetComponent<RawImage>().enabled = false;
                    Obj.transform.Find("appImage/lockImage/Image").GetComponent<RawImage>().enabled = false;
                    Obj.transform.FindChild("seed").gameObject.active = true;
                    Obj.transform.FindChild("seedVideo").gameObject.active = false;
                    Obj.transform.FindChild("seedLevel").gameObject.active = false;
                    Obj.transform.FindChild("seedNone").gameObject.active = false;
                    Obj.transform.FindChild("seedVideoBuy").gameObject.active = false;
                    Obj.transform.FindChild("seedNone/Text").GetComponent<Text>().text = "";

                }
                else if (seed.Unlocking == "-1")
                {
                    // "-1": shows the lock overlay and the video-unlock button until a video
                    // unlock.
                    Obj.transform.Find("appImage/lockImage").GetComponent<RawImage>().enabled = true;
                    Obj.transform.Find("appImage/lockImage/Image").GetComponent<RawImage>().enabled = true;
                    Obj.transform.FindChild("seed").gameObject.active = false;
                    Obj.transform.FindChild("seedVideo").gameObject.active = true;
                    Obj.transform.FindChild("seedLevel").gameObject.active = false;
                    Obj.transform.FindChild("seedNone").gameObject.active = false;
                    Obj.transform.FindChild("seedVideoBuy").gameObject.active = false;
                    Obj.transform.FindChild("seedNone/Text").GetComponent<Text>().text = "";

                }
                else
                {
                    // Any other value is shown as a level requirement in "Lv." + value + "解锁"
                    // form; BuyType later parses the same text as an int.
                    Obj.transform.Find("appImage/lockImage").GetComponent<RawImage>().enabled = false;
                    Obj.transform.Find("appImage/lockImage/Image").GetComponent<RawImage>().enabled = false;
                    Obj.transform.Find("seedLevel/Text").GetComponent<Text>().text = "Lv." + seed.Unlocking + "解锁";
                    Obj.transform.FindChild("seedVideo").gameObject.active = false;
                    Obj.transform.FindChild("seedNone").gameObject.active = false;
                    Obj.transform.FindChild("seedLevel").gameObject.active = true;
                    Obj.transform.FindChild("seed").gameObject.active = false;
                    Obj.transform.FindChild("seedVideoBuy").gameObject.active = false;
                    Obj.transform.FindChild("seedNone/Text").GetComponent<Text>().text = "";
                }
                // Picks the currency icon. BuyType "1" always gets allTex2d[1]. Other types get
                // allTex2d[0], except on the app_game001 channel while IsHavaAll is false, where
                // they get ChangeRedBag[0].
                if (PersonYinDao.Instance.IsHavaAll)
                {
                    if (seed.BuyType == "1")       //红包
                    {
                        Obj.transform.Find("redbag").GetComponent<RawImage>().texture = allTex2d[1];
                    }
                    else            //金币
                    {
                        Obj.transform.Find("redbag").GetComponent<RawImage>().texture = allTex2d[0];
                    }
                }
                else
                {
                    if (NorroBexCallback.Instance.getQuDao() == "app_game001")
                    {
                        //渠道
                        if (seed.BuyType == "1")       //红包
                        {
                            Obj.transform.Find("redbag").GetComponent<RawImage>().texture = allTex2d[1];
                        }
                        else            //金币
                        {
                            Obj.transform.Find("redbag").GetComponent<RawImage>().texture = ChangeRedBag[0];
                        }
                    }
                    else
                    {
                        if (seed.BuyType == "1")       //红包
                        {
                            Obj.transform.Find("redbag").GetComponent<RawImage>().texture = allTex2d[1];
                        }
                        else            //金币
                        {
                            Obj.transform.Find("redbag").GetComponent<RawImage>().texture = allTex2d[0];
                        }
                    }

                }
                // Resizes the icon to whichever texture was chosen above.
                Obj.transform.Find("redbag").GetComponent<RawImage>().SetNativeSize();

                //现在种子的集合
                listSeed.Add(Obj);
                //种子对应的code
                seedAttributes.Add(Obj, seed);
                // Called last, so a duplicate name throws only after the row is already in
                // listSeed and seedAttributes.
                this.m_GetGame.Add(Obj.name, Obj);
            }
            // Set before getSeed, which hooks the buttons of the rows just built.
            isHaveSeed = true;
            // Runs only on the first build, so the buttons are hooked once.
            getSeed();
        }
        else
        {
            Debug.Log("已种植");
        }
        // Runs on every call, even when the rows already exist, and points the tutorial step,
        // touch target and highlight at the first row's buy button; listSeed must not be empty.
        PersonYinDao.Instance.m_YinDao1[1] = listSeed[0].transform.FindChild("seed").gameObject;
        EventPenetrate1.Instance.target = listSeed[0].transform.FindChild("seed").gameObject.GetComponent<RawImage>();
        CircleShaderController.Instance.Target[1] = listSeed[0].transform.FindChild("seed").gameObject.GetComponent<RawImage>();

    }
    /// <summary>
    /// Reads the PNG files in a folder into sprites keyed by file name. It pairs the results of
    /// Directory.GetFiles and DirectoryInfo.GetFiles by position, and an existing key makes Add
    /// throw.
    /// </summary>
    public void GetImage(string url, Dictionary<string, Sprite> DicSp)
    {
        DirectoryInfo d = new DirectoryInfo(url);
        DirectoryInfo[] mydir = d.GetDirectories();
        FileInfo[] info = d.GetFiles("*.PNG");
        // These lists are shared fields, so they are cleared before use to drop entries from
        // earlier runs.
        filePaths.Clear();
        fileName.Clear();

        string[] files = Directory.GetFiles(url, "*.PNG");
        for (int i = 0; i < files.Length; i++)
        {
            filePaths.Add(files[i]);
        }

        foreach (FileInfo fileinfo in info)
        {
            fileName.Add(fileinfo.Name);
        }
        for (int i = 0; i < info.Length; i++)
        {
            // LoadImage replaces the size and contents, so 100x100 is only the starting size.
            Texture2D t = new Texture2D(100, 100);
            t.LoadImage(getImageByte(filePaths[i]));
            t.name = fileName[i];
            // A zero pivot places the sprite's origin at its bottom-left corner.
            Sprite sp = Sprite.Create(t, new Rect(0, 0, t.width, t.height), Vector2.zero);
            DicSp.Add(t.name, sp);
        }
    }

    /// <summary>
    /// 加载对应路径的图片，返回一个list
    /// </summary>
    /// <param name="path">图片地址</param>
    /// <param name="tex2D">贴图格式</param>
    /// <param name="spr2D">精灵格式</param>

    private List<string> filePaths = new List<string>();
    /// <summary>
    /// Scratch lists for GetImage; it fills them and clears them first.
    /// </summary>
    private List<string> fileName = new List<string>();
    /// <summary>
    /// Collects files by pattern in the order BMP, JPG, GIF, PNG, then makes one texture and one
    /// sprite for each. tex2D must be empty on entry, since each sprite is built from tex2D[i].
    /// </summary>
    private void loadImage(string path, List<Texture2D> tex2D, List<Sprite> spr2D)
    {
        List<string> F = new List<string>();
        string[] exts = "*.BMP|*.JPG|*.GIF|*.PNG".Split('|');
        for (int j = 0; j < exts.Length; j++)
        {
            string[] files = Directory.GetFiles(path, exts[j]); //Directory.GetFiles的第二个参数可以用通配符，实现读取不同类型的文件，*代表匹配0个或多个字符
            for (int i = 0; i < files.Length; i++)              //这里面是遍历整个路径下满足条件的图片，比较笨拙但很好理解，
            {
                F.Add(files[i]);
            }
        }

        for (int i = 0; i < F.Count; i++)
        {
            Texture2D getTex2d = new Texture2D(100, 100);
            getTex2d.LoadImage(getImageByte(F[i]));     //这里传进去的参数就是原图片，调用了UnityEngine.ImageConversion类里面的LoadImage，然后奇迹就发生了。。。上面读图片用的是IO。。这里用的Unity自带。。
            tex2D.Add(getTex2d);
            Sprite getSpr2d = Sprite.Create(tex2D[i], new Rect(0, 0, tex2D[i].width, tex2D[i].height), Vector2.zero);
            spr2D.Add(getSpr2d);        //两者皆加入数组中。
        }
    }
    //获取图片
    private static byte[] getImageByte(string imagePath)
    {
        // Sizes the buffer to the file length, reads into it and closes the stream before
        // returning the bytes.
        FileStream files = new FileStream(imagePath, FileMode.Open);
        byte[] imgByte = new byte[files.Length];
        files.Read(imgByte, 0, imgByte.Length);
        files.Close();
        return imgByte;
    }
}
