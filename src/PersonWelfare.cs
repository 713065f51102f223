/*
 * Builds the welfare tier list from a LitJson payload: one prefab row per "Welfare" entry under
 * m_Content, labelled with its Money in yuan and set up by its is_with_draw state. Rows whose
 * haveDraw child is active count as withdrawn and are moved to the end of the list, once by SetPos
 * a second after building and again every frame by Update. Button clicks call
 * NorroBexCallback.Instance, which must exist by the time a row is clicked.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PersonWelfare : MonoBehaviour
{
    /// <summary>
    /// Parent of the tier rows. Every child needs a haveDraw child, or the lookups in Update and
    /// SetPos throw.
    /// </summary>
    public GameObject m_Content;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // h is read once, so every withdrawn row is moved to index h - 1, the last slot. After a
        // move index i is looked at again and the moved rows are not, so withdrawn rows keep their
        // order and a list already in order stays as it is.
        int h = m_Content.transform.childCount;
        int moved = 0;
        for (int i = 0; i < h - moved; i++)
        {
            if (m_Content.transform.GetChild(i).Find("haveDraw").gameObject.active == true)
            {
                m_Content.transform.GetChild(i).SetSiblingIndex(h - 1);
                moved++;
                i--;
            }
        }
    }

    public void InitPersonWelfare(LitJson.JsonData dataP)
    {

        for (int i = 0; i < dataP["Welfare"].Count; i++)
        {
           
            // One prefab row per Welfare entry, parented under m_Content in entry order.
            GameObject gameObject = Instantiate(Resources.Load<GameObject>("Prefab/WelfareP/WelfarePretab"), m_Content.transform);

            string money_str = dataP["Welfare"][i]["Money"].ToString();
            // Money is in hundredths: "150" becomes "1.5" before "元" is appended.
            money_str = (float.Parse(money_str) / 100).ToString();
            // Names restart at withDraw0 on each call, so rows from repeated calls share names.
            gameObject.name = "withDraw" + i;
            gameObject.transform.Find("Image/Text").GetComponent<Text>().text = money_str + "元";

            string lookAdNum = "0";
            // Event id per row: the third entry, i = 2, sends 101303. It is declared inside the
            // loop, so each button's handler captures its own rid and idStr.
            int rid = 101301 + i;
            // look_num is optional and shows as "0" when absent.
            if (dataP["Welfare"][i].Keys.Contains("look_num"))
            {
                lookAdNum = dataP["Welfare"][i]["look_num"].ToString();
            }
            // Video is read for every entry. When it is "0" this text is set, though a later
            // is_with_draw branch can overwrite it.
            if (dataP["Welfare"][i]["Video"].ToString() == "0")
            {
                gameObject.transform.Find("drawText").GetComponent<Text>().text = "可立即提现";
            }

            // Entries without is_with_draw fall to the else branch, which treats the tier as
            // locked behind the previous one.
            if (dataP["Welfare"][i].Keys.Contains("is_with_draw"))
            {
                Debug.Log("is_with_draw_i:" + dataP["Welfare"][i]["is_with_draw"].ToString());
                if (dataP["Welfare"][i]["is_with_draw"].ToString() == "0")
                {
                    Button btn = gameObject.transform.Find("drawButton").GetComponent<Button>();
                    btn.transform.Find("Text").GetComponent<Text>().text = "立即提现";
                    string idStr = dataP["Welfare"][i]["id"].ToString();
                    btn.onClick.RemoveAllListeners();

                    btn.onClick.AddListener(delegate
                    {
                        NorroBexCallback.Instance.getGameWithDraw(idStr, "Welfare");
                        NorroBexCallback.Instance.eventRidPost(rid.ToString());
                    });
                }
                else if (dataP["Welfare"][i]["is_with_draw"].ToString() == "1")
                {
                    // Withdrawn rows hide the button, blank the text and show haveDraw, which the
                    // reordering keys on.
                    gameObject.transform.Find("drawButton").GetComponent<Button>().gameObject.SetActive(false);
                    gameObject.transform.Find("drawText").GetComponent<Text>().text = "";
                    gameObject.transform.FindChild("haveDraw").gameObject.SetActive(true);
                }
                else if (dataP["Welfare"][i]["is_with_draw"].ToString() == "-3")
                {
                    Button btn = gameObject.transform.Find("drawButton").GetComponent<Button>();
                    btn.transform.Find("Text").GetComponent<Text>().text = "立即提现";
                    string showText = "累计登录" + dataP["Welfare"][i]["Day"].ToString() + "天可立即提现";
                    gameObject.transform.Find("drawText").GetComponent<Text>().text = showText;
                    // Enabled when the row is built and disabled after the first click, so the
                    // toast shows once per row.
                    btn.enabled = true;
                    btn.onClick.AddListener(delegate
                    {
                        NorroBexCallback.Instance.showToast(showText);
                        btn.enabled = false;
                    });
                }
                else if (dataP["Welfare"][i]["is_with_draw"].ToString() == "-2")
                {
                    Button btn = gameObject.transform.Find("drawButton").GetComponent<Button>();
                    btn.transform.Find("Text").GetComponent<Text>().text = "立即提现";
                    string showText = "达到" + dataP["Welfare"][i]["Level"].ToString() + "级可立即提现";
                    gameObject.transform.Find("drawText").GetComponent<Text>().text = showText;
                    btn.enabled = true;
                    btn.onClick.AddListener(delegate
                    {
                        NorroBexCallback.Instance.showToast(showText);
                        btn.enabled = false;
                    });
                }
                else if (dataP["Welfare"][i]["is_with_draw"].ToString() == "-1")
                {
                    Button btn = gameObject.transform.Find("drawButton").GetComponent<Button>();
                    btn.transform.Find("Text").GetComponent<Text>().text = "立即提现";
                    // Rich text with the watched count in red: look_num 2 and Video 5 show a red 2
                    // over 5.
                    string showText = "观看<color=red>" + lookAdNum + "</color>/" + dataP["Welfare"][i]["Video"] + "个广告提现";
                    gameObject.transform.Find("drawText").GetComponent<Text>().text = showText;
                    btn.enabled = true;
                    btn.onClick.AddListener(delegate
                    {
                        NorroBexCallback.Instance.playNowRewardVideo(false, "welfare");
                        btn.enabled = false;
                    });
                }

            }
            else
            {
                gameObject.transform.Find("drawButton/Text").GetComponent<Text>().text = "立即提现";
                gameObject.transform.Find("drawButton").GetComponent<Button>().onClick.AddListener(delegate {
                    NorroBexCallback.Instance.showToast("提现上一档位，可立即提现");
                });
                gameObject.transform.Find("drawText").GetComponent<Text>().text = "<color=#ff8200>提现</color>上一档后<color=#ff8200>可立即提现</color>";
            }
        }
        // Reordering runs in a coroutine, so it happens after the rows are built and a delay has
        // passed.
        StartCoroutine(SetPos(dataP));
    }

    IEnumerator SetPos(LitJson.JsonData dataP)
    {
        yield return new WaitForSeconds(1);
        // Bounded by the entry count rather than childCount, so only the first h rows are checked
        // and h - 1 is the target slot.
        int h = dataP["Welfare"].Count;
        Debug.Log("m_Content子物体数量"+ h);
        int moved = 0;
        for (int i = 0; i < h - moved; i++)
        {
            if (m_Content.transform.GetChild(i).Find("haveDraw").gameObject.active == true)
            {
                m_Content.transform.GetChild(i).SetSiblingIndex(h - 1);
                moved++;
                i--;
            }
        }
        // Stops every coroutine on this component, including any SetPos left from an earlier call.
        StopAllCoroutines();
    }



}
