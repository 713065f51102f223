/*
 * Animates fruit flying from the tree to a target, and drifts two clouds back and forth. StartApp
 * picks the set: 0 sends every main fruit to warehouseBtn, and 1 spends a steal charge and sends
 * some of the second fruits to Home. Awake stores each fruit's local position. That lets ee, run
 * 0.6 s later when the tweens end, put every fruit of the set back, hide it and save the record.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using System;

public class fruitMove : MonoBehaviour
{
    public GameObject m_Target;
    public GameObject m_Target1;
    ChangeScene chengescene;
    public GameObject[] m_MainFruits;
    public GameObject[] m_SecondFruits;
    public GameObject[] cloud;
    /// <summary>
    /// Indexed in step with m_MainFruits, so ee restores fruit i from entry i.
    /// </summary>
    List<Vector3> recordMain = new List<Vector3>();//存储果子原始位置
    List<Vector3> recordSecondMain = new List<Vector3>();
    List<Vector3> cloud01 = new List<Vector3>() { new Vector3(555f, -138f, 0f), new Vector3(557f, -138f, 0f) };//存储云原始位置
    List<Vector3> cloud02 = new List<Vector3>() { new Vector3(537f, -343.4999f, 0f), new Vector3(-555f, -343.4999f, 0f) };
    public static fruitMove Instance;
    float time;
    private void Awake()
    {
        m_Target = GameObject.Find("warehouseBtn");
        m_Target1 = GameObject.Find("Home");
        chengescene = GameObject.Find("ChangeScene").GetComponent<ChangeScene>();
        Instance = this;
        for (int i = 0; i < m_MainFruits.Length; i++)
        {
            recordMain.Add(m_MainFruits[i].transform.localPosition);
        }
        for (int i = 0; i < m_SecondFruits.Length; i++)
        {
            recordSecondMain.Add(m_SecondFruits[i].transform.localPosition);
        }
    }
    public void OnEnable()
    {
    }
    void Start()
    {

    }

    public void StartApp(int i)
    {
        if (i == 0)
        {
            fruitAction(m_MainFruits, m_Target, recordMain,0);
        }
        else if (i == 1)
        {
            fruitAction(m_SecondFruits, m_Target1, recordSecondMain,1);
        }
    }
    public void fruitAction(GameObject[] orical, GameObject target, List<Vector3> list,int jj)
    {
        // Next excludes its upper bound, so with 5 second fruits num is 1 to 4 and the last fruit
        // does not move. Only the steal branch uses num.
        int num = new System.Random().Next(1, orical.Length);
        if (jj == 1)
        {
            if(DataManager.recordStealTimes>0)
            {
                DataManager.recordStealTimes--;
                for(int i=0;i< num; i++)
                {
                    orical[i].SetActive(true);
                    orical[i].transform.DOMove(target.transform.position, 0.6f);
                }
            }
        }
        else
        {
            for (int i = 0; i < orical.Length; i++)
            {
                orical[i].SetActive(true);
                orical[i].transform.DOMove(target.transform.position, 0.6f);
            }
            // While the guide is unfinished, harvesting also produces the fruit given by
            // chengescene.GteFruitID.
            if(!DataManager.IsOverYinDao)
            {
                chengescene.ProduceGuoZi(chengescene.GteFruitID);
            }
        }
        // Started even when no steal charge was spent, so the second set is still reset and the
        // record saved.
        StartCoroutine(ee(target, orical, jj));
    }
    public IEnumerator ee(GameObject target, GameObject[] orical,int jj)
    {
        yield return new WaitForSeconds(0.6f);
        if (jj == 1)
        { 
            for (int i = 0; i < m_SecondFruits.Length; i++)
            {
                    m_SecondFruits[i].transform.localPosition = recordSecondMain[i];
                    m_SecondFruits[i].gameObject.SetActive(false);
            }
        }
        else if (jj == 0)
        {
            for (int i = 0; i < m_MainFruits.Length; i++)
            {
                m_MainFruits[i].transform.localPosition = recordMain[i];
                m_MainFruits[i].gameObject.SetActive(false);
            }
        }
        Debug.Log("SaveToLocal20");
        RecordJson.Instance.SaveToLocal();
    }
    private void Update()
    {
        // cloud[0] moves +x and cloud[1] moves −x at 30 units per second for the first 40 s, then
        // both reverse for the next 40 s. That is 1200 units each way, so they return to where
        // they began, and past 80 s the timer resets.
        time += Time.deltaTime;
        if (time < 40)
        {
            cloud[1].transform.Translate(new Vector3(-30, 0, 0) * Time.deltaTime);
            cloud[0].transform.Translate(new Vector3(30, 0, 0) * Time.deltaTime);
        }
        else if (time > 40 && time < 80)
        {
            cloud[1].transform.Translate(new Vector3(30, 0, 0) * Time.deltaTime);
            cloud[0].transform.Translate(new Vector3(-30, 0, 0) * Time.deltaTime);
        }
        else
        {
            time = 0;
        }
    }
}
