/*
 * Drives a step-by-step guide overlay on top of the seed store, warehouse and tree objects it
 * finds by name, and exposes buttons that shift the reported time, switch a NorroBexCallback
 * setting on or off, add a level or record the current date. Start picks one of five layout codes
 * from the screen's width-to-height ratio and places each m_YinDao step object from the matching
 * position list. ChangeYinDao is the step driver: it shows the next step object, points
 * EventPenetrate at that step's image, posts a step event and adjusts game state such as clearing
 * the tree. The time and level coroutines save, wait and then ReadJson back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class PersonYinDao : MonoBehaviour
{
    public Button m_time;
    public Button m_time_next;
    public Button m_gG;
    public Button m_NogG;
    public Button m_AddLevel;
    public Button m_Recordtime;
    /// <summary>
    /// Guide step objects. CloseBut keeps exactly one of them active, and Start positions entry i
    /// from entry i of the chosen layout list.
    /// </summary>
    public GameObject[] m_YinDao;
    /// <summary>
    /// Per-step images. ChangeYinDao hands the RawImage of entry 1 to 7 to EventPenetrate.target
    /// for the matching step.
    /// </summary>
    public GameObject[] m_YinDao1;
    SeedStore seedstore;
    ControlPanel panel;
    WareHouse warehouse;
    growthTree growthtree;
    fruitMove fruits;
    /// <summary>
    /// Set in both Awake and Start, so it points at the most recently started instance.
    /// </summary>
    public static PersonYinDao Instance;
    public bool IsHavaAll;
    /// <summary>
    /// Filled in Start; entry 1, (0, 3000, 0), is the local position this object is moved to when
    /// the guide finishes in steps 7 and 8.
    /// </summary>
    List<Vector3> vector3 = new List<Vector3>();
    /// <summary>
    /// Each Vector4 list has nine entries, paired with the Vector3 list of the same layout.
    /// </summary>
    List<Vector4> YinDaovector4_750 = new List<Vector4>();
    List<Vector4> YinDaovector4_2340 = new List<Vector4>();
    List<Vector3> YinDaoGamwevector3_2340 = new List<Vector3>();
    List<Vector3> YinDaoGamwevector3_750 = new List<Vector3>();
    List<Vector3> YinDaoGamwevector3_Band = new List<Vector3>();
    List<Vector4> YinDaoGamwevector4_Band = new List<Vector4>();
    List<Vector3> YinDaoGamwevector3_4 = new List<Vector3>();
    List<Vector4> YinDaoGamwevector4_4 = new List<Vector4>();
    List<Vector3> YinDaoGamwevector3_5 = new List<Vector3>();
    List<Vector4> YinDaoGamwevector4_5 = new List<Vector4>();
    /// <summary>
    /// Layout code chosen in Start: 0, 1, 2, 3 or 4, selecting which position list is applied. It
    /// is also passed to SetCenter.
    /// </summary>
    int _is750;
    public double width;		
	public double height;
    /// <summary>
    /// Each lookup needs an active object with that exact name carrying the component; otherwise
    /// GetComponent is called on null and throws.
    /// </summary>
    void Awake()
    {
        Instance = this;
        seedstore = GameObject.Find("SeedStore").GetComponent<SeedStore>();
        panel = GameObject.Find("Panel").GetComponent<ControlPanel>();
        warehouse = GameObject.Find("WareHouse").GetComponent<WareHouse>();
        growthtree = GameObject.Find("treeGrowth").GetComponent<growthTree>();
        fruits = GameObject.Find("fruitMove").GetComponent<fruitMove>();
    }
    // Use this for initialization
    void Start()
    {
        // Repeats the Awake lookups and singleton assignment before the layout setup below.
        Instance = this;
        seedstore = GameObject.Find("SeedStore").GetComponent<SeedStore>();
        panel = GameObject.Find("Panel").GetComponent<ControlPanel>();
        warehouse = GameObject.Find("WareHouse").GetComponent<WareHouse>();
        growthtree = GameObject.Find("treeGrowth").GetComponent<growthTree>();
        fruits = GameObject.Find("fruitMove").GetComponent<fruitMove>();
        // Every position list holds nine entries. The loops below index them by m_YinDao index, so
        // m_YinDao must have at most nine elements.
        YinDaoGamwevector3_750 = new List<Vector3> {
            new Vector3(-102.7f,0,0),
            new Vector3(-134.62f, 666f, 0),


             new Vector3(248f, 0, 0), new Vector3(-1.4431f, 291, 0), new Vector3(78, 0, 0),new Vector3(-145, 711, 0), new Vector3(0, 684f,0), new Vector3(284,863,0),
            new Vector3(200, 711,0)};
        YinDaovector4_750 = new List<Vector4> {
             new Vector4(-102f,-587,0,0),
            new Vector4(-135.6f, 111.3f, 0,0),
            new Vector4(250, -566.8f, 0,0), new Vector4(0, -180,0,0), new Vector4(77.5f, -587, 0,0),new Vector4(-143.2f, 104.7f, 0,0), new Vector4(5.3f, 40.1f,0,0), new Vector4(283.6f,254.8f,0,0),
            new Vector4(203.1f,71.2f,0,0)};
        YinDaoGamwevector3_2340 = new List<Vector3>{
            new Vector3(-102.7f, 22, 0),
            new Vector3(-134.62f, 824, 0),
             new Vector3(248, 22, 0), new Vector3(-1.4431f, 394, 0), new Vector3(78, 22, 0), new Vector3(-150.6f, 865.9f, 0), new Vector3(0, 830, 0), new Vector3(284, 1154, 0),
            new Vector3(200, 857,0)};
        YinDaovector4_2340 = new List<Vector4> {
            new Vector4(-102,-730,0,0),
             new Vector4(-134f, 110, 0,0),
            new Vector4(250, -701.1f,0,0), new Vector4(0, -180,0,0), new Vector4(77.5f, -730,0,0), new Vector4(-142f, 101, 0,0), new Vector4(5.3f, 40.1f,0,0), new Vector4(283.6f, 400.2f,0,0),
            new Vector4(203.1f, 71.2f,0,0)};
        YinDaoGamwevector3_Band = new List<Vector3>{
           new Vector3(-102.7f,0,0),
            new Vector3(-147f, 808.5f, 0),
             new Vector3(248, 0, 0), new Vector3(-1.4431f, 291, 0), new Vector3(78, 0, 0),new Vector3(-147f, 808.5f, 0), new Vector3(0, 742f,  0), new Vector3(284, 1022f, 0),
            new Vector3(200, 772,  0)};
        YinDaoGamwevector4_Band = new List<Vector4> {
            new Vector4(-102,-663.49f,0,0),
            new Vector4(-134f, 110 ,0,0),
            new Vector4(250, -663.49f ,0,0), new Vector4(0, -180,0,0), new Vector4(77.5f, -678,0,0), new Vector4(-146.1f, 103.4f ,0,0), new Vector4(5.3f, 40.1f,0,0), new Vector4(283.6f, 330.7f,0,0),
            new Vector4(203.1f, 71.2f,0,0)};

        YinDaoGamwevector3_4 = new List<Vector3>{
           new Vector3(-102.7f,0,0),
            new Vector3(-134.62f, 556, 0),
             new Vector3(248, 0, 0), new Vector3(-1.4431f, 291, 0), new Vector3(78, 0, 0),new Vector3(-145, 548, 0), new Vector3(0, 484f,  0), new Vector3(284, 524, 0),
            new Vector3(200, 528,  0)};
        YinDaoGamwevector4_4 = new List<Vector4> {
            new Vector4(-102,-423.7f,0,0),
             new Vector4(-133.3f, 112.3f, 0,0),
            new Vector4(250, -423.7f,0,0), new Vector4(0, 14.8f,0,0), new Vector4(77.5f, -423.7f,0,0),new Vector4(-144.9f, 100f,0,0), new Vector4(5.3f, 40.1f,0,0), new Vector4(283.6f, 84.7f,0,0),
            new Vector4(203.1f, 71.2f,0,0)};
        YinDaoGamwevector3_5 = new List<Vector3>{
           new Vector3(-102.7f,0,0),
            new Vector3(-138.98f, 686, 0),
            new Vector3(248, 0, 0), new Vector3(-1.4431f, 291, 0), new Vector3(78, 0, 0),new Vector3(-138.98f, 677, 0), new Vector3(0f, 604, 0), new Vector3(284,768  , 0),
            new Vector3(200, 654 , 0)};
        YinDaoGamwevector4_5 = new List<Vector4> {
            new Vector4(-102,-542.8f,0,0),
            new Vector4(-134.3f,112.6f,0,0),
            new Vector4(250, -542.8f ,0,0), new Vector4(0, 14.8f,0,0), new Vector4(77.5f, -542.8f,0,0), new Vector4(-140.4f, 93.6f, 0,0), new Vector4(5.3f, 40.1f,0,0), new Vector4(283.6f, 211.2f,0,0),
            new Vector4(203.1f, 71.2f,0,0)};
        vector3 = new List<Vector3> { new Vector3(0, 0, 0), new Vector3(0, 3000, 0) };
        // Each handler receives the clicked GameObject. They are added with += once here, so Start
        // must run only once per instance or the handlers fire twice.
        UIEventListener.Get(m_time.gameObject).onClick += setTime;
        UIEventListener.Get(m_time_next.gameObject).onClick += setNextTime;
        UIEventListener.Get(m_gG.gameObject).onClick += setgG;
        UIEventListener.Get(m_NogG.gameObject).onClick += setNogG;
        UIEventListener.Get(m_AddLevel.gameObject).onClick += AddLevel;
        UIEventListener.Get(m_Recordtime.gameObject).onClick += setCurrentTime;
        width = Screen.width;		
		height = Screen.height;
        // Example: 1080 by 2340 gives 0.4615, which falls in 0.46 to 0.5 and picks code 1. 750 by
        // 1334 gives 0.562 and picks code 0.
        double in750 = width / height;
        Debug.Log(width + "::::" + height+"::");
        Debug.Log("屏幕分辨率:::" + in750);
        // Ratios up to 0.56 map to code 1, and 0.56 to 0.75 map to code 0. The exact values 0.5,
        // 0.75 and 0.6 get codes 2, 3 and 4. A ratio above 0.75 matches no branch, so _is750 keeps
        // its default 0.
        if ((in750 > 0.46 && in750 < 0.5) || (in750 > 0.5 && in750 < 0.56))
        {
            _is750 = 1;
        }
        else if ((in750 > 0.56 && in750 < 0.6) || (in750 > 0.6f && in750 < 0.75))
        {
            _is750 = 0;
        }
        else if (in750 == 0.5)
        {
            _is750 = 2;
        }
        else if (in750 < 0.46)
        {
            _is750 = 1;
        }
        else if (in750 == 0.75)
        {
            _is750 = 3;
        }
        else if (in750 == 0.6)
        {
            _is750 = 4;
        }
        // Applies the chosen list as local positions, so placement is relative to each step
        // object's parent.
        if (_is750 == 0)
        {
            //750
            for (int i = 0; i < m_YinDao.Length; i++)
            {
                m_YinDao[i].transform.localPosition = YinDaoGamwevector3_750[i];
            }
        }
        else if (_is750 == 1)
        {
            //2340
            for (int i = 0; i < m_YinDao.Length; i++)
            {
                m_YinDao[i].transform.localPosition = YinDaoGamwevector3_2340[i];
            }
        }
        else if(_is750 == 2)
        {
            for (int i = 0; i < m_YinDao.Length; i++)
            {
                m_YinDao[i].transform.localPosition = YinDaoGamwevector3_Band[i];
            }
        }
        else if (_is750 == 3)
        {
            for (int i = 0; i < m_YinDao.Length; i++)
            {
                m_YinDao[i].transform.localPosition = YinDaoGamwevector3_4[i];
            }
        }
        else if (_is750 == 4)
        {
            for (int i = 0; i < m_YinDao.Length; i++)
            {
                m_YinDao[i].transform.localPosition = YinDaoGamwevector3_5[i];
            }
        }

    }
    /// <summary>
    /// Adds fixed amounts to the DataManager totals and to every _GuoShiNum entry; nothing here
    /// saves them.
    /// </summary>
    public void test()
    {
        DataManager.recordStealTimes += 5;

        for (int i = 0; i < DataManager._GuoShiNum.Count; i++)
        {
            DataManager._GuoShiNum[i] += 100;
        }
        DataManager.Steal_two += 3;
        DataManager.TotalWater += 500;
    }
    /// <summary>
    /// The two time buttons differ only in the flag passed to NorroBexCallback.setTime; both then
    /// run the same save-and-reload sequence.
    /// </summary>
    public void setTime(GameObject g)
    {
        NorroBexCallback.Instance.setTime(false);
        StartCoroutine(IG());
    }
    public void setNextTime(GameObject g)
    {
        NorroBexCallback.Instance.setTime(true);
        StartCoroutine(IG());
    }
    public void setCurrentTime(GameObject g)
    {
        StartCoroutine(IGTime());
    }
    /// <summary>
    /// Waits a second after the time change before logging calculateTime, saves, waits again, then
    /// reads the saved JSON back. The save must come first so the reload reflects the new state.
    /// </summary>
    IEnumerator IG()
    {
        yield return new WaitForSeconds(1.0f);
        Debug.Log("接口时间：" + NorroBexCallback.Instance.calculateTime().ToShortDateString());
        RecordJson.Instance.SaveToLocal();
        yield return new WaitForSeconds(1.0f);
        RecordJson.Instance.ReadJson();
    }
    /// <summary>
    /// Stores today's short date from calculateTime into both saveDate and dateDay before the save
    /// and reload.
    /// </summary>
    IEnumerator IGTime()
    {
        DataManager.saveDate = NorroBexCallback.Instance.calculateTime().ToShortDateString();
        DataManager.dateDay = NorroBexCallback.Instance.calculateTime().ToShortDateString();
        Debug.Log("记录存钱限时时间：" + DataManager.saveDate);
        yield return new WaitForSeconds(1.0f);
        RecordJson.Instance.SaveToLocal();
        yield return new WaitForSeconds(1.0f);
        RecordJson.Instance.ReadJson();
    }
    public void setgG(GameObject g)
    {
        NorroBexCallback.Instance.OpenGd(true);
    }
    public void setNogG(GameObject g)
    {
        NorroBexCallback.Instance.OpenGd(false);
    }
    /// <summary>
    /// Raises the level and shows it at once. The post, save, reload and warehouse refresh follow
    /// over about three seconds in IGG.
    /// </summary>
    public void AddLevel(GameObject g)
    {
        DataManager.level += 1;
        panel.ShowLevel(DataManager.level);
        StartCoroutine(IGG());
    }
    /// <summary>
    /// Posts level, red bag and gold totals as strings, then saves and reloads. Only after the
    /// reload does UpdateInitPerson refresh the warehouse person data.
    /// </summary>
    IEnumerator IGG()
    {
        NorroBexCallback.Instance.levelInfoPost(DataManager.level.ToString(), DataManager.TotalRedBag.ToString(), DataManager.TotalGlod.ToString());
        yield return new WaitForSeconds(1.0f);
        RecordJson.Instance.SaveToLocal();
        yield return new WaitForSeconds(1.0f);
        RecordJson.Instance.ReadJson();
        yield return new WaitForSeconds(1.0f);
        warehouse.UpdateInitPerson();
    }
    /// <summary>
    /// 打开网址
    /// </summary>
    public void openUrl()
    {
        Application.OpenURL("http://www.baidu.com");
    }
    /// <summary>
    /// Deactivates every step except j and activates j. j must be a valid index into m_YinDao.
    /// </summary>
    public void CloseBut(int j)
    {
        for (int i = 0; i < m_YinDao.Length; i++)
        {
            if (i != j)
            {
                m_YinDao[i].SetActive(false);
            }
            m_YinDao[j].SetActive(true);
        }
    }
    /// <summary>
    /// Advances the guide from step i. It shows step i + 1, or step i itself when i is the last
    /// index. Example: i = -1 shows step 0, and i = 2 shows step 3 unless case 2 overrides it.
    /// </summary>
    public void ChangeYinDao(GameObject g, int i)
    {
        if (i < m_YinDao.Length - 1)
        {
            CloseBut(i + 1);
        }
        else
        {
            CloseBut(i);
        }
        Debug.Log("引导内部iD" + i);

        switch (i)
        {
            // Step -1 starts the guide: circle 0 with the slider value 75, and no EventPenetrate
            // target is set.
            case -1:
                SetCenter(_is750, 0);
                gameObject.GetComponent<Image>().material.SetFloat("_Slider",75);
                CircleShaderController.Instance.Setcircle(0);
                break;
            case 0:
                EventPenetrate.Instance.target = Instance.m_YinDao1[1].GetComponent<RawImage>();
                SetCenter(_is750, 1);
                CircleShaderController.Instance.Setcircle(1);
                NorroBexCallback.Instance.eventRidPost("70001",1);
                gameObject.GetComponent<Image>().material.SetFloat("_Slider", 75);
                panel.m_seedStore_Par.active= true;
                break;
            case 1:
                CircleShaderController.Instance.Setcircle(2);
                EventPenetrate.Instance.target = Instance.m_YinDao1[2].GetComponent<RawImage>();
                SetCenter(_is750, 2);
                gameObject.GetComponent<Image>().material.SetFloat("_Slider", 75);
                NorroBexCallback.Instance.eventRidPost("70002",1);
                break;
            case 2:
                NorroBexCallback.Instance.eventRidPost("70003",1);
                // Without a tree the guide stays on step 2: it re-shows step 2 and records
                // YinDaoId 2. With a tree it jumps to step 3, uses slider 280 and records YinDaoId
                // 3.
                if (!DataManager.getTree)
                {
                    CloseBut(i);
                    CircleShaderController.Instance.Setcircle(2);
                    EventPenetrate.Instance.target = Instance.m_YinDao1[2].GetComponent<RawImage>();
                    SetCenter(_is750, 2);
                    gameObject.GetComponent<Image>().material.SetFloat("_Slider", 75);
                    DataManager.YinDaoId = i;
                  
                }
                else
                {
                    CloseBut(i + 1);
                    SetCenter(_is750, 3);
                    CircleShaderController.Instance.Setcircle(3);
                    EventPenetrate.Instance.target = Instance.m_YinDao1[3].GetComponent<RawImage>();
                    gameObject.GetComponent<Image>().material.SetFloat("_Slider", 280);
                    DataManager.YinDaoId = i + 1;
                }
                break;
            case 3:
                EventPenetrate.Instance.target = Instance.m_YinDao1[4].GetComponent<RawImage>();
                NorroBexCallback.Instance.eventRidPost("70004",1);
                Debug.Log("果树" + seedstore.isHavaTree);
                // When the seed store reports a tree, the flag is cleared, every isPlant slot is
                // zeroed and fruits.StartApp(0) runs. Both branches set circle 4 at slider 75.
                if (seedstore.isHavaTree)
                {
                    seedstore.isHavaTree = false;
                    for (int j = 0; j < DataManager.isPlant.Count; j++)
                    {
                        DataManager.isPlant[j] = 0;
                    }
                    SetCenter(_is750, 4);
                    CircleShaderController.Instance.Setcircle(4);
                    gameObject.GetComponent<Image>().material.SetFloat("_Slider", 75);
                    fruits.StartApp(0);
                }
                else
                {
                    SetCenter(_is750, 4);
                    CircleShaderController.Instance.Setcircle(4);
                    gameObject.GetComponent<Image>().material.SetFloat("_Slider", 75);
                    Debug.Log("关闭果树"+ seedstore.Tree.GetComponent<RawImage>().enabled);
                }
                // Whichever branch ran, the growth slider and tree image are hidden and treeSlider
                // is zeroed before closeTree resets the remaining tree state.
                growthtree.m_growthSlider.gameObject.SetActive(false);
                seedstore.Tree.GetComponent<RawImage>().enabled = false;
                DataManager.treeSlider = 0;

                growthtree.m_growthSlider.gameObject.SetActive(false);
                closeTree();
                break;
            // Step 4 opens the warehouse panel and step 5 closes it again, so the two steps must
            // run in this order.
            case 4:
                NorroBexCallback.Instance.eventRidPost("70005",1);
                CircleShaderController.Instance.Setcircle(5);
                EventPenetrate.Instance.target = Instance.m_YinDao1[5].GetComponent<RawImage>();
                SetCenter(_is750, 5);
                gameObject.GetComponent<Image>().material.SetFloat("_Slider", 75);
                panel.m_wareHouse_Par.SetActive(true);
                break;
            case 5:
                NorroBexCallback.Instance.eventRidPost("70006",1);
                CircleShaderController.Instance.Setcircle(6);
                EventPenetrate.Instance.target = Instance.m_YinDao1[6].GetComponent<RawImage>();
                SetCenter(_is750, 6);
                gameObject.GetComponent<Image>().material.SetFloat("_Slider", 75);
                panel.m_wareHouse_Par.SetActive(false);
               
                break;
            case 6:
                NorroBexCallback.Instance.eventRidPost("70007",1);
                CircleShaderController.Instance.Setcircle(7);
                SetCenter(_is750, 7);
                EventPenetrate.Instance.target = Instance.m_YinDao1[7].GetComponent<RawImage>();

                // Step 6 uses slider 70 instead of 75 and hides the first sell window, the level
                // panel and the background panel.
                gameObject.GetComponent<Image>().material.SetFloat("_Slider", 70);
                warehouse.m_SellSingle_Window[0].active= false;
                panel.m_getLevel_Par.active = false;
                panel.m_BgPanel.active = false;
                closeTree();
                break;
            case 7:
                Debug.Log("引导内部iD" + i);
                Debug.Log("yindao1");
                NorroBexCallback.Instance.eventRidPost("70008",1);
                EventPenetrate.Instance.target = Instance.m_YinDao1[7].GetComponent<RawImage>();
                Debug.Log("yindao2");
                SetCenter(_is750, 8);
                Debug.Log("yindao3");
                gameObject.GetComponent<Image>().material.SetFloat("_Slider", 75);
              
                // Step 7 ends the guide: it moves this object to vector3[1], sets IsOverYinDao and
                // clears the tree. It reuses step image 7 as the EventPenetrate target.
                transform.localPosition = vector3[1];
                DataManager.IsOverYinDao = true;
                closeTree();
                break;
            // Step 8 also ends the guide, after hiding the new-player money panel, without posting
            // an event.
            case 8:
               
                panel.m_NewPersonMoney_Par.active = false;
                transform.localPosition = vector3[1];
                DataManager.IsOverYinDao = true;
                closeTree();
                break;
        }
        Debug.Log("local save ChangeYinDao" + i);
        // Runs after every step, including unmatched values of i, so progress flags such as
        // IsOverYinDao and YinDaoId persist.
        RecordJson.Instance.SaveToLocal();

    }
    public void SetCenter(int is750, int i)
    {
    }
    /// <summary>
    /// Resets all tree state in DataManager first: no tree, treeId -1, every isPlant slot 0 and the
    /// slider at 0.
    /// </summary>
    public void closeTree()
    {
        growthtree.m_growthSlider.gameObject.SetActive(false);
        seedstore.Tree.GetComponent<RawImage>().enabled = false;
        DataManager._isHavaTree = false;
        DataManager.getTree = false;
        DataManager.treeId = -1;
        for (int j = 0; j < DataManager.isPlant.Count; j++)
        {
            DataManager.isPlant[j] = 0;
        }

        // Copies the reset DataManager flags into the seed store and growth tree so all three
        // agree on there being no tree.
        seedstore.isHavaTree = DataManager._isHavaTree;
        growthtree.getTree = DataManager.getTree;
        DataManager.treeSlider = 0;
        growthtree.m_growthSlider.value = 0;
    }
    // Update is called once per frame
    public void Update()
    {
       
    }

}
