/*
 * Runs the storehouse UI for harvested fruit, whose counts live in DataManager._GuoShiNum, with
 * index i matching m_GuoShi[i] and the jsonChange.list.Seed_Shop[i] prices. Buttons wired in Start
 * open a confirmation window for one fruit (SellGuoZi) or for all fruits (SellAllGuoZi).
 * Confirming (SellWindow, SellAllWindow) credits red-bag, gold and experience into DataManager,
 * zeroes the counts, refreshes every total text, posts level info and saves. ShowTotalSell fills
 * the pending PartTotal values that SellWindow later subtracts from. While the guide is
 * unfinished, the sell steps also move the guide's circle mask and click hole to the next step.
 */
using System.Collections.Generic;
using DG.Tweening.Plugins.Core.PathCore;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class WareHouse : MonoBehaviour
{
    /// <summary>
    /// Index i must line up with _GuoShiNum[i] and Seed_Shop[i]. Each entry needs children named
    /// sellBut, seedsRedBag and sellNum.
    /// </summary>
    public GameObject[] m_GuoShi;
    public GameObject[] m_GuoShi_seedsRedBag;

    [Header("单个售卖")]
    public Text[] m_Part_TotalRedBag;
    public Text[] m_Part_TotalGlod;
    [Header("单全部售卖")]
    public Text m_Part_TotalRedBag_All;
    public Text m_Part_TotalGold_All;
    [Header("全部售卖弹窗")]
    public Text m_Part_TotalRedBag_Window;
    public Text m_Part_TotalGold_Window;
    [Header("仓库售卖")]
    public Text m_withDraw_TotalRedBag;
    public Text m_withDraw_TotalGlod;
    /// <summary>
    /// Makes Initwarehouse append the five starting zero counts only on its first call for this
    /// component.
    /// </summary>
    private bool b_Guo = false;
    /// <summary>
    /// Keyed by fruit index as a string, such as "0" or "3", which is how SellAllGuoZi looks up
    /// icons.
    /// </summary>
    private Dictionary<string,Texture2D> _DicTree = new Dictionary<string,Texture2D> ();
    private SeedStore seedStore;
    private ControlPanel controlPanel;
    public GameObject m_CanKuSellAllBut;
    public GameObject[] m_SellSingle_Window;
    public GameObject m_SellAll_Window;
    public GameObject[] m_single_SellBut;
    public GameObject m_All_SellBut;
    private WithDraw withDraw;
    private PersonWelfare personWelfare;
    private InviteFriend inviteFriend;
    public GameObject m_SingleApplePar;
    private void Awake()
    {
        // Each named object must exist and be active at Awake. Otherwise GameObject.Find returns
        // null and GetComponent then throws.
        seedStore = GameObject.Find("SeedStore").GetComponent<SeedStore>();
        controlPanel = GameObject.Find("Panel").GetComponent<ControlPanel>();
        withDraw = GameObject.Find("WithDraw").GetComponent<WithDraw>();
        personWelfare = GameObject.Find("Welfare").GetComponent<PersonWelfare>();
        inviteFriend = GameObject.Find("InviteFriend").GetComponent<InviteFriend>();
        seedStore.ResoAll("Texture/GuoShi", _DicTree);
    }

    void Start()
    {
        for (int i = 0; i < m_GuoShi.Length; i++)
        {
            // Each button is registered with its own index, so SellGuoZi learns which fruit was
            // pressed.
            UIEventListener.Get(m_GuoShi[i].transform.FindChild("sellBut").gameObject, i).onIntClick += SellGuoZi;
        }

        // Exactly five confirm buttons, indices 0 to 4, are wired, matching the fruit index that
        // SellWindow receives.
        UIEventListener.Get(m_single_SellBut[0], 0).onIntClick += SellWindow;
        UIEventListener.Get(m_single_SellBut[1], 1).onIntClick += SellWindow;
        UIEventListener.Get(m_single_SellBut[2], 2).onIntClick += SellWindow;
        UIEventListener.Get(m_single_SellBut[3], 3).onIntClick += SellWindow;
        UIEventListener.Get(m_single_SellBut[4], 4).onIntClick += SellWindow;
        // m_GuoShi_seedsRedBag needs at least as many entries as Seed_Shop.
        for (int i = 0; i < jsonChange.list.Seed_Shop.Count; i++)
        {
            m_GuoShi_seedsRedBag[i].GetComponent<Text>().text = jsonChange.list.Seed_Shop[i].SellPriceRed;
        }
        UIEventListener.Get(m_CanKuSellAllBut).onClick += SellAllGuoZi;
        UIEventListener.Get(m_All_SellBut).onClick += SellAllWindow;
        // Calls changeRedBag once, one second from now, by name; the string must match the method
        // name.
        Invoke("changeRedBag", 1);
    }

    public void changeRedBag()
    {
        // Both branches set the same icon, ChangeRedBag[0]. The icon is left unchanged only when
        // IsHavaAll is false and the channel string differs.
        if (PersonYinDao.Instance.IsHavaAll)
        {
            for (int i = 0; i < m_GuoShi_seedsRedBag.Length; i++)
            {
                m_GuoShi_seedsRedBag[i].GetComponent<RawImage>().texture = seedStore.ChangeRedBag[0];
                m_GuoShi_seedsRedBag[i].GetComponent<RawImage>().SetNativeSize();
            }
        }
        else
        {

            if (NorroBexCallback.Instance.getQuDao() =="app_game001")
            {
                for (int i = 0; i < m_GuoShi_seedsRedBag.Length; i++)
                {
                    m_GuoShi_seedsRedBag[i].GetComponent<RawImage>().texture = seedStore.ChangeRedBag[0];
                    m_GuoShi_seedsRedBag[i].GetComponent<RawImage>().SetNativeSize();
                }

            }
        }
    }
    /// <summary>
    /// 数据初始化
    /// </summary>
    public void Initwarehouse()
    {
        // Appends five zeros to whatever the list already holds; indexing _GuoShiNum before enough
        // entries exist throws.
        if (!b_Guo)
        {
            for (int i = 0; i < 5; i++)
            {
                DataManager._GuoShiNum.Add(0);
            }

            b_Guo = true;
        }
        for (int i = 0; i < m_GuoShi.Length; i++)
        {
            // Shows price times count; for example, SellPriceRed "0.5" with 4 fruits shows "2".
            // float.Parse throws on a non-numeric price.
            m_GuoShi[i].transform.FindChild("seedsRedBag").GetComponent<Text>().text = (float.Parse(jsonChange.list.Seed_Shop[i].SellPriceRed) * DataManager._GuoShiNum[i]).ToString();
        }
    }

    /// <summary>
    /// 背包售卖
    /// </summary>
    public void SellGuoZi(GameObject g, int i)
    {
        // On this channel the guide steps are skipped. A positive count opens fruit i's
        // confirmation window showing the count and calls PlayVideoTanWindow once the guide is
        // over; a zero count calls TextMove(5). The return then bypasses the rest.
        if (NorroBexCallback.Instance.getQuDao() == "app_game001")
        {
            if (DataManager._GuoShiNum[i] > 0)
            {
                m_SellSingle_Window[i].active = true;
                m_SellSingle_Window[i].transform.Find("fruitImageSale/allsell/appNum").GetComponent<Text>().text = DataManager._GuoShiNum[i].ToString();
                if (DataManager.IsOverYinDao)
                {          
                    controlPanel.PlayVideoTanWindow();
                }

            }
            else
            {
                seedStore.TextMove(5);
            }
            SetFruitsNum();
            return;
        }

        // Guide step: sets YinDaoId to 5, calls CloseBut(6) and moves the click hole to
        // m_YinDao1[6]. It also fills display slot 0 with fruit i's totals, posts event 70006 and
        // moves the circle to Target[6] after its delay. Execution then falls through to open the
        // window.
        if (!DataManager.IsOverYinDao)
        {
            DataManager.YinDaoId = 5;
            PersonYinDao.Instance.CloseBut(6);
            EventPenetrate.Instance.target = PersonYinDao.Instance.m_YinDao1[6].GetComponent<RawImage>();
            m_Part_TotalRedBag[0].text = (DataManager._GuoShiNum[i] * float.Parse(jsonChange.list.Seed_Shop[i].SellPriceRed)).ToString();
            m_Part_TotalGlod[0].text = (DataManager._GuoShiNum[i] * float.Parse(jsonChange.list.Seed_Shop[i].SellPriceGold)).ToString();
            NorroBexCallback.Instance.eventRidPost("70006", 1);
            CircleShaderController.Instance.Setcircle(6);
            RecordJson.Instance.m_YinDaoPage.transform.localPosition = new Vector3(0, 0, 0);
        }
        if (DataManager._GuoShiNum[i] > 0)
        {
            m_SellSingle_Window[i].active = true;
            m_SellSingle_Window[i].transform.Find("fruitImageSale/allsell/appNum").GetComponent<Text>().text = DataManager._GuoShiNum[i].ToString();
            if (DataManager.IsOverYinDao)
            {
                controlPanel.PlayVideoTanWindow();                
            }

        }
        else
        {
            seedStore.TextMove(5);
        }
        SetFruitsNum();
    }

    /// <summary>
    /// 背包售卖确认框
    /// </summary>
    public void SellWindow(GameObject g, int i)
    {
        // The event id is 100301 plus the fruit index, so fruit 2 posts "100303".
        NorroBexCallback.Instance.eventRidPost((100301 + i).ToString(), 1);
        if (!DataManager.IsOverYinDao)
        {
            // During the guide, this moves the circle to Target[7] and hides two ControlPanel
            // panels. It advances YinDaoId to 6 and puts the click hole over m_YinDao1[7].
            CircleShaderController.Instance.Setcircle(7);
            RecordJson.Instance.m_YinDaoPage.transform.localPosition = new Vector3(0, 0, 0);
            PersonYinDao.Instance.closeTree();
            controlPanel.m_getLevel_Par.SetActive(false);           
            controlPanel.m_wareHouse_Par.SetActive(false);
            DataManager.YinDaoId = 6;
            PersonYinDao.Instance.CloseBut(7);
            EventPenetrate.Instance.target = PersonYinDao.Instance.m_YinDao1[7].GetComponent<RawImage>();
        }

        // Runs before any total or count changes.
        CollectMoney.Instance.UpdateFruitReward(i);

        controlPanel.CloseHengFu();
        Debug.Log("果实：" + i + ":点击");
        float x = 0;
        float y = 0;
        // These are the values of the whole stack. For example, 3 fruits at red "0.2" and gold
        // "10" give x of about 0.6 and y of 30; exp is the count times the exp price.
        x = DataManager._GuoShiNum[i] * float.Parse(jsonChange.list.Seed_Shop[i].SellPriceRed);
        y = DataManager._GuoShiNum[i] * float.Parse(jsonChange.list.Seed_Shop[i].SellPriceGold);
        double exp = DataManager._GuoShiNum[i] * float.Parse(jsonChange.list.Seed_Shop[i].exp);
        DataManager.Exp += exp;

        double w = DataManager.TotalRedBag;
        double z = DataManager.TotalGlod;
        DataManager.TotalRedBag = x + w;
        DataManager.TotalGlod = y + z;
        controlPanel.m_TotalRed.text = DataManager.TotalRedBag.ToString();
        controlPanel.m_TotalGlod.text = DataManager.TotalGlod.ToString();


        // Removes this sale from the pending totals that ShowTotalSell summed over every fruit.
        DataManager.PartTotalRedBag -= x;

        DataManager.PartTotalGlod -= y;

        // Writes this sale's x and y into every slot, not just slot i.
        for (int i2 = 0; i2 < m_Part_TotalRedBag.Length; i2++)
        {
            m_Part_TotalRedBag[i2].GetComponent<Text>().text = x.ToString(); ;
            m_Part_TotalGlod[i2].GetComponent<Text>().text = y.ToString();
        }

        m_Part_TotalGold_All.text = DataManager.PartTotalRedBag.ToString();
        m_Part_TotalRedBag_All.text = DataManager.PartTotalGlod.ToString();

        m_withDraw_TotalRedBag.text = DataManager.PartTotalRedBag.ToString();
        m_withDraw_TotalGlod.text = DataManager.PartTotalGlod.ToString();
        // The count is zeroed only after x, y and exp have been read from it; zeroing it earlier
        // would credit nothing.
        DataManager._GuoShiNum[i] = 0;
        m_SellSingle_Window[i].transform.Find("fruitImageSale/allsell/appNum").GetComponent<Text>().text = "0";
        m_GuoShi[i].transform.Find("sellNum").GetComponent<Text>().text = "0";
        controlPanel.GetSlider();
        Initwarehouse();
        controlPanel.GoldMove();
        controlPanel.RedMove();
        NorroBexCallback.Instance.levelInfoPost(DataManager.level.ToString(), DataManager.TotalRedBag.ToString(), DataManager.TotalGlod.ToString());
        // Saving last captures the zeroed count and the new totals.
        RecordJson.Instance.SaveToLocal();
    }

    public void ShowTotalSell()
    {
        float totalRedBagX = 0;
        float totalRedBagY = 0;
        // Sums the value of every fruit's stack. The loop bound is m_GuoShi.Length, so _GuoShiNum
        // and Seed_Shop need at least that many entries.
        for (int i = 0; i < m_GuoShi.Length; i++)
        {


            totalRedBagX += DataManager._GuoShiNum[i] * float.Parse(jsonChange.list.Seed_Shop[i].SellPriceRed);
            totalRedBagY += DataManager._GuoShiNum[i] * float.Parse(jsonChange.list.Seed_Shop[i].SellPriceGold);
        }

        for (int i = 0; i < m_GuoShi.Length; i++)
        {
            m_GuoShi[i].transform.Find("sellNum").GetComponent<Text>().text = DataManager._GuoShiNum[i].ToString();
        }


        Initwarehouse();
        // This becomes the pending value that SellWindow subtracts from and SellAllWindow resets
        // to zero.
        DataManager.PartTotalRedBag = totalRedBagX;
        DataManager.PartTotalGlod = totalRedBagY;
        for (int i2 = 0; i2 < m_Part_TotalRedBag.Length; i2++)
        {
            m_Part_TotalRedBag[i2].GetComponent<Text>().text = (DataManager._GuoShiNum[i2] * float.Parse(jsonChange.list.Seed_Shop[i2].SellPriceRed)).ToString();
            m_Part_TotalGlod[i2].GetComponent<Text>().text = (DataManager._GuoShiNum[i2] * float.Parse(jsonChange.list.Seed_Shop[i2].SellPriceGold)).ToString();
        }
        m_Part_TotalRedBag_Window.text = DataManager.PartTotalRedBag.ToString();
        m_Part_TotalGold_Window.text = DataManager.PartTotalGlod.ToString();

        m_Part_TotalGold_All.text = DataManager.PartTotalRedBag.ToString();
        m_Part_TotalRedBag_All.text = DataManager.PartTotalGlod.ToString();

        m_withDraw_TotalRedBag.text = DataManager.PartTotalRedBag.ToString();
        m_withDraw_TotalGlod.text = DataManager.PartTotalGlod.ToString();
    }

    /// <summary>
    /// 一键售卖
    /// </summary>
    public void SellAllGuoZi(GameObject g)
    {
        int num = 0;
        int count = 0;
        List<int> listnum = new List<int>();
        List<int> listIndex = new List<int>();
        // Collects each nonzero count with its index. num ends as the last such index, which is
        // the only one when count is 1.
        for (int i = 0; i < DataManager._GuoShiNum.Count; i++)
        {
            if (DataManager._GuoShiNum[i] != 0)
            {
                num = i;
                count += 1;
                listnum.Add(DataManager._GuoShiNum[i]);
                listIndex.Add(i);
            }
        }
        if (count != 0)
        {
            // PlayVideoTanWindow runs whenever something can be sold, with no guide check here.
            controlPanel.PlayVideoTanWindow();
            if (count == 1)
            {
                m_SellSingle_Window[num].active = true;
                m_SellSingle_Window[num].transform.Find("fruitImageSale/allsell/appNum").GetComponent<Text>().text = DataManager._GuoShiNum[num].ToString();           
            }
            else if (count > 1)
            {
                // Removes icons from an earlier opening before one icon is built for each nonzero
                // fruit.
                ClearPrefab();
                m_SellAll_Window.active = true;
                Debug.Log("ffff::" + count);
                for (int i = 0; i < count; i++)
                {
                    // The prefab needs a child named Text. A fruit index with no texture key in
                    // _DicTree throws KeyNotFoundException.
                    GameObject go = Instantiate(Resources.Load<GameObject>("Sell/singAppleNum"), m_SingleApplePar.transform);
                    Debug.Log("果实展示1");
                    go.transform.FindChild("Text").GetComponent<Text>().text = listnum[i].ToString();
                    Debug.Log("果实展示2");
                    go.transform.GetComponent<RawImage>().texture = _DicTree[listIndex[i].ToString()];
                    Debug.Log("果实展示3");
                }
            }

        }
        else
        {
            // Nothing to sell, so no window opens.
            seedStore.TextMove(5);
        }
    }

    public void SellAllWindow(GameObject g)
    {
        controlPanel.CloseHengFu();
        NorroBexCallback.Instance.eventRidPost(DetailId.m_100306, 1);
        float TotalRedBag = 0;
        float TotalGlod = 0;
        for (int i = 0; i < m_GuoShi.Length; i++)
        {
            // Called for each fruit before any count is zeroed; the same loop sums both
            // currencies.
            CollectMoney.Instance.UpdateFruitReward(i);
            TotalRedBag += DataManager._GuoShiNum[i] * float.Parse(jsonChange.list.Seed_Shop[i].SellPriceRed);
            TotalGlod += DataManager._GuoShiNum[i] * float.Parse(jsonChange.list.Seed_Shop[i].SellPriceGold);
        }
        var RedBag = DataManager.TotalRedBag;
        var glod = DataManager.TotalGlod;
        DataManager.TotalRedBag = TotalRedBag + RedBag;
        DataManager.TotalGlod = TotalGlod + glod;
        controlPanel.m_TotalRed.text = DataManager.TotalRedBag.ToString();
        controlPanel.m_TotalGlod.text = DataManager.TotalGlod.ToString();

        double exp = 0;
        // Experience is summed in a second loop, still before the counts are cleared at the end.
        for (int i = 0; i < m_GuoShi.Length; i++)
        {
            exp += DataManager._GuoShiNum[i] *float.Parse(jsonChange.list.Seed_Shop[i].exp);
        }
        DataManager.Exp += exp;

        // Everything pending has been sold, so every pending display shows 0.
        DataManager.PartTotalRedBag = 0;
        DataManager.PartTotalGlod = 0;

        for (int i2 = 0; i2 < m_Part_TotalRedBag.Length; i2++)
        {
            m_Part_TotalRedBag[i2].GetComponent<Text>().text = DataManager.PartTotalRedBag.ToString(); ;
            m_Part_TotalGlod[i2].GetComponent<Text>().text = DataManager.PartTotalGlod.ToString();
        }
        m_Part_TotalRedBag_Window.text = DataManager.PartTotalRedBag.ToString();
        m_Part_TotalGold_Window.text = DataManager.PartTotalGlod.ToString();

        m_Part_TotalGold_All.text = DataManager.PartTotalRedBag.ToString(); ;
        m_Part_TotalRedBag_All.text = DataManager.PartTotalGlod.ToString();

        m_withDraw_TotalRedBag.text = DataManager.PartTotalRedBag.ToString(); ;
        m_withDraw_TotalGlod.text = DataManager.PartTotalGlod.ToString();

        for (int i = 0; i < m_GuoShi.Length; i++)
        {
            m_GuoShi[i].transform.Find("sellNum").GetComponent<Text>().text = "0";
            // Counts are cleared only after value and experience have been summed from them.
            DataManager._GuoShiNum[i] = 0;
        }

        ClearPrefab();
        controlPanel.GetSlider();
        Initwarehouse();

        controlPanel.GoldMove();
        controlPanel.RedMove();
        NorroBexCallback.Instance.levelInfoPost(DataManager.level.ToString(), DataManager.TotalRedBag.ToString(), DataManager.TotalGlod.ToString());
        RecordJson.Instance.SaveToLocal();
    }

    public void ClearPrefab()
    {
        // Destroy takes effect only at the end of the frame, so childCount stays fixed through the
        // loop and every child is visited.
        for (int i = 0; i < m_SingleApplePar.transform.childCount; i++)
        {
            Destroy(m_SingleApplePar.transform.GetChild(i).gameObject);
        }
    }

    public void UpdateInitPerson()
    {
        Debug.Log("更新初始化,用户等级：" + DataManager.level);
        
        // The JSON from getWithDraw is parsed once, and the same JsonData feeds all three panels.
        JsonData jd = JsonMapper.ToObject(NorroBexCallback.Instance.getWithDraw());
        withDraw.InitWithDraw(jd);
        personWelfare.InitPersonWelfare(jd);
        inviteFriend.InitFriendList(jd);
    }

    public void SetFruitsNum()
    {
        for (int i = 0; i < m_GuoShi.Length; i++)
        {
            // Mirrors each fruit count into its sellNum text.
            m_GuoShi[i].transform.Find("sellNum").transform.GetComponent<Text>().text = DataManager._GuoShiNum[i].ToString();
        }
    }

    public void GetExp()
    {
    }
}
