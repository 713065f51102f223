/*
 * Turns a clickable water drop into water in the kettle. Each click spends one steal charge, flies
 * the drop to Kettle1 and, partway through, adds the number on its child Text to
 * DataManager.TotalWater and saves. With no charges left, the click only opens the ChangeScene
 * window.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
//水滴移动
public class WaterToKettle1 : MonoBehaviour
{
    public GameObject m_Target;
    public GameObject m_Target1;
    private ChangeScene changeScene;
    bool isEnter;
    private void Awake()
    {
        changeScene = GameObject.Find("ChangeScene").GetComponent<ChangeScene>();
    }
    private void OnEnable()
    {
        // Targets are looked up on every enable, so a reused drop picks up whatever kettle objects
        // exist at that time.
        m_Target = GameObject.Find("Kettle");
        m_Target1 = GameObject.Find("Kettle1");
    }
    private void Start()
    {
        UIEventListener.Get(this.gameObject).onClick += MoveToKettle;
    }
    public void MoveToKettle(GameObject GO)
    {
        if(DataManager.recordStealTimes>0)
        {
            // The coroutine fires at 0.3 s, before the 0.6 s tween hides the object. Deactivating
            // an object stops its coroutines, so the water has to be added first.
            StartCoroutine(ee());
            //移动水滴
            this.gameObject.transform.DOMove(m_Target1.transform.position,0.6f).OnComplete(()=> {
                gameObject.SetActive(false);
            });
            DataManager.recordStealTimes--;
            NorroBexCallback.Instance.eventRidPost("100504", 1L);
        }
        else
        {
            ChangeScene.Instance.ShitWindow();
        }
    }
    public IEnumerator ee()
    {
        //获取水滴加到水壶中
        yield return new WaitForSeconds(0.3f);
        if(DataManager.Steal_two>0)
        {
            // The amount is doubled while Steal_two lasts: a drop showing 5 adds 10 and uses up
            // one Steal_two.
            DataManager.TotalWater += float.Parse(this.gameObject.transform.Find("Text").GetComponent<Text>().text)*2;
            DataManager.Steal_two--;
        }
        else
        {
            DataManager.TotalWater += float.Parse(this.gameObject.transform.Find("Text").GetComponent<Text>().text);
        }
        Debug.Log("SaveToLocal11--");
         RecordJson.Instance.SaveToLocal();
        StopAllCoroutines();
    }
}
