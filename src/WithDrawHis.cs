/*
 * Fills the withdrawal history list with one prefab row under m_Content for each entry of the
 * payload's "list" array, showing the amount in yuan, the time and whether it succeeded.
 */
using UnityEngine;
using UnityEngine.UI;


//主要用于显示现金红包页面提现记录的生成
public class WithDrawHis : MonoBehaviour
{
    public GameObject m_Content;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// 初始化提现记录信息
    /// </summary>
    public void InitWithDrawHis(LitJson.JsonData dataW)
    {
        for (int i = 0; i < dataW["list"].Count; i++)
        {

            GameObject gameObject = Instantiate(Resources.Load<GameObject>("Prefab/withDHP/withDrawHisPretab"), m_Content.transform);

            // amount is in hundredths: "1000" shows as "10" here and as "10元现金红包" in the title.
            gameObject.transform.Find("Image/packText").GetComponent<Text>().text = (float.Parse(dataW["list"][i]["amount"].ToString()) / 100).ToString();
            gameObject.transform.Find("Image/titleText").GetComponent<Text>().text = (float.Parse(dataW["list"][i]["amount"].ToString()) / 100).ToString() + "元现金红包";
            // add_time is shown as received, with no formatting.
            gameObject.transform.Find("moneyTime").GetComponent<Text>().text = "提现时间：" + dataW["list"][i]["add_time"].ToString();
            // Only the exact text "SUCCESS" counts as success; any other code shows failure.
            if (dataW["list"][i]["result_code"].ToString()== "SUCCESS")
            {
                gameObject.transform.Find("getText").GetComponent<Text>().text = "提现成功";
            }
            else
            {
                gameObject.transform.Find("getText").GetComponent<Text>().text = "提现失败";
            }

        }
    }
}
