/*
 * Aligns the guide step objects with a second set of marker objects and places the overlay
 * shader's centre from them. Start copies each m_YinDao_1 world position onto the matching
 * m_YinDao entry. It then writes the material's _Center vector from the x of entry 3 and the y of
 * entry 0, each shifted by a fixed offset.
 */
using UnityEngine;
using UnityEngine.UI;
public class PersonYinDao1 : MonoBehaviour
{
    public Button m_time;
    public Button m_time_next;
    public Button m_gG;
    public Button m_NogG;
    public Button m_AddLevel;
    public Button m_Recordtime;
    /// <summary>
    /// Step objects that are moved onto their markers. There must be at least four of them, because
    /// Start reads entry 3.
    /// </summary>
    public GameObject[] m_YinDao;
    /// <summary>
    /// Marker objects. There must be at least as many as m_YinDao, since entry i supplies the world
    /// position of step i.
    /// </summary>
    public GameObject[] m_YinDao_1;
    SeedStore seedstore;
    ControlPanel panel;
    WareHouse warehouse;
    growthTree growthtree;
    fruitMove fruits;
    public static PersonYinDao1 Instance;
    public bool IsHavaAll;
    int _is750;
    public double width;    
    public double height;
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
        Instance = this;
        seedstore = GameObject.Find("SeedStore").GetComponent<SeedStore>();
        panel = GameObject.Find("Panel").GetComponent<ControlPanel>();
        warehouse = GameObject.Find("WareHouse").GetComponent<WareHouse>();
        growthtree = GameObject.Find("treeGrowth").GetComponent<growthTree>();
        fruits = GameObject.Find("fruitMove").GetComponent<fruitMove>();
        // Copies world positions rather than local ones, so steps and markers may sit under
        // different parents.
        for (int i = 0; i < m_YinDao.Length; i++)
        {
            m_YinDao[i].transform.position = m_YinDao_1[i].transform.position;
        }
        Debug.Log(m_YinDao[3].transform.position);
        // Uses the positions after the copy, so _Center follows the markers' layout.
        GetComponent<Image>().material.SetVector("_Center", new Vector4(m_YinDao[3].transform.position.x-495, m_YinDao[0].transform.position.y-869, 0f, 0f));
    }
}
